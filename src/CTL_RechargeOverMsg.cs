/// <summary>
/// Reports a finished recharge to the server as two strings, the order string and then the result
/// status. Reading consumes them in the same order and getBytesNum sums their sizes.
/// </summary>
public class CTL_RechargeOverMsg : Message
{
    public string orderStr = string.Empty; //充值反馈的订单号

    public string resultStatus = string.Empty; //结果状态

    protected override int writing() {
        writeString(orderStr);
        writeString(resultStatus);
        return base.writing();
    }

    protected override int reading() {
        orderStr = readString();
        resultStatus = readString();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(orderStr);
        l_num += getNum(resultStatus);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.CTL_235;
    }
}
