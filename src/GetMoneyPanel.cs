/*
 * Withdrawal panel that BankMgr opens with the bound card number. It shows the balance, the bank
 * name and the card's last four digits. Confirming sends a cash request, and changing the card is
 * allowed only when the balance is not above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyPanel :MyBasePanel {

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();
		HideMe ();
	}
		
	/// <summary>
	/// 提现界面一初始化
	/// </summary>
	/// <param name="cardNum">Card number.</param>
	public void InitPanelInfo(string cardNum){
		// This overload is separate from the override and is called by BankMgr after it shows the
		// panel. incomeMoney is in hundredths, so 12345 shows as 123.45.
		GetControl<Text>("txtMoney").text = (BaseManager<UserMgr>.GetInstance().mainUserInfo.incomeMoney / 100.0f).ToString("0.00") + "元";
		GetControl<Text> ("txtBankName").text = BankNameInfo.GetBankName(cardNum.ToCharArray(),0);
		// Needs a card number of at least four characters: 6222021234 shows the tail 1234.
		GetControl<Text> ("txtCardNum").text = "尾号" + cardNum.Substring (cardNum.Length - 4);
		GetControl<Text> ("txtGetMoney").text = (BaseManager<UserMgr>.GetInstance ().mainUserInfo.incomeMoney / 100.0f).ToString ("0.00") + "元";
 	}

	public override void OnPointerClick (CustomControl control)
	{
		base.OnPointerClick (control);

		if (control.name == "btnGet") {
			BaseManager<TipsMgr>.GetInstance ().ShowTwoBtnTip ("确定提现？",E_TIP_TITLE.TIP,SureGetMoney,null,"确定");
		} else if (control.name == "btnChange") {
			if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.incomeMoney > 0) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("为了安全,余额为0才能改卡");
				return;
			}
			BaseManager<UIManager>.GetInstance ().ShowPanel("ChangeBankCard");
		}
	}

	/// <summary>
	/// 确定取钱
	/// </summary>
	private void SureGetMoney(){
		// The balance is checked again when the confirm tip is answered, not only when the tip
		// opened.
		if (BaseManager<UserMgr>.GetInstance ().mainUserInfo.incomeMoney <= 0) {
			BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("余额为0元");
			return;
		}
		BaseManager<BankMgr>.GetInstance ().SendCTL_RequestGetCashMsg ();
		HideMe ();
	}
}
