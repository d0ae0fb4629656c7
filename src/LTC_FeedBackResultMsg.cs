/*
 * Incoming feedback reply whose whole body is the single result byte.
 */
using UnityEngine;

public class LTC_FeedBackResultMsg : Message
{
    public LTC_FeedBackResultMsg()
    {
    }

    public byte result;

    protected override int writing()
    {
        writeByte(result);
        return base.writing();
    }

    protected override int reading()
    {
        // Reading mirrors writing: result comes first and the base part follows, so the field
        // order must stay matched on both sides.
        result = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(result);
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.FeedBackResult;
    }
}
