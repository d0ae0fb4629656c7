/// <summary>
/// Hands each online-status message to FriendMgr.RecLTC_FriendLoginMsg, which updates the flag on
/// the matching friend or blacklist entry.
/// </summary>
public class LTC_FriendLoginHandler : Handler
{
	public override void action()
	{
		LTC_FriendLoginMsg loginMsg = message as LTC_FriendLoginMsg;
		BaseManager<FriendMgr>.GetInstance().RecLTC_FriendLoginMsg(loginMsg);
	}
}
