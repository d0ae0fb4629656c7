/// <summary>
/// Forwards the cast LTC_IsIosPaymentMsg to RechargeMgr.RecLTC_IsIosPaymentMsg.
/// </summary>
public class LTC_IsIosPaymentHandler : Handler
{
    public override void action(){
        LTC_IsIosPaymentMsg msg = message as LTC_IsIosPaymentMsg;
        BaseManager<RechargeMgr>.GetInstance().RecLTC_IsIosPaymentMsg(msg);
    }
}
