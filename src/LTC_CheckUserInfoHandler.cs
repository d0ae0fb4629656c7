/*
 * Casts the received message but takes no further action with it.
 */
using UnityEngine;

public class LTC_CheckUserInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_CheckUserInfoMsg;

    }
}
