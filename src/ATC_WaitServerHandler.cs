/// <summary>
/// Passes the queue notice, cast to ATC_WaitServerMsg, to ServerChoiceMgr.
/// </summary>
public class ATC_WaitServerHandler : Handler
{
    public override void action(){
        ATC_WaitServerMsg msg = message as ATC_WaitServerMsg;
        BaseManager<ServerChoiceMgr>.GetInstance().RecATC_WaitServerMsg(msg);
    }
}
