/*
 * Casts the received message to LTC_ShowTipsMsg and hands it to TipsMgr.
 */
using UnityEngine;

public class LTC_ShowTipsHandler : Handler
{
    public override void action()
    {
        LTC_ShowTipsMsg msg = message as LTC_ShowTipsMsg;
        BaseManager<TipsMgr>.GetInstance().RecLTC_ShowTipsMsg(msg);
    }
}
