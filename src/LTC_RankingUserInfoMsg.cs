/*
 * Server reply with statistics for the requested users on one board. A count-prefixed list of
 * nested UserItemInfo beans comes before the board type byte, and reading rebuilds them in that
 * order. Per the field comment, a count of zero means there is no such user; since reading always
 * creates the list, userInfos is then empty rather than null.
 */
using System.Collections.Generic;

/// <summary>
/// 指定统计人信息
/// </summary>
public class LTC_RankingUserInfoMsg : Message
{
    //统计人信息，如果数目为0，表示没有这个统计人
    public List<UserItemInfo> userInfos = new List<UserItemInfo>();
    //0为消费榜，1为贡献榜，不填默认消费榜
    public byte type;

    protected override int writing()
    {
        writeInt(userInfos.Count);
        for (int i = 0; i < userInfos.Count; i++)
        {
            writeBean(userInfos[i]);
        }
        writeByte(type);
        return base.writing();
    }

    protected override int reading()
    {
        int userInfoscount = readInt();
        userInfos = new List<UserItemInfo>();
        for (int i = 0; i < userInfoscount; i++)
        {
            userInfos.Add(readBean("UserItemInfo") as UserItemInfo);
        }
        type = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        int userInfosCount = userInfos.Count;
        outNum += getNum(userInfosCount);
        for (int i = 0; i < userInfosCount; i++)
        {
            outNum += getNum(userInfos[i]);
        }
        outNum += getNum(type);
        return outNum;
    }

    public override int getID()
    {
        return (int)NetProtocol.RankingSubUserInfo;
    }
}
