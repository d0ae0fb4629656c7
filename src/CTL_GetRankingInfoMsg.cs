/// <summary>
/// 请求具体排行信息
/// </summary>
public class CTL_GetRankingInfoMsg : Message
{
    //0为今日礼物，1为总收入，2为总消费，3为日消费，4为日收入,5为周收入，6为周消费，7月收入，8月消费
    public byte rankType;
    //查询指定ID详细排名100~999
    public byte rankID;

    /// <summary>
    /// Two single bytes, rankType and then rankID, read back in the same order.
    /// </summary>
    protected override int writing()
    {
        writeByte(rankType);
        writeByte(rankID);
        return base.writing();
    }

    protected override int reading()
    {
        rankType = readByte();
        rankID = readByte();
        return base.reading();
    }


    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(rankType);
        outNum += getNum(rankID);
        return outNum;
    }

    /// <summary>
    /// Fixed message number 253; each message class here returns its own distinct number.
    /// </summary>
    public override int getID()
    {
        return 253;
    }
}
