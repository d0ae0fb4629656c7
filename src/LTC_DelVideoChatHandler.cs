/*
 * Casts the message with as to LTC_DelVideoChatMsg and hands it to BillMgr's
 * RecLTC_DelVideoChatMsg.
 */
using UnityEngine;

public class LTC_DelVideoChatHandler : Handler {
    public override void action()
    {
        LTC_DelVideoChatMsg message = this.message as LTC_DelVideoChatMsg;
        BaseManager<BillMgr>.GetInstance().RecLTC_DelVideoChatMsg(message);
    }
}
