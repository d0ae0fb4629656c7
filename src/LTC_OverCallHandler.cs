using UnityEngine;

/// <summary>
/// Casts the message with as to LTC_OverCallMsg and passes it to VideoChatMgr's RecLTC_OverCallMsg.
/// </summary>
public class LTC_OverCallHandler : Handler {
    public override void action()
    {
        LTC_OverCallMsg message = this.message as LTC_OverCallMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_OverCallMsg(message);
    }
}
