/// <summary>
/// Casts the received message to ATC_LogicServerInfoMsg and passes it, possibly null, to the
/// ServerChoiceMgr instance.
/// </summary>
public class ATC_LogicServerInfoHandler : Handler
{
    public override void action() {
        ATC_LogicServerInfoMsg msg = message as ATC_LogicServerInfoMsg;
        BaseManager<ServerChoiceMgr>.GetInstance().RecATC_LogicServerInfoMsg(msg);
    }
}
