/// <summary>
/// 排行榜的种类信息
/// </summary>
public class RankingTypeInfo : Bean
{
    //id，前台更新时对应使用
    public int rankTypeID;
    //名，最多8个中/英文
    public string rankName = string.Empty;

    /// <summary>
    /// Writes rankTypeID and then rankName; reading takes them back in the same order and
    /// getBytesNum counts the same two fields, so all three must change together.
    /// </summary>
    protected override int writing()
    {
        writeInt(rankTypeID);
        writeString(rankName);
        return base.writing();
    }

    protected override int reading()
    {
        rankTypeID = readInt();
        rankName = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(rankTypeID);
        outNum += getNum(rankName);
        return outNum;
    }
}
