/*
 * Panel for the income balance and a charge standard set with a slider. The slider's value is
 * scaled into a charge figure that is shown and, on btnSure, sent to the server through UserMgr.
 * UpdateMoney loads the balance and the stored charge from UserMgr.mainUserInfo each time the
 * panel is shown. Withdrawing needs identification 3 and a balance of at least 100 after dividing
 * by 100; it then asks BankMgr for bank info.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnchorPanel : MyBasePanel {
	private int _chargeStandard;

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();

		GetControl<Slider>("sliderMoney").onValueChanged.AddListener (SliderChange);
		SetCoverPanel(true);
		HideMe();
	}

	private void SliderChange(float value){
		// The slider value is scaled by 10 and truncated: a slider value of 25 gives 250, which is
		// displayed as 2.5 after dividing by 100.
		_chargeStandard = (int)(value * 10);
		GetControl<Text>("txtMoneyTime").text = (_chargeStandard / 100.0f).ToString("0.0");
	}

	/// <summary>
	/// 显示
	/// </summary>
	public override void ShowMe ()
	{
		base.ShowMe ();
		UpdateMoney ();
	}

	public override void OnPointerClick (CustomControl control)
	{
		base.OnPointerClick (control);

		if (control.name == "btnClose") {
			HideMe ();
		} else if (control.name == "btnGet") {
			if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.identification != 3) {
				BaseManager<TipsMgr>.GetInstance ().ShowOneBtnTip ("请先进行实名认证.若已申请,请耐心等待结果", E_TIP_TITLE.TIP, null, "确定");
				return;
			}
			//金额不足100元
			if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.incomeMoney / 100.0f < 100) {
				// Reached when incomeMoney, held in hundredths, is below 10000: 9999 is 99.99 and
				// stops here.
				BaseManager<TipsMgr>.GetInstance ().ShowOneBtnTip ("余额小于100,不能提现", E_TIP_TITLE.TIP, null, "确定");
				return;
			}
			BaseManager<BankMgr>.GetInstance ().SendCTL_RequestBankInfoMsg ();
		} else if (control.name == "btnSure") {
			// Sends the last slider-derived value; the wait panel opened here is not closed
			// anywhere in this class.
			BaseManager<UserMgr>.GetInstance ().SendCTL_ChangeUserInfoMsg ((byte)E_USER_INFO_TYPE.CHARGE_STANDARD, string.Empty, 0, _chargeStandard);

			BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true,"请稍等");
		} else if (control.name == "btnShiMin") {
			//审核中
			if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.identification == 1) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("审核中,请耐心等候");
			} else if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.identification == 3) {
				//通过审核
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("已审核通过,可进行提现");	
			}else{
				BaseManager<UIManager>.GetInstance().ShowPanel("RealNamePanel");
			}
		}
	}
		
	/// <summary>
	/// 更新金额
	/// </summary>
	public void UpdateMoney(){
		GetControl<Text>("txtIncomeMoney").text = BaseManager<UserMgr>.GetInstance ().mainUserInfo.incomeMoney.ToString ();
		GetControl<Text>("txtMoney").text = (BaseManager<UserMgr>.GetInstance().mainUserInfo.incomeMoney / 100.0f).ToString("0.00");

		int chargeStandard = BaseManager<UserMgr>.GetInstance ().mainUserInfo.chargeStandard;

		// Integer division drops the last digit, so 255 sets the slider to 25. Assigning a
		// different value raises onValueChanged, and SliderChange then recomputes _chargeStandard
		// as 250.
		GetControl<Slider> ("sliderMoney").value = chargeStandard / 10;
		GetControl<Text>("txtMoneyTime").text = (chargeStandard / 100.0f).ToString("0.0");
	}
}
