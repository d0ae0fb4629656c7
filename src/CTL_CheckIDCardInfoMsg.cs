using UnityEngine;

public class CTL_CheckIDCardInfoMsg : Message
{
    public CTL_CheckIDCardInfoMsg()
    {
        // All three strings start empty, so an unfilled message still has a value for each
        // writeString call.
        userName = string.Empty;
        idCode = string.Empty;
        idCodePic = string.Empty;
    }

    public string userName;
    public string idCode;
    public string idCodePic;

    protected override int writing()
    {
        writeString(userName);
        writeString(idCode);
        writeString(idCodePic);
        return base.writing();
    }

    protected override int reading()
    {
        userName = readString();
        idCode = readString();
        idCodePic = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(userName);
        num += getNum(idCode);
        num += getNum(idCodePic);
        return num;
    }

    public override int getID()
    {
        return 400;
    }
}
