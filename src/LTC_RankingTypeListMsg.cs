/*
 * Server push listing the available ranking types, each a RankingTypeInfo holding an ID and a
 * name. The list travels as a count followed by nested beans, with no other fields. reading
 * replaces rankList with a new list each time, and LTC_RankingTypeListHandler passes the message
 * to RankingMgr.
 */
using System.Collections.Generic;

/// <summary>
/// 排行类型信息
/// </summary>
public class LTC_RankingTypeListMsg : Message
{
    //排行类型信息
    public List<RankingTypeInfo> rankList = new List<RankingTypeInfo>();

    protected override int writing()
    {
        writeInt(rankList.Count);
        for (int i = 0; i < rankList.Count; i++)
        {
            writeBean(rankList[i]);
        }
        return base.writing();
    }

    protected override int reading()
    {
        int rankListcount = readInt();
        rankList = new List<RankingTypeInfo>();
        for (int i = 0; i < rankListcount; i++)
        {
            rankList.Add(readBean("RankingTypeInfo") as RankingTypeInfo);
        }
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        int rankListCount = rankList.Count;
        outNum += getNum(rankListCount);
        for (int i = 0; i < rankListCount; i++)
        {
            outNum += getNum(rankList[i]);
        }
        return outNum;
    }

    public override int getID()
    {
        return (int)NetProtocol.RankingTypeList;
    }
}
