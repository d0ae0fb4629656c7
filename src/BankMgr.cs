/*
 * Sends bank, withdrawal and real-name messages through MessageMgr and reacts to the matching
 * replies. SendCTL_RequestBankInfoMsg opens the wait panel, and RecLTC_BankInfoMsg closes it.
 * RecLTC_BankInfoMsg then opens either the card-binding panel or the withdrawal panel, depending
 * on whether a card is on file. RecLTC_CheckIDCardInfoMsg likewise closes the wait panel that
 * RealNamePanel opens before submitting.
 */
using UnityEngine;

public class BankMgr : BaseManager<BankMgr> {
	public BankMgr(){}

	/// <summary>
	/// 发送银行信息请求
	/// </summary>
	public void SendCTL_RequestBankInfoMsg(){
		BaseManager<SDKManager>.GetInstance ().ShowOrHideWaitPanel (true,"请稍等");
		CTL_RequestBankInfoMsg msg = new CTL_RequestBankInfoMsg ();
		BaseManager<MessageMgr>.GetInstance ().Send(msg);
	}

	/// <summary>
	/// The arguments are the card number, the ID number, then the name; ChangeBankCard.SureSave
	/// passes its inputs in that order.
	/// </summary>
	public void SendCTL_ChangeBankInfoMsg(string bankID,string id,string name){
		CTL_BankInfoMsg msg = new CTL_BankInfoMsg ();
		msg.bankCardID = bankID;
		msg.idCard = id;
		msg.userName = name;
		BaseManager<MessageMgr>.GetInstance ().Send(msg);
	}

	/// <summary>
	/// 申请提现
	/// </summary>
	public void SendCTL_RequestGetCashMsg(){
		CTL_RequestGetCashMsg msg = new CTL_RequestGetCashMsg ();
		BaseManager<MessageMgr>.GetInstance ().Send(msg);
	}

	/// <summary>
	/// 发送实名认证信息
	/// </summary>
	/// <param name="peopleName">People name.</param>
	/// <param name="cardID">Card I.</param>
	/// <param name="born">Born.</param>
	/// <param name="frontPic">Front pic.</param>
	/// <param name="backPic">Back pic.</param>
	public void SendCTL_RealNameMsg(string peopleName,string cardID,string born,string frontPic, string backPic){
		CTL_CheckIDCardInfoMsg msg = new CTL_CheckIDCardInfoMsg ();
		msg.userName = peopleName;
		msg.idCode = cardID;
		// The three picture-related values travel in one ';'-joined string: born x, front y and
		// back z give "x;y;z".
		msg.idCodePic = born + ";" + frontPic + ";" + backPic;
		BaseManager<MessageMgr>.GetInstance ().Send(msg);
	}

	/// <summary>
	/// 接收银行卡信息
	/// </summary>
	/// <param name="msg">Message.</param>
	public void RecLTC_BankInfoMsg(LTC_BankInfoMsg msg){
		BaseManager<SDKManager>.GetInstance ().ShowOrHideWaitPanel (false,"请稍等");

		// An empty card number means no card is bound, so the binding panel opens instead of the
		// withdrawal panel.
		if (msg.bankCardID.Equals (string.Empty)) {
			BaseManager<UIManager>.GetInstance ().ShowPanel<ChangeBankCard> ("ChangeBankCard");
		} else {
			GetMoneyPanel panel = BaseManager<UIManager>.GetInstance ().ShowPanel<GetMoneyPanel> ("GetMoneyPanel");

			panel.InitPanelInfo (msg.bankCardID);

		}
	}

	//实名结果
	public void RecLTC_CheckIDCardInfoMsg(){
		BaseManager<SDKManager>.GetInstance ().ShowOrHideWaitPanel (false,"请稍等");

		BaseManager<TipsMgr>.GetInstance ().ShowCenterTip ("上传成功,请耐心等待审核结果");
		BaseManager<UIManager>.GetInstance ().HidePanel ("RealNamePanel");
	}
}
