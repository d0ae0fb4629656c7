/*
 * Casts the received feedback result message and does nothing further with it.
 */
using UnityEngine;

public class LTC_FeedBackResultHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_FeedBackResultMsg;
    }
}
