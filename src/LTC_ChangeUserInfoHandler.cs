/*
 * Forwards the received message, cast to LTC_ChangeUserInfoMsg, to the UserMgr instance.
 */
using UnityEngine;

public class LTC_ChangeUserInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_ChangeUserInfoMsg;

        BaseManager<UserMgr>.GetInstance().RecLTC_ChangeUserInfoMsg(msg);
    }
}
