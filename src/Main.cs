/*
 * Startup object that persists for the whole run of the app. Awake fixes the frame rate, keeps the
 * object alive across scene loads, and restores the device token and platform ID from PlayerPrefs.
 * Start builds the object pools, then connects to the server, or offers a quit prompt when the
 * device is offline. The remaining methods take string callbacks for video calls, payments,
 * pictures, sharing and tips, parse them where needed and forward them to the matching singleton
 * managers, while the exit and pause events shut down the network side or notify it.
 */
using UnityEngine;
using AndroidNative;

public class Main : CustomMonoBehaviour
{
	public const string VERSION = "1.1.5";

    /// <summary>
    /// Holds the latest OnApplicationPause value so other code can read it.
    /// </summary>
    public static bool IS_PAUSE = false;
	private float m_LastUpdateShowTime = 0f; //上一次更新帧率的时间;
	private float m_UpdateShowDeltaTime = 0.01f;//更新帧率的时间间隔;
	private int m_FrameUpdate = 0;//帧数;
	private float m_FPS = 0;
    private bool _isFirst=true;
	/// <summary>
	/// Default platform ID. Awake replaces it with a stored nonzero value, or stores this default
	/// on the first run.
	/// </summary>
	public static int PLATFORM_ID=2;
	/// <summary>
	/// Push token, restored in Awake and updated by InitPushDeviceToken. SendCTL_UserPostCodeMsg
	/// skips sending while it is empty.
	/// </summary>
	public static string DEVICE_TOKEN=string.Empty;
	void Awake()
	{
        Application.targetFrameRate = 24;
        DontDestroyOnLoad(gameObject);//切换场景不销毁
		DEVICE_TOKEN=PlayerPrefs.GetString("DEVICE_TOKEN",string.Empty);
		// GetInt returns 0 when the key is missing, so 0 is treated as unset.
		int id=PlayerPrefs.GetInt("platFormType",0);
		if(id!=0)
			PLATFORM_ID=id;
		else
			PlayerPrefs.SetInt("platFormType",PLATFORM_ID);
	}
	
	// Use this for initialization
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//设置程序常亮
		InitPool();
		ConnectServer();
		m_LastUpdateShowTime = Time.realtimeSinceStartup;
		AndroidStatusBar.dimmed=false;
		AndroidStatusBar.statusBarState=AndroidStatusBar.States.TranslucentOverContent; // make statusBar Translucent
	}

	void DebugFPS()
	{
		GlobalUtil.Log("FPS:" + m_FPS);
	}
	// Update is called once per frame
	void Update ()
	{
		// The Android back button arrives as Escape, and the Windows editor check lets it be
		// tested on the desktop.
		if(Application.platform == RuntimePlatform.Android ||Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				//返回按钮,可直接控制面板返回逻辑
				BaseManager<UIManager>.GetInstance().BackFrontPanel();
			}
		}
	}
    /// <summary>
    /// 连接服务器
    /// </summary>
    private void ConnectServer()
    {
        // Without a network the only option offered is a tip whose button quits the app; the
        // message manager is not initialized in that case.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //断网后弹出提示框
            BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("请保证设备正常连入网络后,重新进入应用!", E_TIP_TITLE.TIP, new CallBack(Application.Quit), "确定");
        }
        else
            BaseManager<MessageMgr>.GetInstance().Initializer(string.Empty, 0, true);
    }
    /// <summary>
    /// 初始化对象池
    /// </summary>
    private void InitPool()
    {
        // Each call names a pool group, an item name, its Resources path and a size.
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("User", "PicImage", "UI/User/PicImage", 7);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("User", "PageIndex", "UI/User/PageIndex", 7);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Chat", "MsgItem", "UI/Chat/MsgItem", 20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Chat", "ChatRightInfo", "UI/Chat/ChatRightInfo",20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Chat", "ChatLeftInfo", "UI/Chat/ChatLeftInfo",20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Chat", "VideoChatItem", "UI/Chat/VideoChatItem",30);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Chat", "SystemMsgItem", "UI/Chat/SystemMsgItem",30);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Friend", "FriendInfoItem", "UI/Friend/FriendInfoItem",20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Friend", "FriendLetter", "UI/Friend/FriendLetter",20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Friend", "FriendAddItem", "UI/Friend/FriendAddItem",20);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("Bill", "MoneyChangeItem", "UI/Bill/MoneyChangeItem",30);
        BaseManager<CachePoolMgr>.GetInstance().CreateObjectPool("User", "ImagePicItem", "UI/User/ImagePicItem", 5);
    }

    /// <summary>
    /// Closes the message and FTP managers; both OnDestroy and OnApplicationQuit call it.
    /// </summary>
    private void GameQuit()
    {
        BaseManager<MessageMgr>.GetInstance().Quit();
        BaseManager<FtpMgr>.GetInstance().Quit();
    }

	#region  生命周期
	void OnDestroy()
	{
        GameQuit();
	}

	void OnApplicationQuit ()
	{
        GameQuit();
	}

	void OnApplicationPause(bool isPause)
	{
		// IS_PAUSE is updated on every call, but the first callback only sets it and sends nothing
		// to the server.
		IS_PAUSE = isPause;
        if (_isFirst)
        {
            _isFirst = false;
            return;
        }
		BaseManager<UserMgr>.GetInstance().SendCTL_UserIsGoBackMsg(isPause);//发送回到游戏消息
	}
	private void LogError(string errorStr)
	{
		GlobalUtil.Log(errorStr);
	}
	#endregion
	void InitPushDeviceToken(string token)//远程推送设备唯一标识
	{
		Debug.Log("唯一标识"+token);
		DEVICE_TOKEN=token;
		PlayerPrefs.SetString("DEVICE_TOKEN",DEVICE_TOKEN);
		// The token is saved before sending so that Awake can restore it on the next launch; the
		// send itself needs a logged-in user.
		BaseManager<LoginMgr>.GetInstance().SendCTL_UserPostCodeMsg();
	}

	#region 视频逻辑相关
	//有人给你打电话了,你点击了同意
	void AnswerAnyBodyCall()
	{
		BaseManager<VideoChatMgr> .GetInstance().AnswerAnyBodyCall();
	}

	//挂断 info状态码,数字转ACCESS 1打电话 2主播 3游客 4拒绝 5忙音 6NULL(挂断) 7.超时无应答
	void OverCall(string info)
	{
		GlobalUtil.Log ("挂断信息响应:" + info);
		// The first two parts are parsed as ints and cast to byte. A non-numeric part throws
		// FormatException, and a value such as 300 becomes 44 after the cast.
		string[] dataStr = TextUtil.splitStr (info,6);
		BaseManager<VideoChatMgr> .GetInstance().OverCall( (byte)int.Parse (dataStr[0]),(byte)int.Parse (dataStr[1]));
	}
	//拉流拉取视频成功
	void PullSuccess()
	{
		BaseManager<VideoChatMgr>.GetInstance ().PullPushOver ();
	}
	//拉流网络错误
	void PullNetError()
	{
		BaseManager<VideoChatMgr>.GetInstance ().PullNetError ();
	}
	//拉流播放失败
	void PullError(string type)
	{
		BaseManager<VideoChatMgr>.GetInstance ().PullError (type);
	}
	//拉流视频其它信息
	void PullVideoOtherInfo(string str)
	{
		BaseManager<VideoChatMgr>.GetInstance ().PullVideoOtherInfo (str);
	}

	//推流相机打开失败
	void PushCameraFail()
	{
		BaseManager<VideoChatMgr>.GetInstance().PushCameraFail();
	}
	//麦克风打开失败
	void PushMicFail()
	{
		BaseManager<VideoChatMgr>.GetInstance().PushMicFail();
	}
	//推流成功
	void PushSuccess()
	{
		BaseManager<VideoChatMgr>.GetInstance().PushSuccess();
	}
	//网络繁忙，请重试或检查您的网络
	void PushNetBusy()
	{
		BaseManager<VideoChatMgr>.GetInstance().PushNetBusy();
	}
	//推流初始化失败
	void PushConnectFailed()
	{
		BaseManager<VideoChatMgr>.GetInstance().PushConnectFailed();
	}
	//推流错误打印
	void PushError(string errorInfo)
	{
		BaseManager<VideoChatMgr>.GetInstance().PushError(errorInfo);
	}
	#endregion

	#region 礼物
	//赠送礼物
	void GiveGift(string info)
	{
		BaseManager<VideoChatMgr>.GetInstance().GiveGift(info);
	}
	#endregion

	#region 设置
	void ChangeSettingInfo(string info)//data
	{
		
	}
	#endregion

    #region 支付相关的方法回调
    public void RechargeMoney(string info)
    {
        // The first two parsed integers go to RechargeMgr, so the string must yield at least two
        // values or the indexing throws.
        int[] datas = TextUtil.splitStrToInt(info,1);
        BaseManager<RechargeMgr>.GetInstance().RechargeMoney(datas[0], datas[1]);
    }
    public void RechargeOver(string resultInfo)
    {
    }
    public void RechargeSuccess(string resultInfo)
    {
        BaseManager<RechargeMgr>.GetInstance().RechargeSuccess(resultInfo);
    }
    public void RechargeFail(string resultStatus)
    {
        BaseManager<RechargeMgr>.GetInstance().RechargeFail(resultStatus);
    }
    #endregion

    #region 显示提示框都会回调
    /// <summary>
    /// These three methods forward tip button presses to TipsMgr: the two-button confirm and cancel
    /// callbacks, and the one-button callback.
    /// </summary>
    void TwoBtnSure()
    {
        BaseManager<TipsMgr>.GetInstance().TwoBtnSureCallBack();
    }
    void TwoBtnNotSure()
    {
        BaseManager<TipsMgr>.GetInstance().TwoBtnCancelCallBack();
    }
    void OneBtnSure()
    {
        BaseManager<TipsMgr>.GetInstance().OneBtnCallBack();
    }
    #endregion

    #region 视频相关 拉流逻辑
    //录制成功视频
    void VideoRecorderOver(string str)
    {
        GlobalUtil.Log("视频录制成功:"+str);//录制成功的返回字符串用_分割PLATFORM_ID,type,result
        // Expects at least three parts separated by underscores. Part 1 chooses the branch, and
        // parts 0 and 2 go to UserMgr. For example, x_T_y, where T is the AUDITING_VIDEO_RECORDER
        // value, passes x and y; any other type is ignored.
        string[] strArray = str.Split('_');
        int type = int.Parse(strArray[1]);
        switch (type)
        {
            case (int)E_CAMERA_TYPE.AUDITING_VIDEO_RECORDER:
                BaseManager<UserMgr>.GetInstance().VideoRecorderOver(strArray[0],strArray[2]);
                break;
        }

    }
    #endregion
    #region 加载图片相关回调
    void LoadPic(string str)
    {
        GlobalUtil.Log(str);
        // The picker panel closes before parsing, so it is hidden even if the string is malformed
        // and parsing throws.
        BaseManager<UIManager>.GetInstance().HidePanel("GetPicPanel");
        //str PLATFORM_ID,type,imagePath
        string[] strArray = str.Split('_');//平台ID,加载图片的类型,图片路径
        int type = int.Parse(strArray[1]);
        switch (type)
        {
            case (int)E_CAMERA_TYPE.AUDITING_HEAD://用户修改头像
                BaseManager<UserMgr>.GetInstance().ChangeUserHead(strArray[0]);
                break;
            case (int)E_CAMERA_TYPE.EDITOR_PIC://修改资料
            // Both editor types share one branch and pass type on so UserMgr can tell them apart;
            // the real-name pair does the same.
            case (int)E_CAMERA_TYPE.EDITOR_HEAD:
                BaseManager<UserMgr>.GetInstance().EditorSelOver(strArray[0], type);
                break;
            case (int)E_CAMERA_TYPE.REAL_NAME_FRONT://实名认证
            case (int)E_CAMERA_TYPE.RRAL_NAME_BACK:
                BaseManager<UserMgr>.GetInstance().RealNameSelOver(strArray[0], type);
                break;
            default:
                break;
        }
    }
    #endregion

	#region add friends
	void AddFriend()
	{
		BaseManager<VideoChatMgr>.GetInstance().AddFriend();
	}
	#endregion

	#region 举报
	void ReportUser()
	{
		BaseManager<TipsMgr>.GetInstance().ShowCenterTip("举报成功");
	}
	#endregion

	#region 分享返回提示
	void ShareSuccess()
	{
		BaseManager<TipsMgr>.GetInstance().ShowCenterTip("分享成功");
	}
	void ShareFail()
	{
		BaseManager<TipsMgr>.GetInstance().ShowCenterTip("分享失败");
	}
	#endregion

	#region 隐身button触发
	//点击隐身发送信消
	void ShowOrHideSelf(string isHide)
	{
		// Only the exact string Hide hides the user; any other value, including different casing,
		// sends false.
		BaseManager<VideoChatMgr>.GetInstance().SendCTL_HideVideoChat(isHide == "Hide");
	}
	#endregion

    #region 苹果充值
    void IOS_Recharge(string moneyStr)
    {
        // int.Parse throws on non-numeric text. The parsed amount goes to
        // SendCTL_ChangeUserInfoMsg with the other arguments fixed.
        int money=int.Parse(moneyStr);
        BaseManager<UserMgr>.GetInstance().SendCTL_ChangeUserInfoMsg(4, string.Empty, money,0);
    }
    #endregion
}
