/*
 * A two-button dialog. InitPanel centres it, fills in the message and title, and stores separate
 * confirm and cancel callbacks. Either button runs its callback if one was given and then returns
 * the object to the TipsWin pool, so pressing either one closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class TwoBtnTip : BaseTip
{
    private Button _btnSure;
    private Button _btnCancel;
    private Text _txtTitle;
    private CallBack _sureCallBack;
    private CallBack _cancelCallBack;

    protected override void InitInfo()
    {
        base.InitInfo();

        _txtTitle = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtTitle");
        _btnSure = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnSure");
        _btnCancel = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnCancel");
        _btnSure.onClick.AddListener(BtnClickSure);
        _btnCancel.onClick.AddListener(BtnClickCancel);
    }

    void BtnClickSure()
    {
        if (_sureCallBack != null)
        {
            _sureCallBack();
        }
        BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("TipsWin", gameObject);
    }

    void BtnClickCancel()
    {
        if (_cancelCallBack != null)
        {
            _cancelCallBack();
        }
        // The callback runs before the object is released, so it runs while the dialog is still
        // active.
        BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("TipsWin", gameObject);
    }

    public void InitPanel(string str, E_TIP_TITLE titleType = E_TIP_TITLE.TIP, CallBack sureCall = null, CallBack cancelCall = null)
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        SetText(str);
        _txtTitle.text = TipsMgr.GetTitleStr(titleType);
        _sureCallBack = sureCall;
        // Either callback may be null; that button then only closes the dialog.
        _cancelCallBack = cancelCall;
    }
}
