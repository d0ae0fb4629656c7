/*
 * Outgoing heartbeat message that carries no fields, so reading and writing pass straight to the
 * base and the reported body size is zero.
 */
using UnityEngine;

public class CTL_HeartBeatMsg : Message
{
    public CTL_HeartBeatMsg()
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
        return 225;
    }
}
