/*
 * Casts the message with as to LTC_CallResultMsg and passes it to VideoChatMgr's
 * RecLTC_CallResultMsg.
 */
using UnityEngine;

public class LTC_CallResultHandler : Handler {
    public override void action()
    {
        LTC_CallResultMsg message = this.message as LTC_CallResultMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_CallResultMsg(message);
    }
}
