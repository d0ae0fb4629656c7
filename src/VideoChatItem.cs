/*
 * Fills one row of the video-call history. Awake finds the children and wires the profile and call
 * buttons, which both use _userID. InitInfo picks the other party of the call record, resets the
 * head and requests a download, formats the start time, and chooses icons and status text from sex
 * and stat. The no-call label shows when the call's start and end times are equal. The download
 * callback draws the head only if it still belongs to the user this row shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VideoChatItem:MonoBehaviour
{

    //看详情 按钮
    private Button _btnUserInfo;
    //Video 按钮
    private Button _btnCall;
    //头像
    private Image _imgHead;
    //姓名
    private Text _txtName;
    //状态
    private Text _txtOnline;
    //最近通话时间
    private Text _txtTime;
    //性别 与 状态 （图片显示）
    private Image _imgOnline;
    //通话按钮
    private Image _imgCall;
    //userID
    private int _userID;

    //未通话
    private Text _txtNoCall;

    void Awake()
    {
        _btnUserInfo = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnUserInfo");
        _btnCall = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnCall");
        //添加点击事件
        _btnUserInfo.onClick.AddListener(ClickUser);
        _btnCall.onClick.AddListener(ClickCall);
        _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgHead");
        _txtName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtName");
        _txtOnline = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtOnline");
        _txtTime = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtTime");
        _imgOnline = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgSex");
        _imgCall = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgCall");
        _txtNoCall = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtNoCall");
    }

    /// <summary>
    /// 点击显示 个人信息界面
    /// </summary>
    private void ClickUser()
    {
        BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_userID);
    }

    /// <summary>
    /// 点击显示 video 界面
    /// </summary>
    private void ClickCall()
    {
        BaseManager<VideoChatMgr>.GetInstance().SendCTL_CallUserMsg(_userID);
    }

    //初始化显示信息
    public void InitInfo(VideoChatInfoNew info)
    {
        //判断 主动呼叫的是 自己还是 对方
        bool isCall = info.chatInfo.callID == BaseManager<UserMgr>.GetInstance().mainUserInfo.userID;
        // Stops a head-image load started for an earlier record, so a reused row cannot end up
        // showing the previous user's picture.
        StopAllCoroutines();
        // When the local user placed the call, the row shows the answerer, and otherwise the
        // caller. If callID matches the local ID, _userID becomes answerID.
        _userID = isCall ? info.chatInfo.answerID : info.chatInfo.callID;
        _txtName.text = isCall ? info.chatInfo.answerName : info.chatInfo.callName;
        // The default head stays in place when there is no head path or the download fails.
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
        if (isCall && info.chatInfo.answerHead!=string.Empty)
        {
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(info.chatInfo.answerID, info.chatInfo.answerHead, HeadDownOver,true);
        }
        else if (!isCall&& info.chatInfo.callHead != string.Empty)
        {
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(info.chatInfo.callID, info.chatInfo.callHead, HeadDownOver, true);
        }
        _txtTime.text = SystemUtil.GetYMD(info.chatInfo.beginTime);
        // sex 1 gives "boy_" and any other value "gril_"; stat 2 or less adds "o", else "n". So
        // sex 1 with stat 3 loads "boy_n".
        string addStr = info.sex == 1? "boy_" : "gril_";
        addStr += info.stat <=2? "o" : "n";
        _imgOnline.overrideSprite = Resources.Load<Sprite>("UIRes/VideoChatItem/" + addStr);

        // The same stat threshold chooses both the status text and the call-button sprite.
        _txtOnline.text = info.stat <= 2 ? "在线" : "勿扰";

        _imgCall.overrideSprite = info.stat <= 2 ? Resources.Load<Sprite>("UIRes/VideoChatItem/video_c") :
            Resources.Load<Sprite>("UIRes/VideoChatItem/video_n");
        //是否显示 未通话提示 只要通话时间等于挂断时间就是 空通话
        _txtNoCall.gameObject.SetActive( info.chatInfo.beginTime == info.chatInfo.endTime);
    }

    //头像 下载完成回调
    private void HeadDownOver(FtpTaskInfo info)
    {
        // Ignores failed downloads and downloads for a user this row no longer shows.
        if (!info.isSuccess || info.userID != _userID)
        {
            return;
        }

        //加载图片 后显

        this.StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath));
    }
}
