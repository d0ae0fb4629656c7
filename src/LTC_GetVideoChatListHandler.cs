/*
 * Casts the message with as to LTC_GetVideoChatListMsg and passes it to BillMgr's
 * RecLTC_GetVideoChatListMsg.
 */
using UnityEngine;

public class LTC_GetVideoChatListHandler : Handler {
    public override void action()
    {
        LTC_GetVideoChatListMsg message = this.message as LTC_GetVideoChatListMsg;
        BaseManager<BillMgr>.GetInstance().RecLTC_GetVideoChatListMsg(message);
    }
}
