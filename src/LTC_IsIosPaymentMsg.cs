/// <summary>
/// 服务器告诉客户端是否使用iOS支付
/// </summary>
public class LTC_IsIosPaymentMsg : Message
{
    /// <summary>
    /// The only serialized field, written with writeBool and read with readBool, so the body size
    /// is just this flag's encoded size.
    /// </summary>
    public bool isIosPayment ;

    protected override int writing() {
        writeBool(isIosPayment);
        return base.writing();
    }

    protected override int reading() {
        isIosPayment=readBool();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(isIosPayment);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.LTC_483;
    }
}
