/// <summary>
/// 下发支付宝充值结果
/// 
/// 玩家掉线后登陆才下发不立即下发
/// </summary>
public class LTC_AliRechargeResultMsg : Message
{
    /// <summary>
    /// This single byte is the whole payload, so reading, writing and getBytesNum each handle only
    /// this field.
    /// </summary>
    public byte result; //0成功 1失败 

    protected override int writing() {
        writeByte(result);
        return base.writing();
    }

    protected override int reading() {
        result = readByte();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(result);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.LTC_220;
    }
}
