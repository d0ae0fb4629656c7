/// <summary>
/// 分配逻辑服ip端口
/// </summary>
public class ATC_LogicServerInfoMsg : Message
{
    public int port; //端口

    /// <summary>
    /// ServerChoiceMgr compares this with the client's own version string, and any mismatch sends
    /// the client to the download panel.
    /// </summary>
    public string version = string.Empty;

    public string ip = string.Empty; //ip

    public string androidUrl = string.Empty; //下载地址

    public string iosUrl = string.Empty; //下载地址


    /// <summary>
    /// The wire order is version, ip, port, androidUrl, iosUrl, which is not the declaration order,
    /// and reading must consume the same sequence.
    /// </summary>
    protected override int writing(){
        writeString(version);
        writeString(ip);
        writeInt(port);
        writeString(androidUrl);
        writeString(iosUrl);
        return base.writing();
    }

    protected override int reading()
    {
        version = readString();
        ip = readString();
        port = readInt();
        androidUrl = readString();
        iosUrl = readString();
        return base.reading();
    }

    /// <summary>
    /// Sums the encoded size of each serialized field, so a field added to writing and reading must
    /// also be added here.
    /// </summary>
    public override int getBytesNum(){
        int l_num = 0;
        l_num += getNum(version);
        l_num += getNum(ip);
        l_num += getNum(port);
        l_num += getNum(androidUrl);
        l_num += getNum(iosUrl);
        return l_num;
    }

    public override int getID()
    {
        return (int)E_PROTOCAL_MESSAGE.ATC_103;
    }
}
