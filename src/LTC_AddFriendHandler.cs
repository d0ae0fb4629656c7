/*
 * Forwards each add-friend reply to FriendMgr.RecLTC_AddFriendMsg; the as cast yields null for a
 * message of another type.
 */
using UnityEngine;

//添加好友回复
public class LTC_AddFriendHandler : Handler
{
	public override void action()
	{
		LTC_AddFriendMsg msg = message as LTC_AddFriendMsg;
		BaseManager<FriendMgr>.GetInstance().RecLTC_AddFriendMsg(msg);
	}
}
