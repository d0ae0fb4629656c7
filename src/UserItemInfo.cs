/// <summary>
/// 统计人信息
/// </summary>
public class UserItemInfo : Bean
{
    //统计人ID
    public int userID;
    //统计人名称
    public string userName = string.Empty;
    //统计人签名
    public string userExplain = string.Empty;
    //头像
    public string userHead = string.Empty;
    //性别
    public byte sex;
    //回答率
    public int answerRate;
    //在线状态
    public int userState;
    //生日
    public string bornDate = string.Empty;
    //星座
    public string bornPos = string.Empty;
    //礼物
    public string giftInfo = string.Empty;
    //形象
    public string imgInfo = string.Empty;
    //vip等级
    public int vipLev;
    //主播类型
    public int userType;
    public int money;
    //累计收入
    public int grossIncome;
    //累计消费
    public int totalExpenditure;
    //周收入
    public int weekIncome;
    //周消费
    public int weekExpenditure;
    //日收入
    public int dayIncome;
    //日消费
    public int dayExpenditure;
    //月收入
    public int monthIncome;
    //月消费
    public int monthExpenditure;


    /// <summary>
    /// The wire order differs from the declaration order: sex goes right after userID, before the
    /// strings. Any new field must go at the same position in writing, reading and getBytesNum.
    /// </summary>
    protected override int writing()
    {
        writeInt(userID);
        writeByte(sex);
        writeString(userName);
        writeString(userExplain);
        writeString(userHead);
        writeInt(answerRate);
        writeInt(userState);
        writeString(bornDate);
        writeString(bornPos);
        writeString(giftInfo);
        writeString(imgInfo);
        writeInt(vipLev);
        writeInt(userType);
        writeInt(money);
        // The eight income and spending totals follow. OneNewRankItem picks one of them per slot
        // from rankRule; for example, rule 4 on the get board shows grossIncome.
        writeInt(grossIncome);
        writeInt(totalExpenditure);
        writeInt(weekIncome);
        writeInt(weekExpenditure);
        writeInt(dayIncome);
        writeInt(dayExpenditure);
        writeInt(monthIncome);
        writeInt(monthExpenditure);
        return base.writing();
    }

    /// <summary>
    /// Reads back exactly the sequence that writing produces; one missing or extra read misaligns
    /// every later field.
    /// </summary>
    protected override int reading()
    {
        userID = readInt();
        // sex is the only single-byte field, so this read has to stay readByte to match writeByte.
        sex = readByte();
        userName = readString();
        userExplain = readString();
        userHead = readString();
        answerRate = readInt();
        userState = readInt();
        bornDate = readString();
        bornPos = readString();
        giftInfo = readString();
        imgInfo = readString();
        vipLev = readInt();
        userType = readInt();
        money = readInt();
        grossIncome = readInt();
        totalExpenditure = readInt();
        weekIncome = readInt();
        weekExpenditure = readInt();
        dayIncome = readInt();
        dayExpenditure = readInt();
        monthIncome = readInt();
        monthExpenditure = readInt();
        return base.reading();
    }

    /// <summary>
    /// Sums each field's size in writing's order. It must list every written field for the total to
    /// match what is sent.
    /// </summary>
    public override int getBytesNum()
    {
        int outNum = 0;
        outNum += getNum(userID);
        outNum += getNum(sex);
        outNum += getNum(userName);
        outNum += getNum(userExplain);
        outNum += getNum(userHead);
        outNum += getNum(answerRate);
        outNum += getNum(userState);
        outNum += getNum(bornDate);
        outNum += getNum(bornPos);
        outNum += getNum(giftInfo);
        outNum += getNum(imgInfo);
        outNum += getNum(vipLev);
        outNum += getNum(userType);
        outNum += getNum(money);
        outNum += getNum(grossIncome);
        outNum += getNum(totalExpenditure);
        outNum += getNum(weekIncome);
        outNum += getNum(weekExpenditure);
        outNum += getNum(dayIncome);
        outNum += getNum(dayExpenditure);
        outNum += getNum(monthIncome);
        outNum += getNum(monthExpenditure);
        return outNum;
    }
}
