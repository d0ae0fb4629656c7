/*
 * Incoming heartbeat whose body is a 64-bit serverTime, written and read as Int64 so both
 * directions agree on its width.
 */
using UnityEngine;

public class LTC_HeartBeatMsg : Message
{
    public LTC_HeartBeatMsg()
    {
    }

    public long serverTime;

    protected override int writing()
    {
        writeInt64(serverTime);
        return base.writing();
    }

    protected override int reading()
    {
        serverTime = readInt64();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        // The size is taken from serverTime alone, since it is the only body field.
        num += getNum(serverTime);
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.HeartBeat;
    }
}
