/// <summary>
/// On receiving the empty result message, calls ShareMgr.RecLTC_GetShareMoney, which takes no
/// arguments.
/// </summary>
public class LTC_GetShareMoenyResultHandler : Handler
{
    public override void action(){
        LTC_GetShareMoenyResultMsg msg=message as LTC_GetShareMoenyResultMsg;
        BaseManager<ShareMgr>.GetInstance().RecLTC_GetShareMoney();
    }
}
