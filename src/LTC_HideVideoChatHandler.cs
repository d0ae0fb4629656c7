using UnityEngine;

/// <summary>
/// Casts the message with as to LTC_HideVideoChatMsg and passes it to VideoChatMgr's
/// RecLTC_HideVideoMsg.
/// </summary>
public class LTC_HideVideoChatHandler : Handler {
    public override void action()
    {
        LTC_HideVideoChatMsg message = this.message as LTC_HideVideoChatMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_HideVideoMsg(message);
    }
}
