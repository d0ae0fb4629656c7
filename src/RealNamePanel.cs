/*
 * Collects real-name verification data: a name, an 18-character ID number, a birth date picked in
 * ChoiceDataPanel, and front and back photos taken through GetPicPanel. AddFrontPic and AddBackPic
 * load each chosen picture and keep its bare file name. On confirm, the two pictures are queued on
 * FtpMgr with UploadOver as the callback. Once both finish, UploadOver either reports failure and
 * resets its counters, or opens the wait panel and sends everything through BankMgr. HideMe resets
 * all of this state, so each opening starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealNamePanel : MyBasePanel {
	//正面
	private Image _imgFront;
	//背面
	private Image _imgBack;
	//图片上传个数
	private int _uploadIndex=0;
	//正面图片名
	private string _frontPicName = string.Empty;
	//背面图片名
	private string _backPicName = string.Empty;
	//上传图片
	private bool _uploadSuccess = true;

	public override void InitPanelInfo ()
	{
		base.InitPanelInfo ();

		// These must be assigned before the HideMe call below, which uses both images.
		_imgFront = GetControl<Image>("imgFront");
		_imgBack = GetControl<Image>("imgBack");

		_imgFront.gameObject.SetActive(false);
		_imgBack.gameObject.SetActive(false);
		HideMe();
	}

	public override void HideMe ()
	{
		base.HideMe ();

		// Stops the image-loading coroutines started by AddFrontPic and AddBackPic.
		StopAllCoroutines();
		_uploadIndex = 0;
		_uploadSuccess = true;
		_frontPicName = string.Empty;
		_backPicName = string.Empty;
		GetControl<InputField>("inputName").text = string.Empty;
		GetControl<InputField>("inputNum").text = string.Empty;
		GetControl<Text>("txtBorn").text = string.Empty;
		GetControl<Text>("txtBornTmp").gameObject.SetActive(true);
		_imgFront.gameObject.SetActive(false);
		_imgBack.gameObject.SetActive(false);
	}

	public override void OnPointerClick (CustomControl control)
	{
		base.OnPointerClick (control);

		if (control.name == "btnSure") {
			string peopleName = GetControl<InputField>("inputName").text;
			string peopleID = GetControl<InputField> ("inputNum").text;
			string born = GetControl<Text> ("txtBorn").text;
			if (peopleName == string.Empty || peopleID == string.Empty || born == string.Empty) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip("请填写正确信息");
				return;
			}
			// Length is the only format check; 17 or 19 characters are refused.
			if (peopleID.Length != 18) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip("身份证号应为18位");
				return;
			}
			if (_frontPicName == string.Empty || _backPicName == string.Empty) {
				BaseManager<TipsMgr>.GetInstance ().ShowCenterTip("请上传手持身份证照片");
				return;
			}

			//上传照片
			int useID = BaseManager<UserMgr>.GetInstance().mainUserInfo.userID;
			// Each upload calls UploadOver once, so two calls are expected for each submission.
			BaseManager<FtpMgr>.GetInstance ().AddUploadTask (useID, _frontPicName, true, UploadOver);
			BaseManager<FtpMgr>.GetInstance ().AddUploadTask (useID, _backPicName, true, UploadOver);
		} else if (control.name == "btnFront") {
			//添加第一个图片
			GetPicPanel panel = BaseManager<UIManager>.GetInstance ().ShowPanel<GetPicPanel> ("GetPicPanel");
			panel.SetPicName(E_CAMERA_TYPE.REAL_NAME_FRONT,"front.jpg");
		} else if (control.name == "btnBack") {
			//添加第二个图片
			GetPicPanel panel = BaseManager<UIManager>.GetInstance ().ShowPanel<GetPicPanel> ("GetPicPanel");
			panel.SetPicName(E_CAMERA_TYPE.RRAL_NAME_BACK,"back.jpg");
		} else if (control.name == "btnBorn") {
			ChoiceDataPanel panel = BaseManager<UIManager>.GetInstance ().ShowPanel<ChoiceDataPanel> ("ChoiceDataPanel");
			panel.SetCallBack (DataChoiceOver);
		}
	}

	private void DataChoiceOver(string date){
		GetControl<Text>("txtBorn").text = date;
		GetControl<Text>("txtBornTmp").gameObject.SetActive(false);
	}

	/// <summary>
	/// 添加第一张图
	/// </summary>
	/// <param name="picName">Pic name.</param>
	public void AddFrontPic(string picName){		
		StartCoroutine(LoadImageUtil.LoadHeadImageNoPersistent(_imgFront,picName,null));
		//文字
		_frontPicName = picName.Substring(picName.LastIndexOf('/')+1);
		_frontPicName = _frontPicName.Substring(0,_frontPicName.IndexOf('.'));
		_imgFront.gameObject.SetActive(true);
	}
	/// <summary>
	/// 添加第二张图
	/// </summary>
	/// <param name="picName">Pic name.</param>
	public void AddBackPic(string picName){
		StartCoroutine(LoadImageUtil.LoadHeadImageNoPersistent(_imgBack,picName,null));
		_backPicName = picName.Substring(picName.LastIndexOf('/')+1);
		_backPicName = _backPicName.Substring (0, _backPicName.IndexOf ('.'));
		_imgBack.gameObject.SetActive(true);
	}

	/// <summary>
	/// 检测上传图片是否结束
	/// </summary>
	private void UploadOver(FtpTaskInfo info){
		// _uploadSuccess only turns false here, so one failure between the two uploads marks the
		// whole batch as failed.
		_uploadIndex++;

		if (!info.isSuccess) {
			_uploadSuccess = false;
		}
		// For example, if the first upload succeeds and the second fails, the count reaches 2 with
		// _uploadSuccess false. Both values are reset and the user must submit again.
		if (_uploadIndex >= 2) {
			if (!_uploadSuccess) {
				_uploadIndex = 0;
				_uploadSuccess = true;
				BaseManager<TipsMgr>.GetInstance ().ShowOneBtnTip ("图片上传失败,请重新上传",E_TIP_TITLE.TIP,null,"确定");

				return;
			}
			_uploadIndex = 0;
			// The form texts are read below, when the uploads finish, not when btnSure was
			// pressed.
			BaseManager<SDKManager>.GetInstance ().ShowOrHideWaitPanel (true,"提交中");
			//发送实名认证请求
			BaseManager<BankMgr>.GetInstance().SendCTL_RealNameMsg(GetControl<InputField>("inputName").text,GetControl<InputField>("inputNum").text,GetControl<Text>("txtBorn").text,_frontPicName,_backPicName);
		}
	}
}
