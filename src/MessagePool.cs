/*
 * Maps network protocol ids to the names of a message class and a handler class, and builds
 * instances of them by name on demand. The constructor fills the id table once. getMessage and
 * getHandler then look up the id and create a new instance through reflection on the executing
 * assembly on each call, returning null for an unregistered id. Names are resolved only at that
 * point. So a name that matches no type, or a type that is not a Message or Handler, surfaces as
 * null there rather than when it is registered.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection; 

public class MessagePool
{
	private Dictionary<uint, string> _handlers = new Dictionary<uint, string> ();   // <消息id，对应的消息处理类名>
	private Dictionary<uint, string> _messages = new Dictionary<uint, string> ();   // <消息的id， 对应的消息类名>

	// 在构造函数里，注册所有的消息处理处理类
	public MessagePool () {
		// 注册
		register((uint)NetProtocol.LoginRegisterIP, "ATC_LogicServerInfoMsg", "ATC_LogicServerInfoHandler");
		// Each call casts the NetProtocol value to uint. Both names must be full type names,
		// including any namespace, because Assembly.CreateInstance matches them exactly and
		// case-sensitively.
		register((uint)NetProtocol.WaitServer, "ATC_WaitServerMsg", "ATC_WaitServerHandler");
		register((uint)NetProtocol.FtpInfo, "LTC_FtpInfoMsg", "LTC_FtpInfoHandler");
		
		//注册账号
		register((uint)NetProtocol.SetRegisterInfo, "LTC_SetRegisterInfoMsg", "LTC_SetRegisterInfoHandler");
		register((uint)NetProtocol.LoginRegisterResult, "LTC_LoginRegisterResultMsg", "LTC_LoginRegisterResultHandler");
		// 帐号登录
		register((uint)NetProtocol.GetLoginEmail, "LTC_SetLoginInfoMsg", "LTC_SetLoginInfoHandler");
		// 退出
		register((uint)NetProtocol.NextClientExit, "LTC_OtherClientLoginMsg", "LTC_OtherClientLoginHandler");
		//修改资料
		register((uint)NetProtocol.ChangeUserInfo, "LTC_ChangeUserInfoMsg", "LTC_ChangeUserInfoHandler");
		register((uint)NetProtocol.HeartBeat, "LTC_HeartBeatMsg", "LTC_HeartBeatHandler");
		register((uint)NetProtocol.FeedBackResult, "LTC_FeedBackResultMsg", "LTC_FeedBackResultHandler");
		// 实名制
		register((uint)NetProtocol.CanCheckUserInfo, "LTC_CanCheckUserInfoMsg", "LTC_CanCheckUserInfoHandler");
		register((uint)NetProtocol.CheckUserInfo, "LTC_CheckUserInfoMsg", "LTC_CheckUserInfoHandler");

		register((uint)NetProtocol.SeeUserInfo, "LTC_SeeUserInfoMsg", "LTC_SeeUserInfoHandler");
		register((uint)NetProtocol.CheckIDCardInfo, "LTC_CheckIDCardInfoMsg", "LTC_CheckIDCardInfoHandler");
		// 排行榜
		register((uint)NetProtocol.RankingInfo, "LTC_RankingInfoMsg", "LTC_RankingInfoHandler");
		register((uint)NetProtocol.RankingSubUserInfo, "LTC_RankingUserInfoMsg", "LTC_RankingUserInfoHandler");
		register((uint)NetProtocol.RankingTotalInfo, "LTC_RankingTotalInfoMsg", "LTC_RankingTotalInfoHandler");
		register((uint)NetProtocol.RankingTypeList, "LTC_RankingTypeListMsg", "LTC_RankingTypeListHandler");
		// 广告
		register((uint)NetProtocol.GetAdvertInfo, "LTC_GetAdvertInfoMsg", "LTC_GetAdvertInfoHandler");

		//视频聊天		
		register((uint)NetProtocol.BeginVideoChat, "LTC_BeginVideoChatMsg", "LTC_BeginVideoChatHandler");
		register((uint)NetProtocol.BeginTime, "LTC_BeginTimeMsg", "LTC_BeginTimeHandler");
		register((uint)NetProtocol.OverCall, "LTC_OverCallMsg", "LTC_OverCallHandler");
		register((uint)NetProtocol.CallUser, "LTC_CallUserMsg", "LTC_CallUserHandler");
		register((uint)NetProtocol.CallResult, "LTC_CallResultMsg", "LTC_CallResultHandler");
		register((uint)NetProtocol.DelVideoChat, "LTC_DelVideoChatMsg", "LTC_DelVideoChatHandler");
		register((uint)NetProtocol.GetVideoChatID, "LTC_GetVideoChatIDMsg", "LTC_GetVideoChatIDHandler");
		register((uint)NetProtocol.GetVideoChatList, "LTC_GetVideoChatListMsg", "LTC_GetVideoChatListHandler");
		register((uint)NetProtocol.GetVideoChatListNew, "LTC_GetVideoChatListNewMsg", "LTC_GetVideoChatListNewHandler");
		register((uint)NetProtocol.GiveGiftSuccess, "LTC_GiveGiftSuccessMsg", "LTC_GiveGiftSuccessHandler");
		register((uint)NetProtocol.HideVideoChat, "LTC_HideVideoChatMsg", "LTC_HideVideoChatHandler");

		//付款
		register((uint)NetProtocol.AliRechargeResult, "LTC_AliRechargeResultMsg", "LTC_AliRechargeResultHandler"); 
		register((uint)NetProtocol.AliRechargeOrder, "LTC_AliRechargeOrderMsg", "LTC_AliRechargeOrderHandler");	//支付宝支付
		register((uint)NetProtocol.BankInfo, "LTC_BankInfoMsg", "LTC_BankInfoHandler");							//银联
		register((uint)NetProtocol.WeiXinRechargeOrder, "LTC_WeiXinRechargeOrderMsg", "LTC_WeiXinRechargeOrderHandler");							//微信
		register((uint)NetProtocol.IsIosPayment, "LTC_IsIosPaymentMsg", "LTC_IsIosPaymentHandler");				// 是否屏蔽支付

		// tips
		register((uint)NetProtocol.ShowTips, "LTC_ShowTipsMsg", "LTC_ShowTipsHandler");
		
		// 聊天
		register((uint)NetProtocol.GetGiftInfo, "LTC_GetGiftInfoMsg", "LTC_GetGiftInfoHandler");
		register((uint)NetProtocol.ChatMsg, "LTC_ChatMsgMsg", "LTC_ChatMsgHandler");

		// 收藏列表
		register((uint)NetProtocol.RequestFriendList, "LTC_RequestFriendListMsg", "LTC_RequestFriendListHandler");
		register((uint)NetProtocol.RequestAddFriend, "LTC_RequestAddFriendMsg", "LTC_RequestAddFriendHandler");
		register((uint)NetProtocol.AddFriend, "LTC_AddFriendMsg", "LTC_AddFriendHandler");
		register((uint)NetProtocol.DelFriend, "LTC_DelFriendMsg", "LTC_DelFriendHandler");
		register((uint)NetProtocol.UpdateFriendType, "LTC_UpdateFriendTypeMsg", "LTC_UpdateFriendTypeHandler");
		register((uint)NetProtocol.FriendLogin, "LTC_FriendLoginMsg", "LTC_FriendLoginHandler");

		// 分享得钻石
		register((uint)NetProtocol.GetShareMoenyResult, "LTC_GetShareMoenyResultMsg", "LTC_GetShareMoenyResultHandler");
	}
	
	/// <summary>
	/// Indexer assignment, so registering an id twice replaces both names with the later pair
	/// instead of throwing.
	/// </summary>
	public void register (uint id, string msgClassName, string handlerClassName) {
		_messages[id] = msgClassName;
		_handlers[id] = handlerClassName;
	}
	
	public Message getMessage (uint id) {
		if (!_messages.ContainsKey (id)) {
			return null;
		}
		
		Assembly asm = Assembly.GetExecutingAssembly();
		// CreateInstance uses the public parameterless constructor and returns null when no type
		// has this name; the as cast then gives null for any type not derived from Message.
		return asm.CreateInstance(_messages[id]) as Message;
	}
	
	public Handler getHandler (uint id) {
		// Also returns null when a null handler name was registered, so an id can carry a message
		// class without a handler.
		if (!_handlers.ContainsKey (id) || _handlers [id] == null) {
			return null;
		}
		
		Assembly asm = Assembly.GetExecutingAssembly();
		// Each call builds a fresh handler object, so no state carries over between messages
		// through this pool.
		return asm.CreateInstance(_handlers[id]) as Handler;
	}
}
