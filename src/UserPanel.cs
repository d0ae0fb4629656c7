/*
 * Own-account page that shows the name, ID, money and head image from UserMgr's mainUserInfo. It
 * also maps the account's review state to the certification row and opens other panels on clicks.
 * InitPanel fills the data and starts the head download. ShowMe resets the scroll and refreshes
 * the certification text each time, and HideMe puts back the default head sprite. _isCanRenZheng,
 * set by ChangeType, blocks the certification button while a review is pending.
 */
using UnityEngine;
using UnityEngine.UI;

//用户面板
public class UserPanel : MyBasePanel
{
    //昵称
    private Text _txtName;
    //ID
    private Text _txtID;
    //头像
    private Image _imgHead;
    //头像加载协程
    private Coroutine _headCor;
    //成为博主
    private Text _txtBecome;
    //去认证
    private Text _txtBoZhuGo;

    //现有虾米
    private Text _txtNowMoney;

    private bool _isCanRenZheng = true;

    private RectTransform _content;

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

       
        _txtName = GetControl<Text>("txtName");
        _txtID = GetControl<Text>("txtID");
        _imgHead = GetControl<Image>("imgHead");
        _txtNowMoney = GetControl<Text>("txtMoney");
        _txtBoZhuGo= GetControl<Text>("txtBoZhuGo");
        _txtBecome = GetControl<Text>("txtBecome");

        _content = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "Content");
        SetCoverPanel(true);

        HideMe();
    }

    public override void ShowMe()
    {
        base.ShowMe();

        // The scroll content returns to the top on every show.
        _content.localPosition = Vector3.zero;
        ChangeType();
    }

    public override void HideMe()
    {
        base.HideMe();

        // The downloaded head is dropped on hide, and InitPanel must run again to reload it.
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
    }

    public void ChangeType()
    {
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo == null)
        {
            return;
        }

        // The flag and title are reset first, so each call starts from the non-anchor defaults.
        // Only WAITING turns the flag off, and a state outside the four listed leaves the previous
        // status text in place.
        _isCanRenZheng = true;
        _txtBecome.text = "申请Talk King";
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.WAITING)
        {
            _txtBoZhuGo.text = "审核中(24小时内完成审核)";
            //审核中
            _isCanRenZheng = false;
        }else if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.FAIL)
        {
            _txtBoZhuGo.text = "审核失败(点击重新去认证)";
            //审核失败，可以重新认证
        }
        else if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.NORMAL)
        {
            _txtBoZhuGo.text = "去认证";
            //未认证
        }else if(BaseManager<UserMgr>.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.ANCHOR)
        {
            //博主
            _txtBecome.text = "Talk King特权";
            _txtBoZhuGo.text = "进入";
        }
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnSelf")
        {
            GlobalUtil.Log("btnSelf");
            UserInfoPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<UserInfoPanel>("UserInfoPanel");
            panel.InitInfo();

        }
        else if (control.name == "btnVip")
        {
            GlobalUtil.Log("btnVip");
        }
        else if (control.name == "btnMoney")
        {
            GlobalUtil.Log("btnMoney");
        }
        else if (control.name == "btnAdd")
        {
            BaseManager<UIManager>.GetInstance().ShowPanel("RechargePanel");
        }
        else if (control.name == "btnBoZhu")
        {
            GlobalUtil.Log("btnBoZhu");
            // A pending review stops here; otherwise anchors go to the anchor panel and every
            // other state goes to the agreement panel.
            if (!_isCanRenZheng)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("审核中,请耐心等待");
                return;
            }

            if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userState != (byte)E_USER_STATE.ANCHOR)
            {
                BaseManager<UIManager>.GetInstance().ShowPanel("AgreementPanel");
            }
            else
            {
                BaseManager<UIManager>.GetInstance().ShowPanel("AnchorPanel");
            }
        }
        else if (control.name == "btnBlack")
        {
            BaseManager<UIManager>.GetInstance().ShowPanel("BlackOrderPanel");
        }
        else if (control.name == "btnOpinion")
        {
            //意见反馈
            BaseManager<UIManager>.GetInstance().ShowPanel("FeedBackPanel");
        }
        else if (control.name == "btnZhangDan")
        {
            //我的订单
            BaseManager<UIManager>.GetInstance().ShowPanel("BillPanel");
        }
        else if (control.name == "btnShare")
        {
            //分享
            BaseManager<UIManager>.GetInstance().ShowPanel("SharePanel");
        }
        else if (control.name == "btnSetting")
        {
            //设置
            BaseManager<UIManager>.GetInstance().ShowPanel("SetPanel");
        }
        else if (control.name == "btnClose")
        {
            BaseManager<MainMgr>.GetInstance().ChangePage(E_MAIN_PAGE.MAIN);
        }
    }

    public void InitPanel()
    {
        // Stops only the coroutines run on this panel; the head loader runs on GlobalMonoMgr and
        // is replaced in HeadDownOver instead.
        StopAllCoroutines();

        // An empty head path skips the download and leaves the current sprite.
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userHead != string.Empty)
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(BaseManager<UserMgr>.GetInstance().mainUserInfo.userID, BaseManager<UserMgr>.GetInstance().mainUserInfo.userHead, HeadDownOver, true);

        _txtName.text = BaseManager<UserMgr>.GetInstance().mainUserInfo.userName;
        _txtID.text = BaseManager<UserMgr>.GetInstance().mainUserInfo.userID.ToString();

        UpdateMoney();
    }

    private void HeadDownOver(FtpTaskInfo info)
    {
        if (!info.isSuccess)
        {

            return;
        }

        // Any earlier head load still running is stopped so an older file cannot overwrite the
        // newer one; on failure the method returns first and the current sprite stays.
        BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_headCor);
        _headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath, null));
    }

    public void UpdateMoney()
    {
        _txtNowMoney.text = BaseManager<UserMgr>.GetInstance().mainUserInfo.userMoney + "虾米";
    }
}
