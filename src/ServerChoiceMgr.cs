/*
 * Requests a logic server address through MessageMgr and acts on the reply. A version mismatch
 * opens the download panel, an empty ip shows a maintenance tip that quits, and any other reply
 * reconnects MessageMgr to the given ip and port. A later FTP info message configures FtpMgr,
 * requests gift info and starts auto login.
 */
using UnityEngine;

public class ServerChoiceMgr : BaseManager<ServerChoiceMgr> {
    private string _androidURL = string.Empty;

    private string _iosURL = string.Empty;  

    public void SendNewCTA_GetLogicServerInfoMsg() {
        var msg=new CTA_GetLogicServerInfoNewMsg();
      
        // Must equal the literal compared in RecATC_LogicServerInfoMsg; changing only one sends
        // every client to the download panel.
        msg.ver = "1.1.5";
       
        BaseManager<MessageMgr>.GetInstance().Send(msg);

    }  


    public void SendCTA_GetLogicServerInfoMsg(){
        var msg = new CTA_GetLogicServerInfoMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    //接收服务器推送的Ftp服务器地址
    public void RecLTC_FtpInfoMsg(LTC_FtpInfoMsg msg){
        BaseManager<FtpMgr>.GetInstance().SetFtpInfo(msg.ftpIP, msg.ftpUserName, msg.ftpPassword);
        
        //每个访问之前请求好礼
        BaseManager<GiftMgr>.GetInstance().SendCTL_GetGiftInfoMsg();

        BaseManager<LoginMgr>.GetInstance().AutoLoginIn();
    }

    public void RecATC_LogicServerInfoMsg(ATC_LogicServerInfoMsg msg){
        // An exact string comparison, so any other version, older or newer, takes the download
        // path.
        if (msg.version != "1.1.5"){
            _androidURL = msg.androidUrl;
            _iosURL = msg.iosUrl;
            BaseManager<UIManager>.GetInstance().ShowPanel<AutoDownLoadPanel>("AutoDownLoadPanel")
                .SetUrl(Application.platform == RuntimePlatform.IPhonePlayer ? _iosURL : _androidURL);
        }else{
            if (msg.ip == string.Empty)
            {
                // Application.Quit is the button callback, so confirming the tip closes the app
                // and no connection is attempted.
                BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("服务器维护中！请稍后再试", E_TIP_TITLE.TIP, Application.Quit, "退出");
                return;
            }
            // Records the new address, drops the current connection, then connects to that ip and
            // port, in that order.
            BaseManager<MessageMgr>.GetInstance().SetLogicSer(msg.ip, msg.port);
            BaseManager<MessageMgr>.GetInstance().Disconnect();
            BaseManager<MessageMgr>.GetInstance().Initializer(msg.ip, msg.port, false);
        }
    }

    private void DownloadNew() {
        if (_androidURL != string.Empty)
        {
            Application.OpenURL(_androidURL);
        }
        Application.Quit();
    }

    public void RecATC_WaitServerMsg(ATC_WaitServerMsg msg) {
        GlobalUtil.Log("排队中");
    }
}
