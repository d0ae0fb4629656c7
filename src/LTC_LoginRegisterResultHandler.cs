/// <summary>
/// On the main thread, forwards the login/register result message to LoginMgr.
/// </summary>
public class LTC_LoginRegisterResultHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_LoginRegisterResultMsg;
        BaseManager<LoginMgr>.GetInstance().RecLTC_LoginRegisterResultMsg(msg);
    }
}
