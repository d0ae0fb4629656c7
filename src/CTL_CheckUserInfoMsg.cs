using UnityEngine;

public class CTL_CheckUserInfoMsg : Message
{
    public CTL_CheckUserInfoMsg()
    {
        // Every string starts empty, so a message with only some fields filled still writes all
        // four.
        userName = string.Empty;
        userHead = string.Empty;
        imgInfo = string.Empty;
        information = string.Empty;
    }

    public string userName;
    public string userHead;
    public string imgInfo;
    public string information;

    protected override int writing()
    {
        writeString(userName);
        writeString(userHead);
        writeString(imgInfo);
        writeString(information);
        return base.writing();
    }

    protected override int reading()
    {
        userName = readString();
        userHead = readString();
        imgInfo = readString();
        information = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(userName);
        num += getNum(userHead);
        num += getNum(imgInfo);
        num += getNum(information);
        return num;
    }

    public override int getID()
    {
        return 264;
    }
}
