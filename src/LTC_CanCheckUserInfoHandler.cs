/*
 * Casts the received message and hands it to the UserMgr instance.
 */
using UnityEngine;

public class LTC_CanCheckUserInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_CanCheckUserInfoMsg;

        BaseManager<UserMgr>.GetInstance().RecLTC_CanCheckUserInfoMsg(msg);
    }
}
