/// <summary>
/// A recharge record serialized in declaration order as orderStr, userID, money, the state byte,
/// the type byte and successTime. Reading restores the same sequence and getBytesNum sums all six
/// sizes. Because state and type are bytes, each can only hold values from 0 to 255.
/// </summary>
public class RechargeInfo : Bean
{
    public string orderStr = string.Empty; //订单号

    public int userID; //用户ID

    public int money; //充值金额

    public byte state;  //状态

    public byte type;  //离线充值元宝类型（0，1）

    public string successTime = string.Empty; //充值成功时间

    protected override int writing(){
        writeString(orderStr);
        writeInt(userID);
        writeInt(money);
        writeByte(state);
        writeByte(type);
        writeString(successTime);
        return base.writing();
    }

    protected override int reading(){
        orderStr = readString();
        userID = readInt();
        money = readInt();
        state = readByte();
        type = readByte();
        successTime = readString();
        return base.reading();
    }

    public override int getBytesNum(){
        int l_num = 0;
        l_num += getNum(orderStr);
        l_num += getNum(userID);
        l_num += getNum(money);
        l_num += getNum(state);
        l_num += getNum(type);
        l_num += getNum(successTime);
        return l_num;
    }
}
