/*
 * Casts the message with as to LTC_CallUserMsg and passes it to VideoChatMgr's RecLTC_CallUserMsg.
 */
using UnityEngine;

public class LTC_CallUserHandler : Handler {
    public override void action()
    {
        LTC_CallUserMsg message = this.message as LTC_CallUserMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_CallUserMsg(message);
    }
}
