/// <summary>
/// Passes the FTP details, cast to LTC_FtpInfoMsg, to ServerChoiceMgr.
/// </summary>
public class LTC_FtpInfoHandler : Handler
{
    public override void action()
    {
        var msg = message as LTC_FtpInfoMsg;
        BaseManager<ServerChoiceMgr>.GetInstance().RecLTC_FtpInfoMsg(msg);
    }
}
