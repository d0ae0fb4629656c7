using UnityEngine;

public class CTL_UserIsGoBackMsg : Message
{
    public CTL_UserIsGoBackMsg()
    {
    }

    /// <summary>
    /// Defaults to false until set.
    /// </summary>
    public bool isBack;

    protected override int writing()
    {
        writeBool(isBack);
        return base.writing();
    }

    protected override int reading()
    {
        isBack = readBool();
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(isBack);
        return num;
    }

    public override int getID()
    {
        return 455;
    }
}
