/*
 * Requests ranking statistics for chosen users on one board. The payload is a count-prefixed list
 * of user IDs followed by the board type byte, and writing, reading and getBytesNum walk that same
 * sequence.
 */
using System.Collections.Generic;

/// <summary>
/// 请求指定统计人信息
/// </summary>
public class CTL_GetRankingUserInfoMsg : Message
{
    //用户ID，填nil表示获取全部
    public List<int> userIDs = new List<int>();
    //0为消费榜，1为贡献榜，不填默认消费榜
    public byte type;

    protected override int writing()
    {
        // The count goes first so the reader knows how many IDs follow; an empty list sends just a
        // zero count.
        writeInt(userIDs.Count);
        for (int i = 0; i < userIDs.Count; i++)
        {
            writeInt(userIDs[i]);
        }
        writeByte(type);
        return base.writing();
    }

    protected override int reading()
    {
        int userIDscount = readInt();
        userIDs = new List<int>();
        for (int i = 0; i < userIDscount; i++)
        {
            userIDs.Add(readInt());
        }
        type = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int outNum = 0;
        int userIDsCount = userIDs.Count;
        outNum += getNum(userIDsCount);
        for (int i = 0; i < userIDsCount; i++)
        {
            outNum += getNum(userIDs[i]);
        }
        outNum += getNum(type);
        return outNum;
    }

    public override int getID()
    {
        return 196;
    }
}
