/*
 * Message carrying a room ID string followed by an integer user ID, the same layout as
 * CTL_CanBeginMsg; the two differ only in the ID that getID returns.
 */
using UnityEngine;

public class CTL_PushSuccessMsg : Message {
    public string roomID = string.Empty;
    public int userID = 0;
    protected override int writing()
    {
        writeString(roomID);
        writeInt(userID);
        return base.writing();
    }
    protected override int reading()
    {
        roomID = readString();
        userID = readInt();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(roomID);
        num += getNum(userID);
        return num;
    }
    public override int getID()
    {
        return 228;
    }
}
