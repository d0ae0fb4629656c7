/*
 * Central entry point for notices. It shows center hints and one- or two-button dialogs by passing
 * the title, text and button label to SDKManager. It keeps the caller's callbacks and runs them
 * when TwoBtnSureCallBack, TwoBtnCancelCallBack or OneBtnCallBack is invoked. A flag for each
 * dialog kind allows only one pending dialog of that kind at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsMgr : BaseManager<TipsMgr>
{
    private Transform _tipRoot;
    private CallBack _twoSureCallBack;
    private CallBack _twoCanelCallBack;
    private CallBack _oneSureCallBack;
    private bool _isShowOne = false;
    private bool _isShowTwo = false;

    public TipsMgr()
    {
        // The scene must hold an object tagged CanvasTips when this manager is first created; that
        // object is kept across scene loads.
        _tipRoot = GameObject.FindWithTag("CanvasTips").GetComponent<Transform>();
        GameObject.DontDestroyOnLoad(_tipRoot.gameObject);
    }


    public void RecLTC_ShowTipsMsg(LTC_ShowTipsMsg msg)
    {
        // Type 1 shows the server text as a center hint. Type 2 ignores the text and opens a fixed
        // recharge prompt whose confirm opens the recharge panel. Any other value shows nothing.
        switch (msg.type)
        {
            case 1:
                ShowCenterTip(msg.content);
                break;
            case 2:
                 ShowTwoBtnTip("余额不足,前往充值", E_TIP_TITLE.RECHARGE, BaseManager<RechargeMgr>.GetInstance().ShowRechargePanel, null, "充值");
                break;
        }
        
    }

    /// <summary>
    /// 双按钮确定回调
    /// </summary>
    public void TwoBtnSureCallBack()
    {
        // The flag is cleared before the callback runs, so the callback can open another
        // two-button tip.
        _isShowTwo = false;
        if (_twoSureCallBack != null)
        {
            _twoSureCallBack();
        }
    }

    /// <summary>
    /// 双按钮取消回调
    /// </summary>
    public void TwoBtnCancelCallBack()
    {
        _isShowTwo = false;
        if (_twoCanelCallBack != null)
        {
            _twoCanelCallBack();
        }
    }

    /// <summary>
    /// 单按钮确定回调
    /// </summary>
    public void OneBtnCallBack()
    {
        _isShowOne = false;
        if (_oneSureCallBack != null)
        {
            _oneSureCallBack();
        }
    }

    /// <summary>
    /// 中央闪现提示字体
    /// </summary>
    /// <param name="str"></param>
    public void ShowCenterTip(string str)
    {
        BaseManager<SDKManager>.GetInstance().ShowCenterTips(str);
    }

    /// <summary>
    /// 下方有确定和取消的提示字体
    /// </summary>
    /// <param name="str"></param>
    public void ShowTwoBtnTip(string str, E_TIP_TITLE titleType = E_TIP_TITLE.TIP, CallBack sureBack = null, CallBack notSureBack = null,string sureBtnTxt = "确定")
    {
        // While a two-button tip is pending, new requests are dropped along with their callbacks
        // until a two-button callback clears the flag.
        if (_isShowTwo)
            return;
        _isShowTwo = true;
        _twoSureCallBack = sureBack;
        _twoCanelCallBack = notSureBack;
        BaseManager<SDKManager>.GetInstance().ShowTwoBtnTips(GetTitleStr(titleType), str, sureBtnTxt);
    }

    /// <summary>
    /// 下方只有确定的提示字体
    /// </summary>
    /// <param name="str"></param>
    public void ShowOneBtnTip(string str, E_TIP_TITLE titleType = E_TIP_TITLE.TIP, CallBack sureBack = null,string sureBtnTxt = "确定")
    {
        if (_isShowOne)
            return;
        _isShowOne = true;
        _oneSureCallBack = sureBack;
        BaseManager<SDKManager>.GetInstance().ShowOneBtnTips(GetTitleStr(titleType), str, sureBtnTxt);
    }

    /// <summary>
    /// Maps a title kind to its display text; NULL and unknown kinds give an empty title.
    /// </summary>
    public static string GetTitleStr(E_TIP_TITLE type)
    {
        switch (type)
        {
            case E_TIP_TITLE.NULL:
                return string.Empty;
            case E_TIP_TITLE.TIP:
                return "提示";
            case E_TIP_TITLE.WARNING:
                return "警告";
            case E_TIP_TITLE.RECHARGE:
                return "充值";
            case E_TIP_TITLE.ERROR:
                return "错误";
            default:
                return string.Empty;
        }
    }
}
