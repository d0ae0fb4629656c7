using UnityEngine;

/// <summary>
/// Message carrying two ints, gift ID then gift money: writing and reading keep that order before
/// calling the base class, getBytesNum sums both, and the ID comes from
/// NetProtocol.GiveGiftSuccess.
/// </summary>
public class LTC_GiveGiftSuccessMsg : Message {
    /// <summary>
    /// 赠送成功的回调
    /// </summary>
    public int giftID;
    public int giftMoney;
    protected override int writing()
    {
        writeInt(giftID);
        writeInt(giftMoney);
        return base.writing();
    }
    protected override int reading()
    {
        giftID = readInt();
        giftMoney = readInt();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(giftID);
        num += getNum(giftMoney);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.GiveGiftSuccess;
    }
}
