/*
 * Message carrying one order ID string, the same layout as CTL_DelVideoChatMsg; its ID comes from
 * NetProtocol.DelVideoChat, and getBytesNum counts only that string.
 */
using UnityEngine;

public class LTC_DelVideoChatMsg : Message {
    public string orderID = string.Empty;
    protected override int writing()
    {
        writeString(orderID);
        return base.writing();
    }
    protected override int reading()
    {
        orderID = readString();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(orderID);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.DelVideoChat;
    }
}
