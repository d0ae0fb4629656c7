/*
 * Incoming reply carrying a single result byte, which is written and read at the same position so
 * both directions stay in step.
 */
using UnityEngine;

public class LTC_CanCheckUserInfoMsg : Message
{
    public LTC_CanCheckUserInfoMsg()
    {
    }

    public byte res;

    protected override int writing()
    {
        writeByte(res);
        return base.writing();
    }

    protected override int reading()
    {
        res = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        // The body size comes from res alone.
        num += getNum(res);
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.CanCheckUserInfo;
    }
}
