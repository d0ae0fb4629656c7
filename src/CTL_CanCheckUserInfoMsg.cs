/*
 * Outgoing request message with no fields: writing and reading only defer to the base, and the
 * body size is zero.
 */
using UnityEngine;

public class CTL_CanCheckUserInfoMsg : Message
{
    public CTL_CanCheckUserInfoMsg()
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
        return 262;
    }
}
