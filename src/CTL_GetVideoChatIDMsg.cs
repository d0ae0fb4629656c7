/*
 * Message holding a single getType byte, written and read before the base class runs; getBytesNum
 * counts only that byte's getNum.
 */
using UnityEngine;

public class CTL_GetVideoChatIDMsg : Message {
    public byte getType;
    protected override int writing()
    {
        writeByte(getType);
        return base.writing();
    }
    protected override int reading()
    {
        getType = readByte();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(getType);
        return num;
    }
    public override int getID()
    {
        return 372;
    }
}
