/*
 * Incoming message with no fields whose only content is its CheckIDCardInfo identifier, so
 * serialization defers to the base and the body size is zero.
 */
using UnityEngine;

public class LTC_CheckIDCardInfoMsg : Message
{
    public LTC_CheckIDCardInfoMsg()
    {
    }

    protected override int writing()
    {
        return base.writing();
    }

    protected override int reading()
    {
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.CheckIDCardInfo;
    }
}
