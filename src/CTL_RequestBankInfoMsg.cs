/// <summary>
/// 请求银行卡信息
/// </summary>
public class CTL_RequestBankInfoMsg : Message
{
    /// <summary>
    /// The body is empty: only base serialization runs and getBytesNum returns zero, so the message
    /// ID alone carries the meaning.
    /// </summary>
    protected override int writing() {

        return base.writing();
    }

    protected override int reading() {

        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;

        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.CTL_312;
    }
}
