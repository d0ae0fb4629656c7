/// <summary>
/// 服务器通知客户端排队
/// </summary>
public class ATC_WaitServerMsg : Message
{
    /// <summary>
    /// This single int is the whole payload, so writing, reading and getBytesNum each handle only
    /// this value.
    /// </summary>
    public int waitNum;

    protected override int writing() {
        writeInt(waitNum);
        return base.writing();
    }

    protected override int reading() {
        waitNum = readInt();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(waitNum);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.ATC_106;
    }
}
