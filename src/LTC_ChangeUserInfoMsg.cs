using UnityEngine;

public class LTC_ChangeUserInfoMsg : Message
{
    public LTC_ChangeUserInfoMsg()
    {
        // stringValue starts empty so a message is never without a string before reading fills it.
        stringValue = string.Empty;
    }

    public int intValue;
    public int floatValue;
    public byte infoType;
    public string stringValue;

    protected override int writing()
    {
        writeInt(intValue);
        writeInt(floatValue);
        writeByte(infoType);
        writeString(stringValue);
        return base.writing();
    }

    protected override int reading()
    {
        intValue = readInt();
        floatValue = readInt();
        infoType = readByte();
        stringValue = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(intValue);
        num += getNum(floatValue);
        num += getNum(infoType);
        num += getNum(stringValue);
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.ChangeUserInfo;
    }
}
