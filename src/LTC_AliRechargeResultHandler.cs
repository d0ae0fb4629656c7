/// <summary>
/// Passes the cast result message to RechargeMgr.RecLTC_RechargeResultMsg.
/// </summary>
public class LTC_AliRechargeResultHandler : Handler
{
    public override void action() {
        LTC_AliRechargeResultMsg msg = message as LTC_AliRechargeResultMsg;
        BaseManager<RechargeMgr>.GetInstance().RecLTC_RechargeResultMsg(msg);
    }
}
