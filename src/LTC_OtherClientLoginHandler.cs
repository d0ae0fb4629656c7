/// <summary>
/// On the main thread, tells LoginMgr another client logged in, without reading the message.
/// </summary>
public class LTC_OtherClientLoginHandler : Handler
{
    public override void action()
    {
        BaseManager<LoginMgr>.GetInstance().RecLTC_OtherClientLogin();
    }
}
