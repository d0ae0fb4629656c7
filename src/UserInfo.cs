/// <summary>
/// 玩家自己的信息, 登录成功时服务器下发
/// </summary>
public class UserInfo : Bean
{
    //玩家ID
    public int userID;
    //账号(手机号)
    public string userAccount = string.Empty;
    //密码
    public string passWord = string.Empty;
    //昵称
    public string userName = string.Empty;
    //性别
    public byte sex;
    //头像
    public string userHead = string.Empty;
    //审核视频
    public string userVideo = string.Empty;
    //状态 1正常 2等待审核 3认证失败 4主播
    public byte userState;
    //余额
    public int userMoney;
    //设置标记
    public int userSet;
    //星座
    public string userPos = string.Empty;
    //生日
    public string userBorn = string.Empty;
    //形象照
    public string imgInfo = string.Empty;
    //每分钟收费
    public int chargeStandard;
    //收到的礼物
    public string giftInfo = string.Empty;
    //签名
    public string information = string.Empty;
    //收入
    public int incomeMoney;
    //实名认证状态
    public byte identification;
    //分享人数
    public int shareNum;
    //分享奖励
    public int shareReward;
    //分享累计奖励
    public int shareTotalReward;

    /// <summary>
    /// Fields are written in a fixed order that reading and getBytesNum must match field for field,
    /// as must the other end's layout. Inserting, removing or reordering one field, or changing its
    /// type, shifts every later field to the wrong offset unless all three methods change together.
    /// </summary>
    protected override int writing()
    {
        writeInt(userID);
        writeString(userAccount);
        writeString(passWord);
        writeString(userName);
        writeByte(sex);
        writeString(userHead);
        writeString(userVideo);
        // A byte field such as userState limits its values to 0–255; changing its type changes
        // both its write call and its size in getBytesNum.
        writeByte(userState);
        writeInt(userMoney);
        writeInt(userSet);
        writeString(userPos);
        writeString(userBorn);
        writeString(imgInfo);
        writeInt(chargeStandard);
        writeString(giftInfo);
        writeString(information);
        writeInt(incomeMoney);
        writeByte(identification);
        writeInt(shareNum);
        writeInt(shareReward);
        writeInt(shareTotalReward);
        return base.writing();
    }

    /// <summary>
    /// Reads in exactly the order writing writes, with the same byte, int and string widths; a
    /// mismatch here reads every later field from the wrong position.
    /// </summary>
    protected override int reading()
    {
        userID = readInt();
        userAccount = readString();
        passWord = readString();
        userName = readString();
        sex = readByte();
        userHead = readString();
        userVideo = readString();
        userState = readByte();
        userMoney = readInt();
        userSet = readInt();
        userPos = readString();
        userBorn = readString();
        imgInfo = readString();
        chargeStandard = readInt();
        giftInfo = readString();
        information = readString();
        incomeMoney = readInt();
        identification = readByte();
        shareNum = readInt();
        shareReward = readInt();
        shareTotalReward = readInt();
        return base.reading();
    }

    /// <summary>
    /// Adds one getNum term per written field, in the same order; the overload is chosen by the
    /// field's static type, so the three byte fields are sized as bytes and the int fields as ints.
    /// </summary>
    public override int getBytesNum()
    {
        int bytesNum = 0;
        bytesNum += getNum(userID);
        bytesNum += getNum(userAccount);
        bytesNum += getNum(passWord);
        bytesNum += getNum(userName);
        bytesNum += getNum(sex);
        bytesNum += getNum(userHead);
        bytesNum += getNum(userVideo);
        bytesNum += getNum(userState);
        bytesNum += getNum(userMoney);
        bytesNum += getNum(userSet);
        bytesNum += getNum(userPos);
        bytesNum += getNum(userBorn);
        bytesNum += getNum(imgInfo);
        bytesNum += getNum(chargeStandard);
        bytesNum += getNum(giftInfo);
        bytesNum += getNum(information);
        bytesNum += getNum(incomeMoney);
        bytesNum += getNum(identification);
        bytesNum += getNum(shareNum);
        bytesNum += getNum(shareReward);
        bytesNum += getNum(shareTotalReward);
        return bytesNum;
    }
}
