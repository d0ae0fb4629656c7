using UnityEngine;

/// <summary>
/// Casts the message with as to LTC_GetVideoChatIDMsg and passes it to BillMgr's
/// RecLTC_GetVideoChatIDMsg.
/// </summary>
public class LTC_GetVideoChatIDHandler : Handler {
    public override void action()
    {
        LTC_GetVideoChatIDMsg message = this.message as LTC_GetVideoChatIDMsg;
        BaseManager<BillMgr>.GetInstance().RecLTC_GetVideoChatIDMsg(message);
    }
}
