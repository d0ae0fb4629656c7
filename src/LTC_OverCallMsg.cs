using UnityEngine;

/// <summary>
/// Message with a room ID string followed by overType and errorType bytes, the same layout as
/// CTL_OverCallMsg. writing, reading and getBytesNum handle the fields in that order, and getID
/// returns NetProtocol.OverCall as an int.
/// </summary>
public class LTC_OverCallMsg : Message {
    public string roomID = string.Empty;
    /// <summary>
    /// 0应该做的断开，1货币用完了啊结束
    /// </summary>
    public byte overType;
    public byte errorType;
    protected override int writing()
    {
        writeString(roomID);
        writeByte(overType);
        writeByte(errorType);
        return base.writing();
    }
    protected override int reading()
    {
        roomID = readString();
        overType = readByte();
        errorType = readByte();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(roomID);
        num += getNum(overType);
        num += getNum(errorType);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.OverCall;
    }
}
