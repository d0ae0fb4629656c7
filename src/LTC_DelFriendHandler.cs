//删除朋友回复
public class LTC_DelFriendHandler : Handler
{
	public override void action()
	{
		// FriendMgr drops the id from whichever map holds it and rebuilds that panel.
		LTC_DelFriendMsg msg = message as LTC_DelFriendMsg;
		BaseManager<FriendMgr>.GetInstance().RecLTC_DelFriendMsg(msg);
	}
}
