//请求好友列表回复
public class LTC_RequestFriendListHandler : Handler
{
	public override void action()
	{
		// FriendMgr rebuilds both the friend and black maps from this list and refreshes both
		// panels.
		LTC_RequestFriendListMsg msg = message as LTC_RequestFriendListMsg;
		BaseManager<FriendMgr>.GetInstance().RecLTC_RequestFriendListMsg(msg);
	}
}
