/// <summary>
/// On the main thread, forwards the login info reply message to LoginMgr.
/// </summary>
public class LTC_SetLoginInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_SetLoginInfoMsg;
        BaseManager<LoginMgr>.GetInstance().RecLTC_SetLoginInfoMsg(msg);
    }
}
