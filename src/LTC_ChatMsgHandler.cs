/// <summary>
/// Handles an incoming chat-message packet by casting it to LTC_ChatMsgMsg and passing it to
/// ChatMgr.RecLTC_ChatMsg.
/// </summary>
public class LTC_ChatMsgHandler : Handler
{
    public LTC_ChatMsgHandler()
    { 
    }
	public override void action()
	{
        LTC_ChatMsgMsg msg = message as LTC_ChatMsgMsg;
        BaseManager<ChatMgr>.GetInstance().RecLTC_ChatMsg(msg);
	}
}
