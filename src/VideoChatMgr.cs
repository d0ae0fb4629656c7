/*
 * Runs one video call at a time, with _nowRoomID empty meaning no call. An outgoing call first
 * passes CheckCallRightful. The server's call message then reaches CallConnected, which starts
 * pushing, fetches the other user's head image and arms a 30-second timeout. Later server messages
 * start pulling the other video and, through RecLTC_BeginTimeMsg, start billing, which Update
 * recomputes every frame from server time. Every way of ending a call here only sends an over-call
 * request; local teardown happens in RecOverCall when the server's over-call message arrives.
 */
using System.Collections;
using UnityEngine;
public class VideoChatMgr : BaseManager<VideoChatMgr>
{
	/// <summary>
	/// Room of the current call; string.Empty means idle, and RecOverCall and InBackOverCall test
	/// for exactly that.
	/// </summary>
	private string _nowRoomID = string.Empty;
	/// <summary>
	/// Billing start from LTC_BeginTimeMsg, on the same scale as MainMgr serverTime; Update divides
	/// their difference by 1000 to get seconds.
	/// </summary>
	private long _beginTime;
	private bool _isUpdateTime;
	/// <summary>
	/// Per-minute price received when billing starts.
	/// </summary>
	private float _timeMoney;
	private int _nowConnectS;

	private int _otherID;
	/// <summary>
	/// True on an incoming call: CalculationMoney then skips the local balance, and TIP_NO_MONEY
	/// blames the other side.
	/// </summary>
	private bool _isIncom;

	private Coroutine _timeOutCoroutine;

	private float _money;
	private int _minutes;
	private int _seconds;

	/// <summary>
	/// Local balance left after the running charge, clamped at 0; -1 means not yet computed for
	/// this call and is restored by RecOverCall.
	/// </summary>
	private int _frontMoney = -1;

	/// <summary>
	/// Lets the low-balance tip show once per call: set when billing starts, cleared after the tip
	/// and on teardown.
	/// </summary>
	private bool _isTipsNoMoney = false;

	private AudioSource _callSound;

	public VideoChatMgr()
	{
		// Update runs whenever GlobalMonoMgr drives its update listeners, since this class is not
		// a MonoBehaviour itself.
		GlobalMonoMgr.GetInstance().AddUpdateListener(Update);
	}

	/// <summary>
	/// Ends a call that is open but not yet billed, reporting PULL_NO_START; a call already being
	/// timed is left running.
	/// </summary>
	public void InBackOverCall()
	{
		if (_nowRoomID != string.Empty)
		{
			if(!_isUpdateTime)
			OverCall((byte)E_OVER_CALL_TYPE.PULL_NO_START);
		}
	}

	private void Update()
	{
		if (_isUpdateTime)
		{
			// Elapsed seconds minus one, clamped at 0: with beginTime 100000 and serverTime
			// 103500, the long division gives 3, minus 1 is 2.
			_nowConnectS = (int)((MainMgr.GetInstance().serverTime - _beginTime) / 1000) - 1;
			if (_nowConnectS < 0)
			{
                _nowConnectS = 0;
            }
			SDKManager.GetInstance().SetTimeAndMoney(TextUtil.secondToHMS3(_nowConnectS), CalculationMoney(_nowConnectS));
		}
	}

	/// <summary>
	/// Charges the first minute at once, then each further whole minute, then the remainder as half
	/// a minute under 30 s or a full minute from 30 s. With _timeMoney 10: 30 s costs 10, 65 s
	/// costs 10+0+5=15, 95 s costs 10+0+10=20, 140 s costs 10+10+5=25.
	/// </summary>
	string CalculationMoney(int second)
	{
		_money = 0;
		_minutes = second / 60;
		_seconds = second % 60;

		_money += _timeMoney;
		if (_minutes >= 1)
		{
			_money += ((_minutes - 1) * _timeMoney);
			//收费规则有30s 先平摊 1分钟以后收费以30s 为基准
			if (_seconds >= 30)
			{
				_money += _timeMoney;
			}
			else
			{
				_money += (_timeMoney / 2);
			}
		}

		// Only the caller's balance is tracked; _frontMoney is recomputed when userMoney minus the
		// charge differs from the stored value.
		if (false == _isIncom)
		{
			if (_frontMoney != UserMgr.GetInstance().mainUserInfo.userMoney - (int)_money)
			{
				_frontMoney = UserMgr.GetInstance().mainUserInfo.userMoney - (int)_money;
				if(_frontMoney < 0)
				{
					_frontMoney = 0;
				}
				// The recharge prompt shows at most once per call, the first time the remainder is
				// 500 or less after billing starts.
				if (_isTipsNoMoney && _frontMoney <= 500)
				{
					TipsMgr.GetInstance().ShowTwoBtnTip("余额小于500虾币,是否充值?", E_TIP_TITLE.RECHARGE, RechargeMgr.GetInstance().ShowRechargePanel,null,"充值");
					_isTipsNoMoney = false;
				}
			}
		}

		// Sent on incoming calls too, where _frontMoney is not updated here and keeps its last
		// value, -1 after a reset.
		SDKManager.GetInstance().SetGiftMyMoney(_frontMoney);
        return _money + "虾米";
	}

	//拉流相关
	public void PullPushOver()
	{
		GlobalUtil.Log("首帧播放成功");

		// Reports first-frame playback for this room; skipped when no user is logged in, since the
		// user ID comes from mainUserInfo.
		if (UserMgr.GetInstance().mainUserInfo != null)
		{
			SendCTL_CanBeginMsg(_nowRoomID, UserMgr.GetInstance().mainUserInfo.userID);
		}

	}

	public void PullNetError()
	{
		GlobalUtil.Log("网络错误");
		OverCall((byte)E_OVER_CALL_TYPE.NET_ERROR);
	}

	public void PullError(string errorInfo)
	{
		GlobalUtil.Log("播放错误通知:" + errorInfo);
		// Needs at least two parts from splitStr with a number second; the number is cast to byte,
		// so values above 255 wrap, and a missing or non-numeric part throws before any over-call
		// is sent.
		string[] infoStr = TextUtil.splitStr(errorInfo, 6);
		OverCall((byte)E_OVER_CALL_TYPE.PULL_ERROR, (byte)int.Parse(infoStr[1]));
	}

	public void PullVideoOtherInfo(string str)
	{
		GlobalUtil.Log(str);
	}

	//推流相关
	public void PushSuccess()
	{
		SendCTL_PushSuccess(_nowRoomID);
	}
	public void PushCameraFail()
	{
		GlobalUtil.Log("摄像头打开失败");
		OverCall((byte)E_OVER_CALL_TYPE.NO_CAMERA);
		// OverCall only sends the request, so this tip shows while the call stays open until the
		// server's over-call message arrives.
		TipsMgr.GetInstance().ShowTwoBtnTip("摄像头权限未打开,为了正常通讯请务必开启权限! ", E_TIP_TITLE.ERROR, SDKManager.GetInstance().GoToSystemSettingPanel, null,"前往设置");
	}
	public void PushMicFail()
	{
		GlobalUtil.Log("麦克风打开失败");
		OverCall((byte)E_OVER_CALL_TYPE.NO_VOICE);
		TipsMgr.GetInstance().ShowTwoBtnTip("麦克风权限未打开,为了正常通讯请务必开启权限!", E_TIP_TITLE.ERROR, SDKManager.GetInstance().GoToSystemSettingPanel, null, "前往设置");
	}
	public void PushNetBusy()
	{
		GlobalUtil.Log("当前网络状态极差，已无法正常流畅直播，确认要继续直播吗？");
		// PushNetBusyQuit goes in the second callback slot with the first left null, the reverse
		// of the recharge tips.
		TipsMgr.GetInstance().ShowTwoBtnTip("当前网络状态极差，已无法正常流畅通讯，确认要继续吗？", E_TIP_TITLE.WARNING, null, PushNetBusyQuit, "确定");
	}

	private void PushNetBusyQuit()
    {
		OverCall((byte)E_OVER_CALL_TYPE.PUSH_BUSY);
	}

	public void PushConnectFailed()
	{
		// The call ends as OLD_WIFI only when the one-button tip runs its callback.
		TipsMgr.GetInstance().ShowOneBtnTip("多次重连失败,已不适合连线,请退出！", E_TIP_TITLE.WARNING, PushConnectFailedCallBack, "确定");
	}
	private void PushConnectFailedCallBack()
	{
		OverCall((byte)E_OVER_CALL_TYPE.OLD_WIFI);
	}

	public void PushError(string errorInfo)
	{
		GlobalUtil.Log("推流发生错误：" + errorInfo);
		// Same parsing as PullError, reported as PUSH_ERROR.
		string[] infoStr = TextUtil.splitStr(errorInfo, 6);
		OverCall((byte)E_OVER_CALL_TYPE.PUSH_ERROR, (byte)int.Parse(infoStr[1]));
	}

	public void GiveGift(string info)
    {
		// Part 0 is the gift ID and part 2 its price; part 1 is not read.
		string[] str = TextUtil.splitStr(info, 1);
		int gitfMoney = int.Parse(str[2]);
		// While _frontMoney is -1 (incoming call or before billing), any price of 0 or more fails
		// this check and shows the recharge tip.
		if(gitfMoney > _frontMoney)
        {
			TipsMgr.GetInstance().ShowTwoBtnTip("余额不足,前往充值", E_TIP_TITLE.RECHARGE, RechargeMgr.GetInstance().ShowRechargePanel, null, "充值");
			return;
        }
		// _otherID 0 means no other party; it is set in CallConnected and not cleared on teardown.
		if (_otherID != 0)
        {
			SendCTL_GiveGiftMsg(int.Parse(str[0]), gitfMoney, _otherID);
        }
    }

	//呼叫检测
	bool CheckCallRightful(UserItemInfo info)
    {
		// Rules in order, each with its own tip: logged in, not calling yourself, exactly one side
		// an anchor (caller userState against callee userType), and a non-anchor caller holding at
		// least the callee's money.
		if(!UserMgr.GetInstance().CheckLogined())
        {
			return false;
        }

		if(UserMgr.GetInstance().mainUserInfo.userID == info.userID)
        {
			TipsMgr.GetInstance().ShowCenterTip("不能呼叫自己");
			return false;
        }

		if (UserMgr.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.ANCHOR &&
			info.userType == (byte)E_USER_STATE.ANCHOR)
        {
			TipsMgr.GetInstance().ShowCenterTip("主播间不能通讯");
			return false;
		}

		if (UserMgr.GetInstance().mainUserInfo.userState != (byte)E_USER_STATE.ANCHOR &&
			info.userType != (byte)E_USER_STATE.ANCHOR)
		{
			TipsMgr.GetInstance().ShowCenterTip("不能和非主播通讯");
			return false;
		}

		if (UserMgr.GetInstance().mainUserInfo.userState != (byte)E_USER_STATE.ANCHOR &&
			UserMgr.GetInstance().mainUserInfo.userMoney < info.money)
		{
			TipsMgr.GetInstance().ShowTwoBtnTip("余额不足,前往充值", E_TIP_TITLE.RECHARGE,ShowRechargePanle, null, "充值");
			return false;
		}

		return true;
	}

	private void ShowRechargePanle()
    {
		UIManager.GetInstance().ShowPanel("RechargePanel");
	}

	public void CallUser(UserItemInfo info)
    {
		if(!CheckCallRightful(info))
        {
			return;
        }

		// Gift info is requested alongside the call request; no room is stored here, that waits
		// for RecLTC_CallUserMsg.
		GiftMgr.GetInstance().SendCTL_GetGiftInfoMsg();
		SendCTL_CallUserMsg(info.userID);
	}

	void StopSound()
    {
		if(_callSound!=null)
        {
			MusicMgr.GetInstance().StopSound(_callSound);
			_callSound = null;
        }
    }

	public void CallConnected(string roomID,string pushUrl,int otherID,string otherHead,string otherName,bool isCall,bool isIncome)
	{
    
        UIManager.GetInstance().ShowPanel("VideoChatPanel");
        _nowRoomID = roomID;
		_otherID = otherID;
		_isIncom = isIncome;
        SDKManager.GetInstance().BeginPush(pushUrl, roomID, otherName, isCall, isIncome);
		//加载头像
		GlobalMonoMgr.GetInstance().StartCoroutine(DelayDownLoadTas(otherID,otherHead, SetHeadImge));

		// isCall false marks the called side, which rings with a looping sound unless the
		// video-call mark is already set.
		if (false == isCall)
		{
			if (false == MarkMgr.GetInstance().CheckMark((int)E_MARK.FUNCTION_VIDEO_CALL))
			{
				_callSound = MusicMgr.GetInstance().PlaySound("call", true);
			}
		}

		// Only RecLTC_BeginTimeMsg and RecOverCall stop this; otherwise after 30 s OverCall is
		// sent with TIME_OUT.
		_timeOutCoroutine = GlobalMonoMgr.GetInstance().StartCoroutine(ConnectTimeOut());
	}

	IEnumerator ConnectTimeOut()
    {
		yield return new WaitForSeconds(30);
		OverCall((byte)E_OVER_CALL_TYPE.TIME_OUT);
		_timeOutCoroutine = null;
    }

	IEnumerator DelayDownLoadTas(int id , string path,CallBackFtpTask callBack)
    {
		// Yielding a plain value makes Unity resume on the next frame, so the download is queued
		// one frame after the panel opens.
		yield return 1;
		FtpMgr.GetInstance().AddDownloadTask(id, path, callBack, true);      
	}

	private void SetHeadImge(FtpTaskInfo info)
    {
		if(info.isSuccess)
        {
			SDKManager.GetInstance().SetHeadImg(info.savePath);
		}
    }

	public void AnswerAnyBodyCall()
	{
		GlobalUtil.Log("接听对方呼叫");

		SendCTL_AnswerCallMsg(_nowRoomID);
	}

	/// <summary>
	/// Sends with the current room; errorType carries the parsed code from PullError and PushError
	/// and is 0 otherwise.
	/// </summary>
	public void OverCall(byte overType,byte errorType = 0)
	{
		SendCTL_OverCallMsg(_nowRoomID, overType,errorType);
	}
	public void BeginPull(string roomID,string pullUrl)
    {
		//开始播放对方视频
		SDKManager.GetInstance().BeginPull(pullUrl);
	}

	public void RecOverCall(byte overType)
    {
		// No open call means nothing to tear down, so a repeated over-call message does nothing.
		if (_nowRoomID == string.Empty)
        {
			return;
        }
		
		if (_timeOutCoroutine != null)
        {
			GlobalMonoMgr.GetInstance().StopCoroutine(_timeOutCoroutine);
			_timeOutCoroutine = null;
		}

		_isTipsNoMoney = false;
		_isUpdateTime = false;
		_nowRoomID = string.Empty;

		// OTHER_DOWN and THIS_DOWN end silently; each other listed type shows a tip, and an
		// unlisted type shows none.
		switch (overType)
        {
			//对方自己挂断
			case (byte)E_OVER_CALL_TYPE.OTHER_DOWN:
				break;
			//自己挂断
			case (byte)E_OVER_CALL_TYPE.THIS_DOWN:
				break;
			//推流网络错误 我方断网
			case (byte)E_OVER_CALL_TYPE.OLD_WIFI:
				TipsMgr.GetInstance().ShowCenterTip("网络连接失败,通话结束");
				break;
			case (byte)E_OVER_CALL_TYPE.PUSH_BUSY:
				TipsMgr.GetInstance().ShowCenterTip("网络连接失败,通话结束");
				break;
			case (byte)E_OVER_CALL_TYPE.NET_ERROR:
				TipsMgr.GetInstance().ShowCenterTip("网络连接失败,通话结束");
				break;
			//推流失败
			case (byte)E_OVER_CALL_TYPE.PUSH_ERROR:
				TipsMgr.GetInstance().ShowCenterTip("视频通讯上传失败,通话结束");
				break;
			//摄像头失败
			case (byte)E_OVER_CALL_TYPE.NO_CAMERA:
				TipsMgr.GetInstance().ShowCenterTip("对方或自己没有开启摄像头权限");
				break;
			//麦克风失败
			case (byte)E_OVER_CALL_TYPE.NO_VOICE:
				TipsMgr.GetInstance().ShowCenterTip("对方或自己没有开启麦克风权限");
				break;
			//拉流失败
			case (byte)E_OVER_CALL_TYPE.PULL_ERROR:
				TipsMgr.GetInstance().ShowCenterTip("请求对象视频失败,通话结束");
				break;
			case (byte)E_OVER_CALL_TYPE.TIP_NO_MONEY:
				if (_isIncom)
				{
					TipsMgr.GetInstance().ShowCenterTip("对方余额不足,通话结束");
				}
				else
				{
					TipsMgr.GetInstance().ShowCenterTip("您的余额不足,通话结束");
				}
				break;
			case (byte)E_OVER_CALL_TYPE.PULL_NO_START:
				TipsMgr.GetInstance().ShowCenterTip("通讯失败");
				break;
			case (byte)E_OVER_CALL_TYPE.TIME_OUT:
				TipsMgr.GetInstance().ShowCenterTip("连接超时,请重新建立连接");
				break;

		}

		// Reset so the next call's CalculationMoney recomputes the balance, and GiveGift sees -1
		// until then.
		_frontMoney = -1;

		GlobalUtil.Log("收到挂断信息 关闭面板" + overType);
		SDKManager.GetInstance().Dispose();
		SDKManager.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
		UIManager.GetInstance().HidePanel("VideoChatPanel");
		StopSound();
	}


	public void AddFriend()
    {
		// The blacklist is checked before the friend map, so a blocked user gets the blacklist tip
		// even if also a friend.
		if (FriendMgr.GetInstance().blackMap.ContainsKey(_otherID))
		{
			TipsMgr.GetInstance().ShowCenterTip("对方在你的黑名单中,请先从黑名单中将其移除");
			return;
		}
		if (FriendMgr.GetInstance().myFriendMap.ContainsKey(_otherID))
		{
			TipsMgr.GetInstance().ShowCenterTip("对方已是好友");
			return;
		}
		FriendMgr.GetInstance().SendCTL_RequestAddFriendMsg(_otherID);
		TipsMgr.GetInstance().ShowCenterTip("好友请求已发送");
	}

	public void RecLTC_GiveGiftSuccess(LTC_GiveGiftSuccessMsg msg)
	{
		SDKManager.GetInstance().SetGiftMoney(msg.giftID, msg.giftMoney);
	}

	public void RecLTC_BeginTimeMsg(LTC_BeginTimeMsg msg)
	{
		// Billing start cancels the 30 s timeout, so a call that reaches this point is not ended
		// by TIME_OUT.
		if (_timeOutCoroutine != null)
		{
			GlobalMonoMgr.GetInstance().StopCoroutine(_timeOutCoroutine);
			_timeOutCoroutine = null;
		}
		//通话开始计时
		_beginTime = msg.beginTime;
		_timeMoney = msg.timeMoney;
		GlobalUtil.Log("每分钟价格" + _timeMoney);
		StopSound();

		SDKManager.GetInstance().ConnectUpdateUI();
		_isTipsNoMoney = true;

		// -1 until Update computes the first elapsed second on its next run.
		_nowConnectS = -1;
		_isUpdateTime = true;
	}

	public void RecLTC_BeginVideoChatMsg(LTC_BeginVideoChatMsg msg)
	{
		BeginPull(msg.roomID, msg.pullUrl);
	}

	public void RecLTC_CallResultMsg(LTC_CallResultMsg msg)
    {
		// SUCCESS shows nothing; BUSY and every other non-success result each get a tip.
		if(msg.result == (byte)E_CALL_RESULT.BUSY)
        {
			TipsMgr.GetInstance().ShowCenterTip("对方在通话中");
		}
		else if(msg.result != (byte)E_CALL_RESULT.SUCCESS)
        {
			TipsMgr.GetInstance().ShowCenterTip("对方勿扰中");
		}
    }

	public void RecLTC_CallUserMsg(LTC_CallUserMsg msg)
    {
		// The room is stored here and again inside CallConnected.
		_nowRoomID = msg.roomID;
		CallConnected(msg.roomID, msg.pushUrl, msg.userID, msg.userHead, msg.userName, msg.isCall, msg.isIncome);
    }


	public void RecLTC_OverCallMsg(LTC_OverCallMsg msg)
	{
		RecOverCall(msg.overType);
	}

	public void RecLTC_HideVideoMsg(LTC_HideVideoChatMsg msg)
    {
		SDKManager.GetInstance().ShowOrHideVideo(msg.isHide);
    }

	public void SendCTL_HideVideoChat(bool isHide)
    {
		CTL_HideVideoChatMsg msg = new CTL_HideVideoChatMsg();
		msg.isHide = isHide;
		// Uses the current room, so outside a call the message carries an empty room ID.
		msg.roomID = _nowRoomID;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_PushSuccess(string roomID)
    {
		CTL_PushSuccessMsg msg = new CTL_PushSuccessMsg();
		msg.roomID = roomID;
		msg.userID = UserMgr.GetInstance().mainUserInfo.userID;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_AnswerCallMsg(string roomID)
	{
		CTL_AnswerCallMsg msg = new CTL_AnswerCallMsg();
		msg.roomID = roomID;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_CallUserMsg(int userID)
	{
		CTL_CallUserMsg msg = new CTL_CallUserMsg();
		msg.callUserID = userID;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_CanBeginMsg(string roomID,int userID)
	{
		CTL_CanBeginMsg msg = new CTL_CanBeginMsg();
		msg.roomID = roomID;
		msg.userID = userID;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_OverCallMsg(string roomID, byte overType,byte errorType)
	{
		CTL_OverCallMsg msg = new CTL_OverCallMsg();
		msg.roomID = roomID;
		msg.overType = overType;
		msg.errorType = errorType;
		MessageMgr.GetInstance().Send(msg);
	}

	public void SendCTL_GiveGiftMsg(int id,int money,int userID)
    {
		CTL_GiveGiftMsg msg = new CTL_GiveGiftMsg();
		msg.giftID = id;
		msg.giftMoney = money;
		msg.userID = userID;
		MessageMgr.GetInstance().Send(msg);
	}
}
