using UnityEngine;

/// <summary>
/// Message carrying only the isHide flag, unlike CTL_HideVideoChatMsg, which also sends a room ID
/// after it; getID returns NetProtocol.HideVideoChat.
/// </summary>
public class LTC_HideVideoChatMsg : Message {
    public bool isHide;
    protected override int writing()
    {
        writeBool(isHide);
        return base.writing();
    }
    protected override int reading()
    {
        isHide = readBool();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(isHide);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.HideVideoChat;
    }
}
