/*
 * Carries one leaderboard's settings and its ranked users between client and server. writing emits
 * the fields in a fixed order, with each list preceded by its element count. reading consumes the
 * same sequence into new lists, and getBytesNum sums the size of the same fields. The three
 * methods must stay in lockstep: adding, removing or reordering a field in one without the others
 * shifts every later value. Each UserItemInfo is nested with writeBean and rebuilt by readBean
 * under the name "UserItemInfo".
 */
using System.Collections.Generic;

/// <summary>
/// 统计信息
/// </summary>
public class RankingRuleInfo : Bean
{
    //统计ID，前台更新时对应使用
    public int rankID;
    //统计名，最多8个中/英文
    public string rankName = string.Empty;
    //统计规则
    public byte rankRule;
    //统计排序方式
    public byte rankOrder;
    //最大统计人数
    public int rankMaxNum;
    //统计人ID列表，最大显示10个用户时，为10个，否则为用户实际设置数量
    public List<int> rankUserList = new List<int>();
    //统计人信息
    public List<UserItemInfo> rankUserInfoList = new List<UserItemInfo>();
    //消费or奖励排行榜
    public byte type;
    //根据排行信息的种类推送id
    public int rankTypeID;

    protected override int writing()
    {
        writeInt(rankID);
        writeString(rankName);
        writeByte(rankRule);
        writeByte(rankOrder);
        writeInt(rankMaxNum);
        // The count goes first so reading knows how many ints follow; an empty list writes only a
        // zero count.
        writeInt(rankUserList.Count);
        for (int i = 0; i < rankUserList.Count; i++)
        {
            writeInt(rankUserList[i]);
        }
        writeInt(rankUserInfoList.Count);
        for (int i = 0; i < rankUserInfoList.Count; i++)
        {
            writeBean(rankUserInfoList[i]);
        }
        writeByte(type);
        writeInt(rankTypeID);
        return base.writing();
    }

    protected override int reading()
    {
        rankID = readInt();
        rankName = readString();
        rankRule = readByte();
        rankOrder = readByte();
        rankMaxNum = readInt();
        int rankUserListcount = readInt();
        // A new list is built instead of appending, so reading into a reused object never keeps
        // users from an earlier message.
        rankUserList = new List<int>();
        for (int i = 0; i < rankUserListcount; i++)
        {
            rankUserList.Add(readInt());
        }
        int rankUserInfoListcount = readInt();
        rankUserInfoList = new List<UserItemInfo>();
        for (int i = 0; i < rankUserInfoListcount; i++)
        {
            rankUserInfoList.Add(readBean("UserItemInfo") as UserItemInfo);
        }
        // type comes after both lists on the wire; NewRankItem treats type 1 as the get board and
        // any other value as the use board.
        type = readByte();
        rankTypeID = readInt();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(rankID);
        outNum += getNum(rankName);
        outNum += getNum(rankRule);
        outNum += getNum(rankOrder);
        outNum += getNum(rankMaxNum);
        int rankUserListCount = rankUserList.Count;
        outNum += getNum(rankUserListCount);
        for (int i = 0; i < rankUserListCount; i++)
        {
            outNum += getNum(rankUserList[i]);
        }
        int rankUserInfoListCount = rankUserInfoList.Count;
        outNum += getNum(rankUserInfoListCount);
        for (int i = 0; i < rankUserInfoListCount; i++)
        {
            outNum += getNum(rankUserInfoList[i]);
        }
        outNum += getNum(type);
        outNum += getNum(rankTypeID);
        return outNum;
    }
}
