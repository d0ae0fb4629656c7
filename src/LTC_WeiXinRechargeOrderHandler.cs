/// <summary>
/// Passes the cast LTC_WeiXinRechargeOrderMsg to RechargeMgr.RecLTC_WeiXinRechargeOrderMsg for
/// handling.
/// </summary>
public class LTC_WeiXinRechargeOrderHandler : Handler
{
    public override void action() {
        LTC_WeiXinRechargeOrderMsg msg = message as LTC_WeiXinRechargeOrderMsg;
        BaseManager<RechargeMgr>.GetInstance().RecLTC_WeiXinRechargeOrderMsg(msg);
    }
}
