/*
 * Password-change dialog. The get-code button asks LoginMgr for a validation code and starts a
 * 60-second countdown on the button label. The change button checks the new password locally
 * before sending it with the entered code. Hiding the panel clears both inputs and resets the
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class ChangePwPanel :MyBasePanel {

	int _nowTime = 0;//用于倒计时计时
	Text _txtGetVC;

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();
		// This must be fetched before the HideMe call below, because HideMe resets the countdown
		// label through this field.
		_txtGetVC = GetControl<Text> ("txtGetVC");
		SetCoverPanel (true);
		HideMe ();
	}
	public override void OnPointerClick (CustomControl control)
	{
		base.OnPointerClick (control);
		if (control.name == "btnGetVC") {
			BaseManager<LoginMgr>.GetInstance ().SendCTL_PleasePhoneValidateCodeMsg ();
			// The reset comes first so that any running countdown is cancelled and _nowTime is
			// back at 60 before the button is disabled and ticking restarts.
			ClearInvokeGetVC ();
			GetControl<Button> ("btnGetVC").interactable = false;
			InvokeGetVC ();
		} else if (control.name == "btnChange") {
			string pw = GetControl<InputField> ("inputPW").text;
			string pattern = "[^A-Za-z0-9_]";//不包含特殊字符 和中文
			if (Regex.IsMatch (pw, pattern)) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("密码不能包含特殊字符和中文");
				GetControl<InputField> ("inputPW").text = string.Empty;
				return;
			}
			pattern = "^[A-Za-z0-9_]+$";//判断长度
			// The anchored pattern also rejects empty input, and the length must then fall between
			// 6 and 32. For example, abc12 has 5 characters, so it shows the length tip and clears
			// the field.
			if (!Regex.IsMatch (pw, pattern) ||pw.Length <6 || pw.Length > 32) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("密码长度为6~32位的数字和字母");
				GetControl<InputField> ("inputPW").text = string.Empty;
				return;
			}
			BaseManager<LoginMgr>.GetInstance().SendCTL_ChangePassword(GetControl<InputField> ("inputVC").text,pw);
		} else if (control.name == "btnClose") {//点击关闭按钮
			BaseManager<LoginMgr>.GetInstance ().SendCTL_CancelLoginMsg ();
			HideMe();
		}
	}
	public override void HideMe ()
	{
		base.HideMe ();
		GetControl<InputField> ("inputPW").text = string.Empty;
		GetControl<InputField> ("inputVC").text = string.Empty;
		ClearInvokeGetVC ();
	}
	/// <summary>
	/// 倒计时获取验证码
	/// </summary>
	void InvokeGetVC()
	{
		_txtGetVC.text = _nowTime + "s";
		// The label shows the value before it is decremented. The first tick shows 60s, and the
		// tick that shows 1s drops the value to 0 and resets the countdown.
		_nowTime--;
		if (_nowTime <= 0) {
			ClearInvokeGetVC ();
			return;
		}
		Invoke ("InvokeGetVC", 1);
	}
	/// <summary>
	/// 清空重置倒计时
	/// </summary>
	void ClearInvokeGetVC()
	{
		CancelInvoke ();
		_nowTime = 60;
		_txtGetVC.text = "获取";
		GetControl<Button> ("btnGetVC").interactable = true;
	}
}
