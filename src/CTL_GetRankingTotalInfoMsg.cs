/// <summary>
/// 请求排行信息
/// </summary>
public class CTL_GetRankingTotalInfoMsg : Message
{
    //0为消费榜，1为贡献榜，不填默认消费榜
    public byte type;

    /// <summary>
    /// The single board-selector byte is the whole payload, and reading and getBytesNum cover just
    /// that byte.
    /// </summary>
    protected override int writing()
    {
        writeByte(type);
        return base.writing();
    }

    protected override int reading()
    {
        type = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(type);
        return outNum;
    }

    /// <summary>
    /// Fixed message number 251.
    /// </summary>
    public override int getID()
    {
        return 251;
    }
}
