/*
 * Passes each received heartbeat message to the MainMgr instance.
 */
using UnityEngine;

public class LTC_HeartBeatHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_HeartBeatMsg;

        BaseManager<MainMgr>.GetInstance().RecLTC_HeartBeatMsg(msg);
    }
}
