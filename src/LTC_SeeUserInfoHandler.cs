/*
 * Forwards the received message, cast to LTC_SeeUserInfoMsg, to the UserMgr instance.
 */
using UnityEngine;

public class LTC_SeeUserInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_SeeUserInfoMsg;

        BaseManager<UserMgr>.GetInstance().RecLTC_SeeUserInfoMsg(msg);
    }
}
