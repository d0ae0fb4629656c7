/*
 * Base class for tip widgets. On Awake it finds the imgBK and txtInfo children and the object's
 * CanvasGroup. Every frame it calls OnFrame, which subclasses override to animate.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class BaseTip : CustomMonoBehaviour
{
    private Image _imgBk;
    private Text _txtInfo;
    private CanvasGroup _group;

	void Awake () 
    {
        InitInfo();
	}


	void Update () 
    {
        OnFrame();
	}

    protected virtual void InitInfo()
    {
        _imgBk = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgBK");
        _txtInfo = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtInfo");
        _group = gameObject.GetComponent<CanvasGroup>();
    }

    protected virtual void OnFrame()
    {

    }

    protected void SetText(string info)
    {
        _txtInfo.text = info;
    }

    protected void ChangeAlpha(float alpha)
    {
        // Alpha is set on the CanvasGroup, so the whole tip, including its children, fades
        // together.
        _group.alpha = alpha;
    }

    public float alpha
    {
        get { return _group.alpha; }
    }
}
