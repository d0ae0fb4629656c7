using UnityEngine;

public class CTL_SeeUserInfoMsg : Message
{
    public CTL_SeeUserInfoMsg()
    {
    }

    /// <summary>
    /// Defaults to 0 until the caller sets it before sending.
    /// </summary>
    public int userID;

    protected override int writing()
    {
        writeInt(userID);
        return base.writing();
    }

    protected override int reading()
    {
        userID = readInt();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(userID);
        return num;
    }

    public override int getID()
    {
        return 358;
    }
}
