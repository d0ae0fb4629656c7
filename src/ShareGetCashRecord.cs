/// <summary>
/// 分享兑换历史记录
/// 注意字段的顺序不能变
/// </summary>
public class ShareGetCashRecord : Bean
{
    /// <summary>
    /// The declaration order differs from the wire order; the methods below define the layout, not
    /// this field list.
    /// </summary>
    public int userID;//用户ID
        
    /// <summary>
    /// Serialized as a full int even though it holds only 0, 1 or 2.
    /// </summary>
    public int state;//状态（0.待审核，1.通过，2.不通过

    public int money;//兑换金额

    public string orderID = string.Empty;//订单号

    public string phoneNum = string.Empty;//电话

    public string bankID = string.Empty;//银行卡号

    public string bankName = string.Empty;//银行名

    public string realName = string.Empty;//真实姓名

    public string orderStr = string.Empty;//交易流水号

    public string orderTime = string.Empty;//兑换时间

    /// <summary>
    /// The wire order is orderID, userID, state, phoneNum, bankID, bankName, realName, orderStr,
    /// orderTime, with money last. Reading mirrors this exactly, so moving money in one method
    /// alone would misread the fields around it.
    /// </summary>
    protected override int writing() {
        writeString(orderID);
        writeInt(userID);
        writeInt(state);
        writeString(phoneNum);
        writeString(bankID);
        writeString(bankName);
        writeString(realName);
        writeString(orderStr);
        writeString(orderTime);
        writeInt(money);
        return base.writing();
    }

    protected override int reading() {
        orderID = readString();
        userID = readInt();
        state = readInt();
        phoneNum = readString();
        bankID = readString();
        bankName = readString();
        realName = readString();
        orderStr = readString();
        orderTime = readString();
        money = readInt();
        return base.reading();
    }

    /// <summary>
    /// Sums the same ten fields as writing; the total does not depend on order, so this method
    /// cannot reveal a reordering.
    /// </summary>
    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(orderID);
        l_num += getNum(userID);
        l_num += getNum(state);
        l_num += getNum(phoneNum);
        l_num += getNum(bankID);
        l_num += getNum(bankName);
        l_num += getNum(realName);
        l_num += getNum(orderStr);
        l_num += getNum(orderTime);
        l_num += getNum(money);
        return l_num;
    }
}
