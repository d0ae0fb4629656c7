using UnityEngine;

/// <summary>
/// Bean wrapping a nested VideoChatInfo followed by sex and stat bytes. The nested bean is encoded
/// first, and getBytesNum adds its getNum to the getNum of each byte.
/// </summary>
public class VideoChatInfoNew : Bean {
    public VideoChatInfo chatInfo;
    public byte sex = 0;
    public byte stat = 0;

    protected override int writing()
    {
        writeBean(chatInfo);
        writeByte(sex);
        writeByte(stat);
        return base.writing();
    }
    protected override int reading()
    {
        chatInfo = readBean("VideoChatInfo") as VideoChatInfo;
        sex = readByte();
        stat = readByte();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(chatInfo);
		num += getNum(sex);
		num += getNum(stat);
        return num;
    }
}
