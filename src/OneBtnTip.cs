/*
 * A one-button dialog. InitPanel centres it, sets the message and the title from
 * TipsMgr.GetTitleStr, and stores an optional callback. Pressing btnSure runs that callback and
 * then returns the object to the TipsWin pool.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class OneBtnTip : BaseTip
{
    private Button _btnSure;
    private Text _txtTitle;
    private CallBack _sureCallBack;
    protected override void InitInfo()
    {
        base.InitInfo();

        _txtTitle = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtTitle");
        _btnSure = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnSure");
        _btnSure.onClick.AddListener(BtnClickSure);
    }

    void BtnClickSure()
    {
        if (_sureCallBack != null)
        {
            _sureCallBack();
        }
        BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("TipsWin", gameObject);
    }

    public void InitPanel(string str, E_TIP_TITLE titleType = E_TIP_TITLE.TIP,CallBack sureCall = null)
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        SetText(str);
        _txtTitle.text = TipsMgr.GetTitleStr(titleType);
        // Replaces any callback left from an earlier use of a pooled instance.
        _sureCallBack = sureCall;
    }
}
