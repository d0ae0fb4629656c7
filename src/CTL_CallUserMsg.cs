/*
 * Message carrying one integer user ID: writing and reading move callUserID before calling the
 * base class, and getBytesNum totals getNum for that single field.
 */
using UnityEngine;

public class CTL_CallUserMsg : Message {
    public int callUserID;
    protected override int writing()
    {
        writeInt(callUserID);
        return base.writing();
    }
    protected override int reading()
    {
        callUserID = readInt();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(callUserID);
        return num;
    }
    public override int getID()
    {
        return 199;
    }
}
