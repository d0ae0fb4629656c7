/// <summary>
/// 客户端发送绑定银行卡信息
/// </summary>
public class CTL_BankInfoMsg : Message
{
    /// <summary>
    /// Has the same three fields as BankInfo and LTC_BankInfoMsg, sent in the same order: card
    /// number, payee name, ID number.
    /// </summary>
    public string bankCardID = string.Empty; //银行卡号

    public string userName = string.Empty; //收款人姓名

    public string idCard = string.Empty; //身份证号

    /// <summary>
    /// Each string is written in declaration order and reading takes them in that order, so
    /// reordering one method without the other shifts every field.
    /// </summary>
    protected override int writing() {
        writeString(bankCardID);
        writeString(userName);
        writeString(idCard);
        return base.writing();
    }

    protected override int reading() {
        bankCardID = readString();
        userName = readString();
        idCard = readString();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(bankCardID);
        l_num += getNum(userName);
        l_num += getNum(idCard);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.CTL_310;
    }
}
