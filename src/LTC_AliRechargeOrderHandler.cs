/// <summary>
/// Forwards the received LTC_AliRechargeOrderMsg to RechargeMgr's RecLTC_AliRechargeOrderMsg.
/// </summary>
public class LTC_AliRechargeOrderHandler : Handler
{
    public override void action(){
        LTC_AliRechargeOrderMsg msg = message as LTC_AliRechargeOrderMsg;
        BaseManager<RechargeMgr>.GetInstance().RecLTC_AliRechargeOrderMsg(msg);
    }
}
