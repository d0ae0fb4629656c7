using UnityEngine;

/// <summary>
/// Casts the message with as to LTC_GetVideoChatListNewMsg and passes it to BillMgr's
/// RecLTC_GetVideoChatListNewMsg.
/// </summary>
public class LTC_GetVideoChatListNewHandler : Handler {
    public override void action()
    {
        LTC_GetVideoChatListNewMsg message = this.message as LTC_GetVideoChatListNewMsg;
        BaseManager<BillMgr>.GetInstance().RecLTC_GetVideoChatListNewMsg(message);
    }
}
