/*
 * Registration dialog, opened when the server reports an unregistered phone number. The phone
 * field is read-only and filled from LoginMgr on show. The get-code button requests a validation
 * code and runs a 60-second countdown. The register button checks the agreement toggle and the
 * password rules, after which LoginMgr sends the phone number, password, code and a sex byte of 0.
 * Hiding the panel clears all inputs and the countdown.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;
public class RegisterPanel : MyBasePanel {
	
	int _nowTime = 0;//用于倒计时计时
	Text _txtGetVC;
	string _frontPhoneNum = string.Empty;//记录获得验证码时的手机号

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();
		(GetControl<InputField>("inputPhoneNum")).interactable = false;
		// This must be fetched before HideMe, which resets the countdown label through this field.
		_txtGetVC = GetControl<Text> ("txtGetVC");
		SetCoverPanel(true);
		HideMe ();
	}
	public override void ShowMe ()
	{
		base.ShowMe ();
		GetControl<InputField>("inputPhoneNum").text = BaseManager<LoginMgr>.GetInstance ().phoneNum;
		// A phone number that differs from the one recorded here resets the countdown, so the
		// get-code button becomes usable again.
		if (_frontPhoneNum != BaseManager<LoginMgr>.GetInstance ().phoneNum) {
			ClearInvokeGetVC ();
		}
	}
    public override void HideMe()
    {
        base.HideMe();
        GetControl<InputField>("inputPhoneNum").text = string.Empty;
        GetControl<InputField>("inputPW").text = string.Empty;
        GetControl<InputField>("inputVC").text = string.Empty;
        ClearInvokeGetVC();
    }

	/// <summary>
	/// 清空重置倒计时
	/// </summary>
	void ClearInvokeGetVC()
	{
		// CancelInvoke with no argument stops every pending Invoke on this component, which ends
		// the countdown chain.
		CancelInvoke ();
		_nowTime = 60;
		_txtGetVC.text = "获取验证码";
		GetControl<Button> ("btnGetVC").interactable = true;
	}

	/// <summary>
	/// 倒计时获取验证码
	/// </summary>
	void InvokeGetVC()
	{
		_txtGetVC.text = _nowTime + "s";
		// The label shows the value before it is decremented. The first tick shows 60s, and the
		// tick that shows 1s brings the value to 0, which restores the button and the label.
		_nowTime--;
		if (_nowTime <= 0) {
			ClearInvokeGetVC ();
			return;
		}
		Invoke ("InvokeGetVC", 1);
	}
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnGetVC")
        {
            BaseManager<LoginMgr>.GetInstance().SendCTL_PleasePhoneValidateCodeMsg();
            ClearInvokeGetVC();
            GetControl<Button>("btnGetVC").interactable = false;//禁止按钮
            InvokeGetVC(); ;
        }
        else if (control.name == "btnClose")//点击关闭按钮
        {
            BaseManager<LoginMgr>.GetInstance().SendCTL_CancelLoginMsg();
            HideMe();
        }
        else if (control.name == "btnRegister")//点击注册按钮
        {
            ClickBtnRegister();
        }
		else if(control.name == "btnRule")
		{
			BaseManager<UIManager>.GetInstance ().ShowPanel ("UserRulePanel");
		}
    }
    private void ClickBtnRegister()
    {
		//性别没有默认就是未知性别
		if(GetControl<Toggle>("togAgree").isOn ==false)
		{
			BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请阅读并同意用户协议");
			return;
		}
        string pw = GetControl<InputField>("inputPW").text;
        string pattern = "[^A-Za-z0-9_]";
        // Any character outside letters, digits and underscore, such as a space or Chinese text,
        // fails this check and clears the field.
        if (Regex.IsMatch(pw, pattern))//不包含特殊字符和中文
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("密码不能包含特殊字符和中文");
            GetControl<InputField>("inputPW").text = string.Empty;
            return;
        }
        pattern = "^[A-Za-z0-9_]+$";
        if (!Regex.IsMatch(pw, pattern) || pw.Length < 6 || pw.Length > 32)//判断长度
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("密码长度为6~32位的数字和字母");
            GetControl<InputField>("inputPW").text = string.Empty;
            return;
        }
        byte sexy = 0;
        
        BaseManager<LoginMgr>.GetInstance().SendCTL_PhoneRegisterInfoMsg(pw, GetControl<InputField>("inputVC").text,sexy);
    }


}
