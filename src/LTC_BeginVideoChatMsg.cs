/*
 * Message holding a room ID and a pull URL, both strings, written and read in that order;
 * getBytesNum sums both, and getID returns NetProtocol.BeginVideoChat cast to int.
 */
using UnityEngine;

public class LTC_BeginVideoChatMsg : Message {
    public string roomID = string.Empty;
    public string pullUrl = string.Empty;
    protected override int writing()
    {
        writeString(roomID);
        writeString(pullUrl);
        return base.writing();
    }
    protected override int reading()
    {
        roomID = readString();
        pullUrl = readString();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(roomID);
        num += getNum(pullUrl);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.BeginVideoChat;
    }
}
