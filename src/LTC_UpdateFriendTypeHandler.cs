/// <summary>
/// Handler for the friend-type update message; its action casts the received message to
/// LTC_UpdateFriendTypeMsg.
/// </summary>
public class LTC_UpdateFriendTypeHandler : Handler
{
	public override void action()
	{
		LTC_UpdateFriendTypeMsg msg = message as LTC_UpdateFriendTypeMsg;
	}
}
