/*
 * Casts the message with as to LTC_BeginVideoChatMsg and hands it to VideoChatMgr's
 * RecLTC_BeginVideoChatMsg.
 */
using UnityEngine;

public class LTC_BeginVideoChatHandler : Handler {
    public override void action()
    {
        LTC_BeginVideoChatMsg message = this.message as LTC_BeginVideoChatMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_BeginVideoChatMsg(message);
    }
}
