/*
 * Tells the BankMgr instance that this message arrived, passing it no message data.
 */
using UnityEngine;

public class LTC_CheckIDCardInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_CheckIDCardInfoMsg;

        BaseManager<BankMgr>.GetInstance().RecLTC_CheckIDCardInfoMsg();
    }
}
