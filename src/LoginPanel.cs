/*
 * Login screen with two steps, both of which require the agreement toggle. While _isLogin is true
 * it shows only the phone field and sends the number for login-or-register. After the server
 * returns a user ID, LoginMgr switches the panel to the password step, which shows the password
 * field and the forget button and sends the phone login.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;
/// <summary>
/// 登录主界面
/// </summary>
public class LoginPanel : MyBasePanel {
    bool _isLogin = true;
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        SetCoverPanel(true);
        HideMe();
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Every show restarts at the phone step with both fields cleared.
        ChangeType(true);
    }

    public void ChangeType(bool isLogin)
    {
        _isLogin = isLogin;
        GetControl<Text>("txtLogin").text = isLogin ? "登录/注册" : "登录";
        GetControl<InputField>("inputPhoneNum").gameObject.SetActive(isLogin);
        GetControl<InputField>("inputPhoneNum").text = string.Empty;
        GetControl<InputField>("inputPasswPasswNum").gameObject.SetActive(!isLogin);
        GetControl<InputField>("inputPasswPasswNum").text = string.Empty;
		GetControl<Button> ("btnForget").gameObject.SetActive (!_isLogin);
    }
    // 点击按钮事件
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnLogin")
        {
            ClickLoginBtn();
        }
        else if (control.name == "btnClose" || control.name=="BlackImage")
        {
            // Closing tells the server that the login was cancelled and resets the panel to the
            // phone step before hiding it.
            BaseManager<LoginMgr>.GetInstance().SendCTL_CancelLoginMsg();
            ChangeType(true);
            HideMe();

        }
		else if (control.name == "btnForget")
		{
			HideMe ();
			BaseManager<UIManager>.GetInstance ().ShowPanel ("ChangePwPanel");
		}
		else if(control.name == "btnRule")
		{
			BaseManager<UIManager>.GetInstance ().ShowPanel ("UserRulePanel");
		}
    }
    /// <summary>
    /// 点击登录或注册按钮
    /// </summary>
    private void ClickLoginBtn()
    {
		if(GetControl<Toggle>("togAgree").isOn ==false)
		{
			BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请阅读并同意用户协议");
			return;
		}
        if (_isLogin)
        {
            //检查一下输入的内容
            BaseManager<LoginMgr>.GetInstance().phoneNum = GetControl<InputField>("inputPhoneNum").text;
            // Accepts 11 digits: a 1, then 2, 3, 4, 5, 7 or 8, then nine more digits. For example,
            // 13812345678 passes, while 16812345678 fails on its second digit.
            if (!Regex.IsMatch(BaseManager<LoginMgr>.GetInstance().phoneNum, @"^(1(2|3|4|5|8|7)[0-9])\d{8}$"))
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请输入正确的手机号码");
                return;
            }
            //输入格式正确的话
            BaseManager<LoginMgr>.GetInstance().SendCTL_LoginOrRegisterByPhoneMsg();

        }
        else
        {
            BaseManager<LoginMgr>.GetInstance().passWord = GetControl<InputField>("inputPasswPasswNum").text;
            // Uses the phone number stored in the first step and the user ID set by
            // RecLTC_SetLoginInfoMsg.
            BaseManager<LoginMgr>.GetInstance().SendCTL_PhoneLoginInfoMsg();
        }
    }
}
