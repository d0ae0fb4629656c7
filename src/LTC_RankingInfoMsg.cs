/*
 * Server push with detail for one ranking category: a list of user IDs plus the category byte. On
 * the wire the count-prefixed ID list comes first and type last, the reverse of the field order.
 * reading builds a new list in that order, and LTC_RankingInfoHandler relays the received message
 * to RankingMgr.
 */
using System.Collections.Generic;

/// <summary>
/// 具体信息
/// </summary>
public class LTC_RankingInfoMsg : Message
{
    //0为今日礼物，1为总收入，2为总消费，3为日消费，4为日收入,5为周收入，6为周消费，7月收入，8月消费
    public byte type;
    //用户ID
    public List<int> userIDs = new List<int>();

    protected override int writing()
    {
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
        return (int)NetProtocol.RankingInfo;
    }
}
