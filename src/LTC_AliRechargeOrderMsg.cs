/// <summary>
/// A server reply carrying the signed order string and the order ID, written and read as two
/// strings in that order, with getBytesNum summing both. The layout matches
/// LTC_WeiXinRechargeOrderMsg, and only the message ID differs.
/// </summary>
public class LTC_AliRechargeOrderMsg : Message
{
    public string orderStr = string.Empty; //签名后的订单信息

    public string orderID = string.Empty; //订单号

    protected override int writing()
    {
        writeString(orderStr);
        writeString(orderID);
        return base.writing();
    }

    protected override int reading()
    {
        orderStr = readString();
        orderID = readString();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int l_num = 0;
        l_num += getNum(orderStr);
        l_num += getNum(orderID);
        return l_num;
    }

    public override int getID()
    {
        return (int)E_PROTOCAL_MESSAGE.LTC_234;
    }
}
