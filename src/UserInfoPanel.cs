/*
 * Profile panel for either another user or the logged-in user. InitInfo with a UserItemInfo shows
 * that user, while InitInfo with null shows mainUserInfo from UserMgr. That null check on
 * _userInfo decides which buttons appear, where the text, pictures and gift counts come from, and
 * whether call, message, friend and blacklist actions go ahead. After the text is filled, the tip
 * block is resized to the tip's preferred height. For businessmen or anchors, the gift block is
 * then placed under the tip and the scroll content is grown to fit. Showing the panel hides
 * MainPanel, and hiding it shows MainPanel again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//查看用户信息面板
public class UserInfoPanel : MyBasePanel
{
    /// <summary>
    /// Null means the panel shows the logged-in user; only InitInfo sets this field.
    /// </summary>
    private UserItemInfo _userInfo = null;

    private Text _txtName;
    private Text _txtMoney;
    private Text _txtAge;
    private Text _txtHome;
    private Text _txtID;
    private Text _txtTip;
    private Image _btnCallImage;
    private Image _imgSex;

    //滚动视图
    private PageScrollView _pagePicSV;
    private Image _imgMoney;


    private RectTransform _giftRoot;
    private RectTransform _tipRoot;

    private RectTransform _contentRoot;

    /// <summary>
    /// Base heights in layout units: the content height without tip text, the tip block height
    /// without text, and the gap placed below the tip block.
    /// </summary>
    private const int INIT_CONTENT_H=1455;
    private const int INIT_ROOT_MORE_H = 95;
    private const int OFFSET_H = 40;
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

        _txtName = GetControl<Text>("txtName");
        _txtMoney = GetControl<Text>("txtMoney");
        _txtAge = GetControl<Text>("txtAge");
        _txtHome = GetControl<Text>("txtHome");
        _txtID = GetControl<Text>("txtID");
        _txtTip = GetControl<Text>("txtTip");
        _imgSex = GetControl<Image>("imgSex");

        _pagePicSV = GlobalUtil.GetChildGameObjectComponent<PageScrollView>(gameObject, "ScrollViewPic");

        _imgMoney = GetControl<Image>("imgMoney");


        _contentRoot = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "Content");

        _giftRoot= GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "rootGift"); 

        _tipRoot = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "rootTip");


        _btnCallImage = GetControl<Button>("btnCall").GetComponent<Image>();

        // The more-actions overlay starts closed; btnMore opens it, and imgMore or any action
        // inside it closes it.
        ShowMore(false);

        HideMe();
    }

    private void ShowMore(bool isShow)
    {
        GetControl<Button>("imgMore").gameObject.SetActive(isShow);
    }

    public override void ShowMe()
    {
        base.ShowMe();
        BaseManager<UIManager>.GetInstance().HidePanel("MainPanel");
    }

    public override void HideMe()
    {
        base.HideMe();
        BaseManager<UIManager>.GetInstance().ShowPanel("MainPanel");
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        if (control.name == "btnCall")
        {
            if (_userInfo != null)
            {
                BaseManager<VideoChatMgr>.GetInstance().CallUser(_userInfo);
            }
        }
        else if (control.name == "btnMsg")
        {
            // Messaging needs a login and another user; on the own profile this button is hidden.
            if (BaseManager<UserMgr>.GetInstance().CheckLogined() && _userInfo != null)
            {
                BaseManager<ChatMgr>.GetInstance().SendMsgToUser(_userInfo.userID, _userInfo.userName, _userInfo.userHead);
            }
        }
        else if (control.name == "btnFriend")
        {
            if (BaseManager<UserMgr>.GetInstance().CheckLogined() && _userInfo != null)
            {
                // The checks run in order (self, blacklisted, already a friend); the first match
                // shows a tip and returns before any request is sent.
                if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userID == _userInfo.userID)
                {
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("不能添加自己为好友");
                    return;
                }

                if (BaseManager<FriendMgr>.GetInstance().blackMap.ContainsKey(_userInfo.userID))
                {
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("对方在你的黑名单中,请先从黑名单中将其移除");
                    return;
                }

                if (BaseManager<FriendMgr>.GetInstance().myFriendMap.ContainsKey(_userInfo.userID))
                {
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("对方已是好友");
                    return;
                }

                BaseManager<FriendMgr>.GetInstance().SendCTL_RequestAddFriendMsg(_userInfo.userID);
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("好友请求已发送");
            }
        }
        else if (control.name == "btnEdit")
        {
            // Shows a wait panel and sends the check request; nothing in this class hides the wait
            // panel.
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true, "请稍等");
            BaseManager<UserMgr>.GetInstance().SendCTL_CanCheckUserInfoMsg();
        }
        else if (control.name == "btnMore")
        {
            ShowMore(true);
        }
        else if (control.name == "imgMore")
        {
            ShowMore(false);
        }
        else if (control.name == "btnBlack")
        {
            // A null _userInfo means the own profile is shown, so blacklisting is refused with a
            // tip.
            if (_userInfo == null)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("不能对自己进行此操作");
            }
            else if (BaseManager<UserMgr>.GetInstance().CheckLogined() && _userInfo != null)
            {
                BaseManager<FriendMgr>.GetInstance().SendCTL_AddBlackMsg(_userInfo.userID);
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请求已发送"); 
            }
            ShowMore(false);
        }
        else if (control.name == "btnWarning")
        {
            ShowMore(false);
        }
    }

    private void InitGiftInfo()
    {
        if (_userInfo != null)
        {
            // Gift counts come from giftInfo split by TextUtil.splitStr. An empty result shows 0
            // for every gift; otherwise the first six entries are paired with the first six
            // GiftMgr gift names in labels txt1 to txt6.
            var giftCounts = TextUtil.splitStr(_userInfo.giftInfo,1);
            for (int i = 1; i <= 6; i++)
            {
                GetControl<Text>("txt" + (i)).text = BaseManager<GiftMgr>.GetInstance().giftInfos[i - 1].giftName + "x" + ((giftCounts.Length == 0) ? "0" : giftCounts[i - 1]);
            }
        }
        else
        {
            var temMainInfo = BaseManager<UserMgr>.GetInstance().mainUserInfo;
            // On the own profile gifts are shown only for anchors; other users return without
            // touching the labels.
            if (temMainInfo.userState != (byte)E_USER_STATE.ANCHOR)
            {
                return;
            }
            else
            {
                GlobalUtil.Log("礼物信息面板刷新"+temMainInfo.giftInfo);

                var giftCounts = TextUtil.splitStr(temMainInfo.giftInfo, 1);
                for (int i = 1; i <= 6; i++)
                {
                    GetControl<Text>("txt" + (i)).text = BaseManager<GiftMgr>.GetInstance().giftInfos[i - 1].giftName + "x" + ((giftCounts.Length == 0) ? "0" : giftCounts[i - 1]);
                }
            }
        }
    }

    private void InitPicInfo()
    {
        if (_userInfo != null)
        {
            _pagePicSV.AddPicPath(_userInfo.userID, _userInfo.userHead,_userInfo.imgInfo);
        }
        else
        {
            _pagePicSV.AddPicPath(BaseManager<UserMgr>.GetInstance().mainUserInfo.userID, BaseManager<UserMgr>.GetInstance().mainUserInfo.userHead, BaseManager<UserMgr>.GetInstance().mainUserInfo.imgInfo);
        }
    }

    //周岁, 今年生日未到的少一岁
    private static string GetAge(string bornDate)
    {
        // Gives whole years: the year difference, minus one if this year's birthday has not come
        // yet. For someone born in June of year Y and checked in March of Y+24, the result is 24 -
        // 1 = 23; from the June birthday on it is 24. Convert.ToDateTime throws FormatException on
        // text it cannot parse.
        DateTime born = Convert.ToDateTime(bornDate);
        return (DateTime.Now.Year - born.Year - (DateTime.Now < born.AddYears(DateTime.Now.Year - born.Year) ? 1 : 0)).ToString();
    }

    public void InitInfo(UserItemInfo info = null)
    {
        _userInfo = info;

        //以下按钮，不是自己才能显示
        GetControl<Button>("btnCall").gameObject.SetActive(_userInfo == null ? false : true);
        GetControl<Button>("btnMsg").gameObject.SetActive(_userInfo == null ? false : true);
        GetControl<Button>("btnFriend").gameObject.SetActive(_userInfo == null ? false : true);

        // Edit is the reverse of the three buttons above: it is shown only on the own profile.
        GetControl<Button>("btnEdit").gameObject.SetActive(_userInfo == null ? true : false);


        if (_userInfo != null)
        {
            // The call button sprite follows the other user's state. Busy and answering share one
            // sprite, and any other state keeps whatever override sprite was set before.
            switch (_userInfo.userState)
            {
                case (int)E_USER_STATE.ONLINE_STATE:
                    _btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/free");
                    break;
                case (int)E_USER_STATE.CALLING_STATE:
                    _btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/calling");
                    break;
                case (int)E_USER_STATE.BUSY_STATE:
                case (int)E_USER_STATE.ANSWER_STATE:
                    _btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/busy");
                    break;
            }
        }


        // InitPicInfo passes the shown user's ID, head and image list to the picture scroll view.
        InitPicInfo();

        if (_userInfo != null)
        {
            GetControl<Button>("btnMore").gameObject.SetActive(true);

            _txtName.text = info.userName;
            _txtMoney.text = info.money + "虾米/每分钟";
            _txtAge.text = GetAge(info.bornDate);
            _txtHome.text = info.bornPos;
            _txtID.text = info.userID.ToString();

            _txtTip.text = info.userExplain;

            _imgSex.overrideSprite = _userInfo.sex == 1 ? Resources.Load<Sprite>("UIRes/VideoChatItem/boy_o") : Resources.Load<Sprite>("UIRes/VideoChatItem/gril_o");

            // A known friend hides the friend button even though it was switched on above.
            if (BaseManager<FriendMgr>.GetInstance().myFriendMap.ContainsKey(_userInfo.userID))
            {
                GetControl<Button>("btnFriend").gameObject.SetActive(false);
            }

            GetControl<Image>("imgMoney").gameObject.SetActive(_userInfo.userType == (int)E_USER_TYPE.BUSINESSMAN);

            // preferredHeight is read right after the text is set, so both heights grow by the
            // text height. For example, a 60-unit tip gives a tip block of 95 + 60 = 155 and
            // content of 1455 + 60 = 1515.
            float txtH = _txtTip.preferredHeight;
            _tipRoot.sizeDelta = new Vector3(_tipRoot.sizeDelta.x, INIT_ROOT_MORE_H+  txtH);
            _contentRoot.sizeDelta = new Vector3(_contentRoot.sizeDelta.x, INIT_CONTENT_H  + txtH);

            if (info.userType != (int)E_USER_TYPE.BUSINESSMAN)
            {
                //会员
                _imgMoney.gameObject.SetActive(false);
                _giftRoot.gameObject.SetActive(false);
            }
            else//展示礼物区及水晶虾米
            {
                _imgMoney.gameObject.SetActive(true);
                _giftRoot.gameObject.SetActive(true);

                InitGiftInfo();

                // The gift block is placed OFFSET_H below the tip block, at the tip's y minus its
                // height, and the content height is then reset to reach the gift block's bottom
                // plus the gap. For example, a tip at y -600 with height 155 puts the gifts at
                // -795; a 300-high gift block then makes the content 795 + 300 + 40 = 1135,
                // replacing the earlier 1455-based height.
                _giftRoot.localPosition = new Vector3(_giftRoot.localPosition.x,_tipRoot.localPosition.y- _tipRoot.sizeDelta.y- OFFSET_H, 0);
                _contentRoot.sizeDelta = new Vector3(_contentRoot.sizeDelta.x, - _giftRoot.localPosition.y+_giftRoot.sizeDelta.y+ OFFSET_H);
            }
        }
        else
        {
            var mainInfo = BaseManager<UserMgr>.GetInstance().mainUserInfo;
            //如果是自己
            GetControl<Button>("btnMore").gameObject.SetActive(false);

            _txtName.text = mainInfo.userName;
            _txtMoney.text = mainInfo.chargeStandard + "虾米/每分钟";
            _txtAge.text = GetAge(mainInfo.userBorn);
            _txtHome.text = mainInfo.userPos;
            _txtID.text = mainInfo.userID.ToString();

            _txtTip.text = mainInfo.information;



            GetControl<Image>("imgMoney").gameObject.SetActive(false);

            _imgSex.overrideSprite = mainInfo.sex == 1 ? Resources.Load<Sprite>("UIRes/VideoChatItem/boy_o") : Resources.Load<Sprite>("UIRes/VideoChatItem/gril_o");

            float txtH = _txtTip.preferredHeight;
            _tipRoot.sizeDelta = new Vector3(_tipRoot.sizeDelta.x, INIT_ROOT_MORE_H + txtH);
            _contentRoot.sizeDelta = new Vector3(_contentRoot.sizeDelta.x, INIT_CONTENT_H + txtH);



            // On the own profile the money image follows anchor state, overriding the hide set a
            // little earlier.
            GetControl<Image>("imgMoney").gameObject.SetActive(mainInfo.userState == (byte)E_USER_STATE.ANCHOR);



            if (mainInfo.userState != (byte)E_USER_STATE.ANCHOR)
            {
                _giftRoot.gameObject.SetActive(false);
            }
            else
            {
                _giftRoot.gameObject.SetActive(true);

                InitGiftInfo();
                
                _giftRoot.localPosition = new Vector3(_giftRoot.localPosition.x, _tipRoot.localPosition.y - _tipRoot.sizeDelta.y - OFFSET_H, 0);
                _contentRoot.sizeDelta = new Vector3(_contentRoot.sizeDelta.x, -_giftRoot.localPosition.y + _giftRoot.sizeDelta.y + OFFSET_H);
            }
        }

       // The scroll content is reset to the top each time new info is shown.
       _contentRoot.localPosition = Vector3.zero;
    }
}
