/*
 * Message carrying a single room ID string: writing and reading handle that one field before
 * calling the base class, and getBytesNum counts only it.
 */
using UnityEngine;

public class CTL_AnswerCallMsg : Message {
    public string roomID = string.Empty;
    protected override int writing()
    {
        writeString(roomID);
        return base.writing();
    }
    protected override int reading()
    {
        roomID = readString();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(roomID);
        return num;
    }
    public override int getID()
    {
        return 201;
    }
}
