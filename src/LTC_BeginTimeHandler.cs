/*
 * Passes the message, cast with as to LTC_BeginTimeMsg, to VideoChatMgr's RecLTC_BeginTimeMsg;
 * another type arrives as null.
 */
using UnityEngine;

public class LTC_BeginTimeHandler : Handler {
    public override void action()
    {
        LTC_BeginTimeMsg message = this.message as LTC_BeginTimeMsg;
        BaseManager<VideoChatMgr>.GetInstance().RecLTC_BeginTimeMsg(message);
    }
}
