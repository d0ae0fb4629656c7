using UnityEngine;

/// <summary>
/// Bean describing one video chat record: room ID, caller and answerer IDs, heads and names, end
/// and begin times, and two money ints. writing, reading and getBytesNum list the fields in the
/// same order as they are declared, so a new field must take the same position in all three.
/// VideoChatInfoNew embeds this bean and reads it back with readBean("VideoChatInfo").
/// </summary>
public class VideoChatInfo : Bean
{
    public string roomID = string.Empty;
    public int callID = 0;
    public int answerID = 0;
    public string callHead = string.Empty;
    public string answerHead = string.Empty;
    public string callName = string.Empty;
    public string answerName = string.Empty;
    /// <summary>
    /// 通话结束时间，0为正在通话
    /// </summary>
    public long endTime = 0;
    /// <summary>
    /// 通话开始时间
    /// </summary>
    public long beginTime = 0;

    public int roomMoney = 0;
    public int money = 0;
    
    protected override int writing()
    {
        writeString(roomID);
		writeInt(callID);
		writeInt(answerID);
		writeString(callHead);
		writeString(answerHead);
        writeString(callName);
        writeString(answerName);
        // Both times go through writeInt64 and readInt64 to match their long fields; encoding
        // either with writeInt would shift roomMoney and money when read back.
        writeInt64(endTime);
        writeInt64(beginTime);
        writeInt(roomMoney);
        writeInt(money);
        return base.writing();
    }
    protected override int reading()
    {
		roomID = readString();
		callID = readInt();
		answerID = readInt();
		callHead = readString();
		answerHead = readString();
        callName = readString();
        answerName = readString();
        endTime = readInt64();
        beginTime = readInt64();
        roomMoney = readInt();
        money = readInt();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
		num += getNum(roomID);
		num += getNum(callID);
		num += getNum(answerID);
		num += getNum(callHead);
		num += getNum(answerHead);
        num += getNum(callName);
        num += getNum(answerName);
        num += getNum(endTime);
        num += getNum(beginTime);
        num += getNum(roomMoney);
        num += getNum(money);
        return num;
    }
}
