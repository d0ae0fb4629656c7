/// <summary>
/// 礼物信息
/// </summary>
public class GiftInfo : Bean
{
    /// <summary>
    /// 礼物ID
    /// </summary>
    public int giftID;

    /// <summary>
    /// 礼物名字
    /// </summary>
    public string giftName = string.Empty;

    /// <summary>
    /// 礼物价格
    /// </summary>
    public int giftMoney;

    /// <summary>
    /// The field order here must match reading(): int ID, string name, int price.
    /// </summary>
    protected override int writing()
    {
        writeInt(giftID);
        writeString(giftName);
        writeInt(giftMoney);
        return base.writing();
    }

    protected override int reading()
    {
        giftID = readInt();
        giftName = readString();
        giftMoney = readInt();
        return base.reading();
    }

    /// <summary>
    /// The sum must equal what writing() emits, because MessageMgr.Pack sizes the packet from
    /// getBytesNum.
    /// </summary>
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(giftID);
        num += getNum(giftName);
        num += getNum(giftMoney);
        return num;
    }
}
