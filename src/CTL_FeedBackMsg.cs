using UnityEngine;

public class CTL_FeedBackMsg : Message
{
    public CTL_FeedBackMsg()
    {
        // feedBackContent starts empty, so an unfilled message still writes a string.
        feedBackContent = string.Empty;
    }

    public string feedBackContent;

    protected override int writing()
    {
        writeString(feedBackContent);
        return base.writing();
    }

    protected override int reading()
    {
        feedBackContent = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(feedBackContent);
        return num;
    }

    public override int getID()
    {
        return 243;
    }
}
