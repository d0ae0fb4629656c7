/*
 * Drives the phone login flow. The phone number goes out first, and the server replies either with
 * a user ID, which switches LoginPanel to its password step, or with a register prompt that opens
 * RegisterPanel. The phone number, password and user ID kept here are then sent in the login or
 * registration messages. A single result reply then closes the login panels, logs the user in
 * through UserMgr, or reports a failure as a tip. An auto login from stored preferences follows
 * the same path with the tips suppressed.
 */
using UnityEngine;

/// <summary>
/// 登录业务模块管理器
/// </summary>
public class LoginMgr : BaseManager<LoginMgr>
{
    /// <summary>
    /// Set from preferences by AutoLoginIn or from the server by RecLTC_SetLoginInfoMsg, and sent
    /// in every phone login message.
    /// </summary>
    private int userID;
    /// <summary>
    /// 用户输入的输入
    /// </summary>
    public string phoneNum = string.Empty;
    /// <summary>
    /// 用户输入的密码
    /// </summary>
    public string passWord = string.Empty;
    /// <summary>
    /// 是否是自动登录
    /// </summary>
    private bool _isAuto = false;
    #region 协议生成器自动生成的代码
    public LoginMgr()
    {
       

    }

    public void AutoLoginIn()
    {
        phoneNum=BaseManager<PlayerPrefMgr>.GetInstance().GetPlayerAccount();
        passWord=BaseManager<PlayerPrefMgr>.GetInstance().GetPlayerPassword();
        userID=BaseManager<PlayerPrefMgr>.GetInstance().GetPlayerID();
        // An ID of -1 or either empty string counts as no saved login, so the user sees FirstPanel
        // and no request is sent.
        if (phoneNum == string.Empty || passWord == string.Empty || userID==-1)
        {
            BaseManager<UIManager>.GetInstance().ShowPanel("FirstPanel");
            return;
        }
        else
            _isAuto = true;
        SendCTL_PhoneLoginInfoMsg ();
    }

    /// <summary>
    /// c->s客户端请求根据手机登录或者注册参数的消息
    /// </summary>
    public void SendCTL_LoginOrRegisterByPhoneMsg()
    {
        CTL_LoginOrRegisterByPhoneMsg msg = new CTL_LoginOrRegisterByPhoneMsg();
        msg.phoneNum = this.phoneNum;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// c->s客户端请求验证码 
    /// </summary>
    public void SendCTL_PleasePhoneValidateCodeMsg()
    {
        CTL_PleasePhoneValidateCodeMsg msg = new CTL_PleasePhoneValidateCodeMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// c->s玩家登录消息
    /// </summary>
    public void SendCTL_PhoneLoginInfoMsg()
    {
        CTL_PhoneLoginInfoMsg msg = new CTL_PhoneLoginInfoMsg();
        msg.phoneNum = this.phoneNum;
        msg.passWord = this.passWord;
        msg.userID=userID;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }
    /// <summary>
    /// c->s客户端的验证码(手机用)
    /// </summary>
    /// <param name="pw">Pw.</param>
    /// <param name="validateCode">Validate code.</param>
    public void SendCTL_PhoneRegisterInfoMsg(string pw,string validateCode,byte sexy)
	{
        CTL_PhoneRegisterInfoMsg msg = new CTL_PhoneRegisterInfoMsg();
        // The phone number comes from this manager rather than from a parameter, so LoginPanel
        // must have stored it before RegisterPanel sends.
        msg.phoneNum = this.phoneNum;
        msg.passWord = pw;
        msg.ValidateCode = validateCode;
        msg.sexy = sexy;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

	//修改密码发送
	public void SendCTL_ChangePassword(string code,string pw)
	{
		CTL_ChangePasswordMsg msg = new CTL_ChangePasswordMsg ();
		msg.validateCode = code;
		msg.passWord = pw;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

    /// <summary>
    /// 取消登录
    /// </summary>
    public void SendCTL_CancelLoginMsg()
    {
        CTL_CancelLoginMsg msg = new CTL_CancelLoginMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    /// <summary>
    /// 手机登录过审查用
    /// </summary>
    public void SendCTL_UserFromPlatMsg(string account)
    {
        CTL_UserFromPlatMsg msg=new CTL_UserFromPlatMsg();
        msg.account=account;
		// The cast keeps only the low byte of PLATFORM_ID.
		msg.platType = (byte)Main.PLATFORM_ID;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }
    /// <summary>
    /// 发送推送码
    /// </summary>
    public void SendCTL_UserPostCodeMsg()
    {
        // Sends only when a user is logged in and a device token exists; otherwise the method
        // returns without sending anything.
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo == null)
            return;
        if (Main.DEVICE_TOKEN == string.Empty)
            return;
        CTL_UserPostCodeMsg msg = new CTL_UserPostCodeMsg();
        msg.userID = BaseManager<UserMgr>.GetInstance().mainUserInfo.userID;
        msg.userCode = Main.DEVICE_TOKEN;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }
    /// <summary>
    /// 玩家手机登录时服务器返回的消息
    /// </summary>
    /// <param name="msg"></param>
    public void RecLTC_SetLoginInfoMsg(LTC_SetLoginInfoMsg msg)
    {
        userID =msg.userID;
        // This assumes LoginPanel has already been created, since the returned panel is used
        // without a check.
        LoginPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<LoginPanel>("LoginPanel");
        panel.ChangeType(false);
        
    }

    /// <summary>
    /// s->c通知客户端手机号未注册过，需要显示注册界面
    /// </summary>
    public void RecLTC_SetRegisterInfoMsg()
    {
        BaseManager<UIManager>.GetInstance().HidePanel("LoginPanel");
        BaseManager<UIManager>.GetInstance().ShowPanel("RegisterPanel");
    }

    /// <summary>
    /// s->c常规验证返回的结果
    /// </summary>
    /// <param name="msg"></param>
    public void RecLTC_LoginRegisterResultMsg(LTC_LoginRegisterResultMsg msg)
    {
        switch (msg.result)
        {
            // Results 1 and 8 both count as success. All three login panels close, UserMgr
            // receives the user info, and the user ID, as text, is sent as the account in the
            // platform message.
            case 1:
			case 8:
                BaseManager<UIManager>.GetInstance().HidePanel("LoginPanel");
                BaseManager<UIManager>.GetInstance().HidePanel("RegisterPanel");
				BaseManager<UIManager>.GetInstance ().HidePanel ("ChangePwPanel");
                BaseManager<UserMgr>.GetInstance().LoginIn(msg.userInfo);
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("登录成功");
                SendCTL_UserFromPlatMsg(msg.userInfo.userID.ToString());
                break;
            case 2:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("用户名存在！");
                break;
            case 3:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("验证码错误！");
                break;
            case 4:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("密码错误！");
                break;
            case 5:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("注册失败！");
                break;
               
            case 6:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("其它错误！");
                break;
            case 7:
                if (!_isAuto)
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("密码修改失败");
                break;
            default:
                break;
        }
        // Reset after every result, including unknown codes, so later manual attempts show their
        // tips again.
        _isAuto = false;
    }
    

    /// <summary>
    /// s->c通知客户端 异地登录
    /// </summary>
    public void RecLTC_OtherClientLogin()
    {
        BaseManager<UserMgr>.GetInstance().OtherClientLogin();
    }
	#endregion
}
