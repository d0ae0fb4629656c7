/*
 * Holds the logged-in user's profile and session state and relays it between the network layer,
 * the UI panels and other managers. LoginIn and LoginOut set and clear that state, save or wipe
 * the stored credentials, and refresh the panels that depend on them. StartHeartBeat runs a
 * coroutine that pings the server until the connection drops. The anchor audit flow spans several
 * calls: ChangeUserHead uploads a head image and records its name, VideoRecorderOver records a
 * check number, and SubmitAudit uploads the video and then sends both values. Incoming RecLTC_
 * messages update fields of mainUserInfo, and the SendCTL_ methods build requests and send them
 * through MessageMgr.
 */
using MuchDLL;
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UserMgr : BaseManager<UserMgr>
{
    /// <summary>
    /// Null until LoginIn and again after LoginOut; it is exposed read-only through mainUserInfo.
    /// Several methods here dereference it without a null check, so they must run while a user is
    /// logged in.
    /// </summary>
    private UserInfo _mainUserInfo;

    private bool _isLogin;

    /// <summary>
    /// SubmitAudit refuses to proceed unless this is true.
    /// </summary>
    public bool isRecorderVideo;

    private Coroutine _heartCoroutine;

    /// <summary>
    /// Base name of the last chosen head image, without folder or extension. An empty value means
    /// no usable head and blocks SubmitAudit; otherwise it is sent as headUrl in the audit message.
    /// </summary>
    private string _headFileName = string.Empty;

    /// <summary>
    /// Check number from the last video recording. VideoRecorderOver stores it, and it is sent with
    /// the audit submission.
    /// </summary>
    private string _checkNum = string.Empty;

    /// <summary>
    /// A single cached instance is reused for every heartbeat wait, so the loop does not allocate a
    /// new yield instruction every two seconds.
    /// </summary>
    private WaitForSeconds _waitSendHeartTime = new WaitForSeconds(2);

    public UserMgr()
    {
    }

    /// <summary>
    /// The credentials are saved first so they persist. _mainUserInfo and _isLogin are set before
    /// the follow-up requests and panel refreshes because the RankMainPanel step and the socket
    /// calls read mainUserInfo. The background socket is then connected with the user ID, and the
    /// ID is sent over it.
    /// </summary>
    public void LoginIn(UserInfo info)
    {
        BaseManager<PlayerPrefMgr>.GetInstance().SavePlayerAccount(info.userAccount);
        BaseManager<PlayerPrefMgr>.GetInstance().SavePlayerPassword(info.passWord);
        BaseManager<PlayerPrefMgr>.GetInstance().SaveUserID(info.userID);

        _mainUserInfo = info;
        _isLogin = true;
        BaseManager<LoginMgr>.GetInstance().SendCTL_UserPostCodeMsg();

        MessagePanel messagePanel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        messagePanel.InitPanel();
        BaseManager<ChatMgr>.GetInstance().SendCTL_RequestOffLineMsg();
        BaseManager<FriendMgr>.GetInstance().SendCTL_RequestFriendListMsg();

        SetPanel setPanel = BaseManager<UIManager>.GetInstance().GetPanel<SetPanel>("SetPanel");
        setPanel.UpdateNoDisturb();
        setPanel.UpdateSettingShow();

        RankMainPanel rankMain = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
        rankMain.ShowOrHideNoDisturb(mainUserInfo.userState == (byte)E_USER_STATE.ANCHOR);
        rankMain.UpdateNoDisturb();


        BaseManager<SDKManager>.GetInstance().ConnectBackgroundSocket(MessageMgr.ServerListIP, 52014, mainUserInfo.userID);
        BaseManager<SDKManager>.GetInstance().SendBackgroundSocket(mainUserInfo.userID);
    }

    /// <summary>
    /// Runs SendHeartBeatMsg on the global MonoBehaviour. Calling this again while a loop is
    /// running starts a second loop and keeps only the newest handle in _heartCoroutine.
    /// </summary>
    public void StartHeartBeat()
    {
        _heartCoroutine = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(SendHeartBeatMsg());
    }

    /// <summary>
    /// Sends a heartbeat every two seconds while MessageMgr reports a connection. On the first
    /// check that finds the connection down, the loop stops itself, reports ERROR_LINK_OVER to
    /// VideoChatMgr.RecOverCall and shows a one-button tip whose button calls MessageMgr.ReConnect.
    /// </summary>
    IEnumerator SendHeartBeatMsg()
    {
        bool ret = true;
        while (ret)
        {
            if (BaseManager<MessageMgr>.GetInstance().IsConnected())
            {
                SendCTL_HeartBeatMsg();
            }
            else
            {
                ret = false;
                //连接断开
                BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_heartCoroutine);
                BaseManager<VideoChatMgr>.GetInstance().RecOverCall(SocketErrorType.ERROR_LINK_OVER);
                BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("连接断开,尝试重连", E_TIP_TITLE.TIP, BaseManager<MessageMgr>.GetInstance().ReConnect, "确定");
            }

            yield return _waitSendHeartTime;
        }
    }

    /// <summary>
    /// Clears the in-memory state and overwrites the saved account and password with empty strings
    /// and the saved user ID with -1. It then hides the no-disturb control, resets the main panel
    /// and page, and disconnects the background socket.
    /// </summary>
    public void LoginOut()
    {
        _isLogin = false;
        _mainUserInfo = null;

        BaseManager<PlayerPrefMgr>.GetInstance().SavePlayerAccount(string.Empty);
        BaseManager<PlayerPrefMgr>.GetInstance().SavePlayerPassword(string.Empty);
        BaseManager<PlayerPrefMgr>.GetInstance().SaveUserID(-1);

        RankMainPanel rankMain = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
        rankMain.ShowOrHideNoDisturb(false);

        //退出登录时结束通话
        BaseManager<VideoChatMgr>.GetInstance().RecOverCall(SocketErrorType.ERROR_LOGOUT);

        BaseManager<UIManager>.GetInstance().GetPanel<MainPanel>("MainPanel").ResetShow();
        BaseManager<MainMgr>.GetInstance().ChangePage(E_MAIN_PAGE.MAIN);

        BaseManager<SDKManager>.GetInstance().DisconnectBackgroundSocket();
    }

    /// <summary>
    /// A login from another client is handled exactly like a local logout.
    /// </summary>
    public void OtherClientLogin()
    {
        LoginOut();
    }

    /// <summary>
    /// Returns true when logged in. Otherwise it opens the login panel, switched with
    /// ChangeType(true), and returns false, so callers can guard an action with a single check.
    /// </summary>
    public bool CheckLogined()
    {
        if (_isLogin)
        {
            return true;
        }

        //打开登录界面
        LoginPanel loginPanel = BaseManager<UIManager>.GetInstance().ShowPanel<LoginPanel>("LoginPanel");
        loginPanel.ChangeType(true);
        return false;
    }

    /// <summary>
    /// First step of the audit flow. Does nothing when no user is logged in, and shows a tip unless
    /// a head file name has been recorded and isRecorderVideo is true. Otherwise it shows the wait
    /// panel and queues an upload named "Check" with the flag false, and CheckVideoUploadOver
    /// continues the flow.
    /// </summary>
    public void SubmitAudit()
    {
        if(mainUserInfo == null)
        {
            return;
        }

        if(_headFileName == string.Empty || !isRecorderVideo)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请先拍摄头像和视频!");
            return;
        }

        BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true,"视频上传中");
        //上传视频
        BaseManager<FtpMgr>.GetInstance().AddUploadTask(mainUserInfo.userID, "Check", false, CheckVideoUploadOver);
    }

    /// <summary>
    /// Upload callback for the audit video. The wait panel is hidden in both outcomes, and only a
    /// successful upload leads on to SendCTL_SubmitAnchorAuditMsg.
    /// </summary>
    public void CheckVideoUploadOver(FtpTaskInfo info)
    {
        if (info.isSuccess)
        {
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
            SendCTL_SubmitAnchorAuditMsg();
        }
        else
        {
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("视频上传失败!");
        }
    }

    /// <summary>
    /// Starts loading the file as a texture for the auditing panel and then queues its upload.
    /// fileName is appended directly to persistentDataPath and must contain a '.' after its last
    /// '/'. For "/pics/head_01.jpg" the name becomes "head_01.jpg" and then "head_01"; a name
    /// without a dot makes IndexOf return -1 and Substring throw.
    /// </summary>
    public void ChangeUserHead(string fileName)
    {
        BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadTexture(fileName, LoadOverAuditingPic));

        _headFileName = fileName.Substring(fileName.LastIndexOf('/') + 1);
        _headFileName = _headFileName.Substring(0, _headFileName.IndexOf('.'));
        BaseManager<FtpMgr>.GetInstance().AddUploadTask(mainUserInfo.userID, _headFileName, true, HeadUploadOver);
    }

    public void RemovePicItem(ImagePicItem item)
    {
        EditPanel edit = BaseManager<UIManager>.GetInstance().GetPanel<EditPanel>("EditPanel");
        edit.RemoveImageItem(item);
    }

    /// <summary>
    /// Routes a picture from the camera or gallery to the edit panel. EDITOR_HEAD replaces the
    /// head, and any other type value is added as an extra image.
    /// </summary>
    public void EditorSelOver(string fileName, int type)
    {
        EditPanel edit = BaseManager<UIManager>.GetInstance().GetPanel<EditPanel>("EditPanel");
        if (type == (int)E_CAMERA_TYPE.EDITOR_HEAD)
        {
            edit.ChangeHead(fileName, false);
        }
        else
        {
            edit.AddImagePic(fileName, false);
        }
    }

    /// <summary>
    /// REAL_NAME_FRONT fills the front picture, and every other type value is treated as the back.
    /// </summary>
    public void RealNameSelOver(string fileName, int type)
    {
        RealNamePanel real = BaseManager<UIManager>.GetInstance().GetPanel<RealNamePanel>("RealNamePanel");
        if (type == (int)E_CAMERA_TYPE.REAL_NAME_FRONT)
        {
            real.AddFrontPic(fileName);
        }
        else
        {
            real.AddBackPic(fileName);
        }
    }

    /// <summary>
    /// Passes the recorded video to the auditing panel and keeps checkNum for the later audit
    /// submission.
    /// </summary>
    public void VideoRecorderOver(string path, string checkNum)
    {
        AuditingPanel audit = BaseManager<UIManager>.GetInstance().GetPanel<AuditingPanel>("AuditingPanel");
        audit.VideoRecorderOver(path,checkNum);
        _checkNum = checkNum;
    }

    public void LoadOverAuditingPic(Texture2D tex)
    {
        AuditingPanel audit = BaseManager<UIManager>.GetInstance().GetPanel<AuditingPanel>("AuditingPanel");
        audit.ChangeHead(tex);
    }

    /// <summary>
    /// On failure the stored head name is cleared only when the failed file is the current one. An
    /// older upload that fails after a newer head was chosen therefore does not undo that choice.
    /// Once the name is cleared, SubmitAudit refuses until a new head is set.
    /// </summary>
    public void HeadUploadOver(FtpTaskInfo info)
    {
        if (info.isSuccess)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("头像上传成功");
        }
        else
        {
            if (info.fileName == _headFileName)
            {
                _headFileName = string.Empty;
            }
            GlobalUtil.Log("头像上传失败");
        }
    }

    /// <summary>
    /// Acts only when the stored state equals ANCHOR_STATE.WAITAUDIT. In that case it hides the
    /// wait, auditing and agreement panels and switches the user panel's type; any other state
    /// changes nothing here.
    /// </summary>
    public void UserStateChange()
    {
        if (mainUserInfo.userState == (byte)ANCHOR_STATE.WAITAUDIT)
        {
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
            BaseManager<UIManager>.GetInstance().HidePanel("AuditingPanel");
            BaseManager<UIManager>.GetInstance().HidePanel("AgreementPanel");
            UserPanel userPanel = BaseManager<UIManager>.GetInstance().GetPanel<UserPanel>("UserPanel");
            userPanel.ChangeType();
            GlobalUtil.Log("状态变为待审核");
        }
    }

    /// <summary>
    /// Server push that updates one profile field per message. infoType picks the field, and also
    /// which of stringValue, intValue or floatValue carries the value. Sex, state and
    /// identification are cast to byte, so only the low eight bits of intValue are kept. Every
    /// handled case writes through mainUserInfo, so a message that arrives while logged out throws
    /// a NullReferenceException.
    /// </summary>
    public void RecLTC_ChangeUserInfoMsg(LTC_ChangeUserInfoMsg msg)
    {
        switch (msg.infoType)
        {
            //返回用户账户
            case 1:
                // Cases 1 and 8 to 11 are matched by literal number and leave the profile
                // unchanged.
                break;
            //返回用户性别
            case (byte)E_USER_INFO_TYPE.SEX:
                mainUserInfo.sex = (byte)msg.intValue;
                break;
            //返回用户名字
            case (byte)E_USER_INFO_TYPE.NAME:
                mainUserInfo.userName = msg.stringValue;
                break;
            //返回用户余额
            case (byte)E_USER_INFO_TYPE.MONEY:
                mainUserInfo.userMoney = msg.floatValue;
                BaseManager<UIManager>.GetInstance().GetPanel<UserPanel>("UserPanel").UpdateMoney();
                BaseManager<UIManager>.GetInstance().GetPanel<RechargePanel>("RechargePanel").UpdateMoney();
                break;
            //返回用户头像
            case (byte)E_USER_INFO_TYPE.HEAD:
                mainUserInfo.userHead = msg.stringValue;
                break;
            //返回用户视频
            case (byte)E_USER_INFO_TYPE.VIDEO:
                mainUserInfo.userVideo = msg.stringValue;
                break;
            //返回状态
            case (byte)E_USER_INFO_TYPE.STATE:
                // The state must be stored before UserStateChange runs, because that method reads
                // it back from mainUserInfo. The settings and ranking panels are refreshed
                // afterwards, and the no-disturb control is shown only for ANCHOR.
                mainUserInfo.userState = (byte)msg.intValue;
                UserStateChange();
                SetPanel set = BaseManager<UIManager>.GetInstance().GetPanel<SetPanel>("SetPanel");
                set.UpdateSettingShow();
                set.UpdateNoDisturb();

                RankMainPanel rankMain = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
                rankMain.ShowOrHideNoDisturb(mainUserInfo.userState == (byte)E_USER_STATE.ANCHOR);
                rankMain.UpdateNoDisturb();

                break;
            //推荐ID
            case 8:

                break;
            //主播类型
            case 9:

                break;
            //主播质量分
            case 10:

                break;
            //主播好评率
            case 11:

                break;
            //返回用户地址
            case (byte)E_USER_INFO_TYPE.BORN_POS:
                mainUserInfo.userPos = msg.stringValue;
                break;
            //返回出生年月
            case (byte)E_USER_INFO_TYPE.BORN_DATE:
                mainUserInfo.userBorn = msg.stringValue;
                break;
            //图片信息
            case (byte)E_USER_INFO_TYPE.PIC:
                mainUserInfo.imgInfo = msg.stringValue;
                break;
            // A new charge standard closes the price panel, shows a success tip, refreshes the
            // anchor panel's money and hides the wait panel.
            case (byte)E_USER_INFO_TYPE.CHARGE_STANDARD:
                mainUserInfo.chargeStandard = msg.floatValue;
                BaseManager<UIManager>.GetInstance().HidePanel("MoneySetPanel");
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("修改成功");
                BaseManager<UIManager>.GetInstance().GetPanel<AnchorPanel>("AnchorPanel").UpdateMoney();
                BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
                break;
            //显示礼物信息
            case (byte)E_USER_INFO_TYPE.GIFT_INFO:
                GlobalUtil.Log("礼物信息更新" + msg.stringValue);
                mainUserInfo.giftInfo = msg.stringValue;
                break;
            case (byte)E_USER_INFO_TYPE.INFORMATION:
                mainUserInfo.information = msg.stringValue;
                break;
            //主播余额更新
            case (byte)E_USER_INFO_TYPE.INCOME_MONEY:
                mainUserInfo.incomeMoney = msg.floatValue;
                AnchorPanel anchorPanel = BaseManager<UIManager>.GetInstance().GetPanel<AnchorPanel>("AnchorPanel");
                anchorPanel.UpdateMoney();
                break;
            case (byte)E_USER_INFO_TYPE.IDENTIFICATION:
                mainUserInfo.identification = (byte)msg.intValue;
                break;
            //返回分享个数
            case (byte)E_USER_INFO_TYPE.SHARE_NUM:
                mainUserInfo.shareNum = msg.intValue;
                BaseManager<UIManager>.GetInstance().GetPanel<SharePanel>("SharePanel").UpdateShareNum();
                break;
            //返回本次分享奖励
            case (byte)E_USER_INFO_TYPE.SHARE_REWARD:
                mainUserInfo.shareReward = msg.intValue;
                BaseManager<UIManager>.GetInstance().GetPanel<ShareRewardPanel>("ShareRewardPanel").UpdateShareMoney();
                break;
            //返回本次活动累计奖励
            case (byte)E_USER_INFO_TYPE.SHARE_TOTAL_REWARD:
                mainUserInfo.shareTotalReward = msg.intValue;
                BaseManager<UIManager>.GetInstance().GetPanel<SharePanel>("SharePanel").UpdateShareTotalMoney();
                break;
        }
    }

    /// <summary>
    /// The wait panel is hidden in both cases. A res of 0 shows a tip and stops, and any other
    /// value opens EditPanel.
    /// </summary>
    public void RecLTC_CanCheckUserInfoMsg(LTC_CanCheckUserInfoMsg msg)
    {
        BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
        if (msg.res == 0)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("上次修改信息正在审核中,审核结束后才可修改");
            return;
        }
        BaseManager<UIManager>.GetInstance().ShowPanel("EditPanel");
    }

    /// <summary>
    /// When the find panel is visible the result goes there, with a userID of 0 treated as no match
    /// and passed on as null. Otherwise the profile opens in a newly shown user info panel.
    /// </summary>
    public void RecLTC_SeeUserInfoMsg(LTC_SeeUserInfoMsg msg)
    {
        FindUserPanel find = BaseManager<UIManager>.GetInstance().GetPanel<FindUserPanel>("FindUserPanel");
        if (find.isShow)
        {
            if (msg.userInfo.userID == 0)
            {
                find.InitFindResule(null);
            }
            else
            {
                find.InitFindResule(msg.userInfo);
            }
        }
        else
        {

            UserInfoPanel userInfo = BaseManager<UIManager>.GetInstance().ShowPanel<UserInfoPanel>("UserInfoPanel");
            userInfo.InitInfo(msg.userInfo);
        }
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <param name="userID"></param>
    public void SendCTL_SeeUserInfoMsg(int userID)
    {
        CTL_SeeUserInfoMsg msg = new CTL_SeeUserInfoMsg();

        msg.userID = userID;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// Second half of the audit flow. The video name is the same fixed "Check" that SubmitAudit
    /// uploads, and the head name and check number are whatever ChangeUserHead and
    /// VideoRecorderOver last stored.
    /// </summary>
    public void SendCTL_SubmitAnchorAuditMsg()
    {
        CTL_SubmitAnchorAuditMsg msg = new CTL_SubmitAnchorAuditMsg();
        msg.headUrl = _headFileName;
        msg.videoUrl = "Check";
        msg.checkNum = _checkNum;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// 修改信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="str"></param>
    /// <param name="intValue"></param>
    public void SendCTL_ChangeUserInfoMsg(byte type, string str = "", int intValue = 0, int floatValue = 0)
    {
        // Callers fill only the value field that matches type; the other fields are sent with
        // their default values.
        CTL_ChangeUserInfoMsg msg = new CTL_ChangeUserInfoMsg();
        msg.infoType = type;
        msg.stringValue = str;
        msg.intValue = intValue;
        msg.floatValue = floatValue;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// 发送心跳包
    /// </summary>
    public void SendCTL_HeartBeatMsg()
    {
        CTL_HeartBeatMsg msg = new CTL_HeartBeatMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void SendFeedBackConet(string feedback)
    {
        CTL_FeedBackMsg msg = new CTL_FeedBackMsg();
        msg.feedBackContent = feedback;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void SendCTL_CanCheckUserInfoMsg()
    {
        CTL_CanCheckUserInfoMsg msg = new CTL_CanCheckUserInfoMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void SendCTL_CheckUserInfoMsg(string name, string information, string head, string imgInfo)
    {
        CTL_CheckUserInfoMsg msg = new CTL_CheckUserInfoMsg();
        msg.userName = name;
        msg.information = information;
        msg.userHead = head;
        msg.imgInfo = imgInfo;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// The message is dropped without queuing when the connection is down.
    /// </summary>
    public void SendCTL_UserIsGoBackMsg(bool isBack)
    {
        if (!BaseManager<MessageMgr>.GetInstance().IsConnected())
        {
            return;
        }

        CTL_UserIsGoBackMsg msg = new CTL_UserIsGoBackMsg();
        msg.isBack = isBack;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    IEnumerator LoadTexture(string name,CallBackTexture call)
    {
        string path = "file://" + (Application.persistentDataPath + name);

        WWW www = new WWW(path);
        while (!www.isDone)
        {
            yield return 1;
        }
        call(www.texture);
        www.Dispose();
    }
    #region Get and Set Function

    public UserInfo mainUserInfo
    {
        get
        {
            return _mainUserInfo;
        }
    }

    public bool isLogin
    {
        get
        {
            return _isLogin;
        }
    }
    #endregion
}
