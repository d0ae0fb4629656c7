//请求添加好友  会给对方玩家推送消息
public class LTC_RequestAddFriendHandler : Handler
{
	public override void action()
	{
		// FriendMgr merges the list into waitCheckMap, then refreshes the request panel and the
		// new-friend tips.
		LTC_RequestAddFriendMsg msg = message as LTC_RequestAddFriendMsg;
		BaseManager<FriendMgr>.GetInstance().RecLTC_RequestAddFriendMsg(msg);
	}
}
