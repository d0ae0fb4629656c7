/// <summary>
/// Hands the cast LTC_BankInfoMsg to BankMgr.RecLTC_BankInfoMsg.
/// </summary>
public class LTC_BankInfoHandler : Handler
{
    public override void action() {
        LTC_BankInfoMsg msg = message as LTC_BankInfoMsg;
        BaseManager<BankMgr>.GetInstance().RecLTC_BankInfoMsg(msg);
    }
}
