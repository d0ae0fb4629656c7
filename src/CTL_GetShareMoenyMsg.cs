/// <summary>
/// 提取分享元宝请求
/// 只有数目满足才提供
/// </summary>
public class CTL_GetShareMoenyMsg : Message
{
    public string realName = string.Empty;
     
    public string bankName = string.Empty;

    public string bankID = string.Empty;

    public string phoneNum = string.Empty;

    /// <summary>
    /// Written last as an int, after the four strings.
    /// </summary>
    public int userID;

    /// <summary>
    /// The wire order is realName, bankName, bankID, phoneNum, then userID, and reading mirrors it
    /// exactly.
    /// </summary>
    protected override int writing() {
        writeString(realName);
        writeString(bankName);
        writeString(bankID);
        writeString(phoneNum);
        writeInt(userID);
        return base.writing();

    }

    protected override int reading() {
        realName = readString();
        bankName = readString();
        bankID = readString();
        phoneNum = readString();
        userID = readInt();
        return base.reading();
    }

    /// <summary>
    /// Adds the sizes of the four strings and the int; it must list the same fields as writing or
    /// the reported length will not match what is written.
    /// </summary>
    public override int getBytesNum() {
        var l_num = 0;
        l_num += getNum(realName);
        l_num += getNum(bankName);
        l_num += getNum(bankID);
        l_num += getNum(phoneNum);
        l_num += getNum(userID);
        return l_num;

    }

    public override int getID() {
        return (int) E_PROTOCAL_MESSAGE.CTL_477;
    }
}
