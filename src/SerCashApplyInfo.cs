/// <summary>
/// A cash-out record with the same leading fields and order as CashApplyInfo (three ints, three
/// strings, a state byte), plus a trailing orderStr string. Writing and reading follow declaration
/// order and getBytesNum sums all eight fields. A new field must be added to all three methods at
/// the same position, or every later value is misread. The state byte holds 0, 1 or 2 per its
/// comment.
/// </summary>
public class SerCashApplyInfo : Bean
{
    public int uID;//ID
    
    public int userID; //玩家ID(购买者)
        
    public int getCash; //可兑换的人名币

    public string bankCardID = string.Empty; //银行卡号

    public string userName = string.Empty; //账户名

    public string getTime = string.Empty; //领取时间
        
    public byte state;  //0申请中,1已兑换,2兑换失败

    public string orderStr = string.Empty; //兑换成功时的订单号(用支付宝兑换);

    protected override int writing() {
        writeInt(uID);
        writeInt(userID);
        writeInt(getCash);
        writeString(bankCardID);
        writeString(userName);
        writeString(getTime);
        writeByte(state);
        writeString(orderStr);
        return base.writing();
    }

    protected override int reading() {
        uID = readInt();
        userID = readInt();
        getCash = readInt();
        bankCardID = readString();
        userName = readString();
        getTime = readString();
        state = readByte();
        orderStr = readString();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(uID);
        l_num += getNum(userID);
        l_num += getNum(getCash);
        l_num += getNum(bankCardID);
        l_num += getNum(userName);
        l_num += getNum(getTime);
        l_num += getNum(state);
        l_num += getNum(orderStr);
        return l_num;
    }
}
