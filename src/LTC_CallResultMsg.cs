/*
 * Message carrying a single result byte, written and read before the base class runs; getBytesNum
 * counts that byte, and getID returns NetProtocol.CallResult as an int.
 */
using UnityEngine;

public class LTC_CallResultMsg : Message {
    /// <summary>
    /// 0已进入，1正在通话,2视频聊天功能未开启
    /// </summary>
    public byte result;
    protected override int writing()
    {
        writeByte(result);
        return base.writing();
    }
    protected override int reading()
    {
        result = readByte();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(result);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.CallResult;
    }
}
