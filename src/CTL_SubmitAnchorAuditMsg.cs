using UnityEngine;

public class CTL_SubmitAnchorAuditMsg : Message
{
    public CTL_SubmitAnchorAuditMsg()
    {
        // All three start empty, so a partly filled message still has a string for each write.
        headUrl = string.Empty;
        videoUrl = string.Empty;
        checkNum = string.Empty;
    }

    public string headUrl;
    public string videoUrl;
    public string checkNum;

    protected override int writing()
    {
        writeString(headUrl);
        writeString(videoUrl);
        writeString(checkNum);
        return base.writing();
    }

    protected override int reading()
    {
        headUrl = readString();
        videoUrl = readString();
        checkNum = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(headUrl);
        num += getNum(videoUrl);
        num += getNum(checkNum);
        return num;
    }

    public override int getID()
    {
        return 151;
    }
}
