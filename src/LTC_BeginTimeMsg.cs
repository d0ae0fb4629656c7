/*
 * Message with a room ID, a 64-bit begin time and a float per-minute charge, encoded as string,
 * Int64, then float. Its ID comes from NetProtocol.BeginTime, and writing, reading and getBytesNum
 * must keep this field order in step.
 */
using UnityEngine;

public class LTC_BeginTimeMsg : Message {
    public string roomID = string.Empty;
    /// <summary>
    /// 扣费开始时间，开始,时间单位ms
    /// </summary>
    public long beginTime = 0;
    /// <summary>
    /// 每分钟的费用
    /// </summary>
    public float timeMoney = 0.0f;
    
    protected override int writing()
    {
        writeString(roomID);
        writeInt64(beginTime);
        writeFloat(timeMoney);
        return base.writing();
    }
    protected override int reading()
    {
        roomID = readString();
        beginTime = readInt64();
        timeMoney = readFloat();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(roomID);
        num += getNum(beginTime);
        num += getNum(timeMoney);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.BeginTime;
    }
}
