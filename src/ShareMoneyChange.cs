/// <summary>
/// 分享元宝变化
/// 注意字段的顺序不能变
/// </summary>
public class ShareMoneyChange : Bean
{
    public string orderID=string.Empty; //元宝变化订单号

    public int userID; //玩家ID

    public int shareID;//消费发展的ID

    public int state;//类型(0 进  1出)

    /// <summary>
    /// Links this change to another order and is serialized between state and moneyType.
    /// </summary>
    public string baseOrderID = string.Empty;//关联订单号
        
    public int moneyType;//类型(1微信分享，2qq分享，3能量转元宝，4兑换历史)

    public int money;//元宝数量


    /// <summary>
    /// Fields are written in declaration order: orderID, userID, shareID, state, baseOrderID,
    /// moneyType, money. Reading must consume the same sequence.
    /// </summary>
    protected override int writing() {
        writeString(orderID);
        writeInt(userID);
        writeInt(shareID);
        writeInt(state);
        writeString(baseOrderID);
        writeInt(moneyType);
        writeInt(money);
        return base.writing();
    }

    protected override int reading() {
        orderID = readString();
        userID = readInt();
        shareID = readInt();
        state = readInt();
        baseOrderID = readString();
        moneyType = readInt();
        money = readInt();
        return base.reading();
    }

    /// <summary>
    /// Sums the sizes of all seven fields; any field added to writing and reading belongs here too,
    /// or the computed length falls short.
    /// </summary>
    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(orderID);
        l_num += getNum(userID);
        l_num += getNum(shareID);
        l_num += getNum(state);
        l_num += getNum(baseOrderID);
        l_num += getNum(moneyType);
        l_num += getNum(money);
        return l_num;
    }
}
