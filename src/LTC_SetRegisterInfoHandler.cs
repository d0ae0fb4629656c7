/// <summary>
/// On the main thread, notifies LoginMgr of the register reply without reading it.
/// </summary>
public class LTC_SetRegisterInfoHandler : Handler
{
    public override void action()
    {
        BaseManager<LoginMgr>.GetInstance().RecLTC_SetRegisterInfoMsg();
    }
}
