/// <summary>
/// A recharge request that writes the amount as an int and then the payment type as one byte.
/// Reading restores them in that order and getBytesNum adds both sizes.
/// </summary>
public class CTL_RechargeMsg : Message
{
    public int money; //充值的钱数(单位：元  eg:充值10元传10)

    public byte type; //充值类型：0微信1支付宝

    protected override int writing() {
        writeInt(money);
        writeByte(type);
        return base.writing();
    }

    protected override int reading() {
        money = readInt();
        type = readByte();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(money);
        l_num += getNum(type);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.CTL_219;
    }
}
