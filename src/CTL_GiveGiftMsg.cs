/*
 * Gift request message encoding a gift type byte followed by three ints: user ID, gift money and
 * gift ID. writing, reading and getBytesNum keep this exact order, so reordering one of them
 * without the others would shift every later field when read back.
 */
using UnityEngine;

/// <summary>
/// 赠送礼物请求
/// </summary>
public class CTL_GiveGiftMsg : Message {
    public byte giftType;
    public int userID = 0;
    public int giftMoney;
    public int giftID;
    protected override int writing()
    {
        writeByte(giftType);
        writeInt(userID);
        writeInt(giftMoney);
        writeInt(giftID);
        return base.writing();
    }
    protected override int reading()
    {
        giftType = readByte();
        userID = readInt();
        giftMoney = readInt();
        giftID = readInt();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(giftType);
        num += getNum(userID);
        num += getNum(giftMoney);
        num += getNum(giftID);
        return num;
    }
    public override int getID()
    {
        return 257;
    }
}
