/// <summary>
/// Sends the FTP host, user name and password as three strings in that order. Reading mirrors that
/// order and getBytesNum sums the three sizes. On receipt, ServerChoiceMgr hands all three values
/// to FtpMgr.
/// </summary>
public class LTC_FtpInfoMsg : Message
{
    public string ftpIP = string.Empty;

    public string ftpUserName = string.Empty;

    public string ftpPassword = string.Empty;

    protected override int writing() {
        writeString(ftpIP);
        writeString(ftpUserName);
        writeString(ftpPassword);
        return base.writing();
    }

    protected override int reading() {
        ftpIP = readString();
        ftpUserName = readString();
        ftpPassword = readString();
        return base.reading();
    }

    public override int getBytesNum() {
        int l_num = 0;
        l_num += getNum(ftpIP);
        l_num += getNum(ftpUserName);
        l_num += getNum(ftpPassword);
        return l_num;
    }

    public override int getID() {
        return (int)E_PROTOCAL_MESSAGE.LTC_138;
    }
}
