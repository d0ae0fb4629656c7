/// <summary>
/// 请求逻辑服务器地址
/// </summary>
public class CTA_GetLogicServerInfoNewMsg : Message
{
    /// <summary>
    /// ServerChoiceMgr fills this with the same literal it later compares against the version in
    /// the server's reply.
    /// </summary>
    public string ver = string.Empty;

    /// <summary>
    /// The version string is the only payload, so reading and getBytesNum mirror this one field.
    /// </summary>
    protected override int writing(){
        writeString(ver);
        return base.writing();
    }

    protected override int reading() {
        ver = readString();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(ver);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.CTA_459;
    }
}
