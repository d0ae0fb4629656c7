using UnityEngine;

public class LTC_SeeUserInfoMsg : Message
{
    public LTC_SeeUserInfoMsg()
    {
    }

    public UserItemInfo userInfo;

    protected override int writing()
    {
        writeBean(userInfo);
        return base.writing();
    }

    protected override int reading()
    {
        // The bean is requested by the name "UserItemInfo" and cast with as, so userInfo is null
        // if readBean returns any other type.
        userInfo = readBean("UserItemInfo") as UserItemInfo;
        return base.reading();
    }

    public override int getBytesNum()
    {
        var num = 0;
        num += getNum(userInfo);
        return num;
    }

    public override int getID()
    {
        return (int)NetProtocol.SeeUserInfo;
    }
}
