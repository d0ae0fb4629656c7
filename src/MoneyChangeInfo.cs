/// <summary>
/// A money-change record serialized in declaration order: the orderID string, six ints (consumerID,
/// beneficiaryID, money, moneyType, whenLong, businessType), the createTime string, the isDel byte,
/// then the gm_money int. Reading must consume exactly this sequence and getBytesNum must count
/// every field, so a new field goes into all three methods at the same position. Per its comment
/// whenLong is in minutes, and isDel is a flag held in one byte.
/// </summary>
public class MoneyChangeInfo : Bean
{
    public string orderID = string.Empty; //订单编号

    public int consumerID; //消费者ID

    public int beneficiaryID; //受益者ID

    public int money; //变化值

    public int moneyType; //改变类型

    public int whenLong; //时长(单位分钟)

    public int businessType; //业务类型

    public string createTime = string.Empty; //创建时间

    public byte isDel;  //是否删除

    public int gm_money; //受益者当前元宝数


    protected override int writing(){
        writeString(orderID);
        writeInt(consumerID);
        writeInt(beneficiaryID);
        writeInt(money);
        writeInt(moneyType);
        writeInt(whenLong);
        writeInt(businessType);
        writeString(createTime);
        writeByte(isDel);
        writeInt(gm_money);
        return base.writing();
    }

    protected override int reading(){
        orderID = readString();
        consumerID = readInt();
        beneficiaryID = readInt();
        money = readInt();
        moneyType = readInt();
        whenLong = readInt();
        businessType = readInt();
        createTime = readString();
        isDel = readByte();
        gm_money = readInt();
        return base.reading();
    }

    public override int getBytesNum(){
        int l_num = 0;
        l_num += getNum(orderID);
        l_num += getNum(consumerID);
        l_num += getNum(beneficiaryID);
        l_num += getNum(money);
        l_num += getNum(moneyType);
        l_num += getNum(whenLong);
        l_num += getNum(businessType);
        l_num += getNum(createTime);
        l_num += getNum(isDel);
        l_num += getNum(gm_money);
        return l_num;
    }
}
