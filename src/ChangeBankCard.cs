/*
 * Form for binding a bank card. The card number, holder name and ID number are checked, confirmed
 * through a two-button tip, then sent by BankMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeBankCard : MyBasePanel {

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();

		HideMe ();
	}

	public override void HideMe ()
	{
		base.HideMe ();

		// Clearing on hide, including the hide done in InitPanelInfo, makes every opening start
		// with empty fields.
		GetControl<InputField> ("inputCardNum").text = string.Empty;
		GetControl<InputField> ("inputName").text = string.Empty;
		GetControl<InputField> ("inputUserNum").text = string.Empty;
	}

	public override void OnPointerClick (CustomControl control)
	{
		base.OnPointerClick (control);

		if (control.name == "btnOver") {
			//保存
			if (GetControl<InputField>("inputCardNum").text.Equals(string.Empty) || GetControl<InputField>("inputName").text.Equals(string.Empty)
				|| GetControl<InputField>("inputUserNum").text.Equals(string.Empty)) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("请填写正确信息");
				return;
			}
			//判断银行卡号 是否正确
			if(GetControl<InputField> ("inputCardNum").text.Length < 6){
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("银行卡号位数过少,请正确填写");
				return;
			}

			BaseManager<TipsMgr>.GetInstance ().ShowTwoBtnTip ("确定保存?", E_TIP_TITLE.TIP, SureSave, null, "确定");
		}
	}

	/// <summary>
	/// 确定保存
	/// </summary>
	public void SureSave(){
		BaseManager<BankMgr>.GetInstance ().SendCTL_ChangeBankInfoMsg (GetControl<InputField>("inputCardNum").text,GetControl<InputField>("inputUserNum").text,GetControl<InputField>("inputName").text);

		// Hide only after sending, since HideMe clears the inputs the message was built from.
		HideMe ();

		BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("已提交");
	}
}
