/// <summary>
/// 统计人更多信息
/// 点击排行小人的详细情况
/// </summary>
public class UserSpecificInfo : Bean
{
    //VIP等级
    public int vipLev;
    //生日
    public string bornDate = string.Empty;
    //星座
    public string bornPos = string.Empty;
    //礼物
    public string giftInfo = string.Empty;
    //形象
    public string imgInfo = string.Empty;

    /// <summary>
    /// Writes bornDate and bornPos before vipLev, although vipLev is declared first. reading
    /// follows the same wire order and getBytesNum counts the same five fields, so moving one line
    /// means moving it in all three.
    /// </summary>
    protected override int writing()
    {
        writeString(bornDate);
        writeString(bornPos);
        writeInt(vipLev);
        writeString(giftInfo);
        writeString(imgInfo);
        return base.writing();
    }

    protected override int reading()
    {
        bornDate = readString();
        bornPos = readString();
        // vipLev is third on the wire, between the two date strings and giftInfo.
        vipLev = readInt();
        giftInfo = readString();
        imgInfo = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(bornDate);
        outNum += getNum(bornPos);
        outNum += getNum(vipLev);
        outNum += getNum(giftInfo);
        outNum += getNum(imgInfo);
        return outNum;
    }
}
