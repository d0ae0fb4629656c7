/*
 * Server reply holding every board of one type: the type byte, then a count and that many nested
 * RankingRuleInfo beans. reading builds a new list and restores each bean by name through
 * readBean. LTC_RankingTotalInfoHandler relays the message to RankingMgr, and
 * NewRanking.UpdateRankingInfo takes a list of RankingRuleInfo like this one to fill its scroll
 * view.
 */
using System.Collections.Generic;

/// <summary>
/// 排行信息
/// </summary>
public class LTC_RankingTotalInfoMsg : Message
{
    //0消费榜，1贡献榜
    public byte type;
    //统计信息
    public List<RankingRuleInfo> rankingInfos = new List<RankingRuleInfo>();

    protected override int writing()
    {
        writeByte(type);
        writeInt(rankingInfos.Count);
        for (int i = 0; i < rankingInfos.Count; i++)
        {
            writeBean(rankingInfos[i]);
        }
        return base.writing();
    }

    protected override int reading()
    {
        type = readByte();
        int rankingInfoscount = readInt();
        rankingInfos = new List<RankingRuleInfo>();
        for (int i = 0; i < rankingInfoscount; i++)
        {
            rankingInfos.Add(readBean("RankingRuleInfo") as RankingRuleInfo);
        }
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(type);
        int rankingInfosCount = rankingInfos.Count;
        outNum += getNum(rankingInfosCount);
        for (int i = 0; i < rankingInfosCount; i++)
        {
            outNum += getNum(rankingInfos[i]);
        }
        return outNum;
    }

    public override int getID()
    {
        return (int)NetProtocol.RankingTotalInfo;
    }
}
