/*
 * One row of the full ranking list, with call and message buttons. It shows the name, price per
 * minute, explanation, a call-state icon, and a head image that fades in once downloaded.
 * RankingPanel's scroll view reuses rows and calls UpdateInfo with each new user. For that reason
 * the method stops the loading started for the previous user, and the download callback drops
 * results for any other user. The buttons act on whichever user the row was last given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserItem : CustomMonoBehaviour
{
	private Button _btnItem;
	private Button _btnCall;
	private Image _btnCallImage;
	private Button _btnMsg;
	private Text _txtName;
    private Text _txtMoney;
	private Text _txtInformation;
	private Image _imgHead;
    private Image _imgMoney;
	private UserItemInfo _userItemInfo;
    private int _alphaChangeSpeed = 5;
    private Coroutine _headCor;

	void Awake()
	{
		_btnItem = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnItem");
		_btnCall = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnCall");
		_btnMsg = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnMsg");
	    // The call button's own image is kept so its sprite can show the user's state.
	    _btnCallImage = _btnCall.GetComponent<Image>();
        _btnItem.onClick.AddListener(BtnClickItem);
		_btnCall.onClick.AddListener(BtnClickCall);
		_btnMsg.onClick.AddListener(BtnClickMsg);

		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtName");
	    _txtMoney = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtMoney");
		_txtInformation = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtInformation");
		_imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgHead");
        _imgMoney = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgBk2");

	}

	public void UpdateInfo(UserItemInfo info)
	{
		StopAllCoroutines();
		// Head coroutines run on GlobalMonoMgr, so they are stopped there as well as here.
		BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_headCor);

		_userItemInfo = info;

		_txtName.text = _userItemInfo.userName;
	    _txtMoney.text = _userItemInfo.money + "虾米/分钟";
		_txtInformation.text = _userItemInfo.userExplain;
        // _imgMoney shows only for businessman users.
        _imgMoney.gameObject.SetActive(info.userType == (int)E_USER_TYPE.BUSINESSMAN);
		_imgHead.color = new Color(1, 1, 1, 0);

		//设置对端的状态
		switch (info.userState)
		{
			case (int)E_USER_STATE.ONLINE_STATE:
 				_btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/free");
                break;
			case (int)E_USER_STATE.CALLING_STATE:
                _btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/calling");
                break;
			case (int)E_USER_STATE.BUSY_STATE:
			case (int)E_USER_STATE.ANSWER_STATE:
                _btnCallImage.overrideSprite = Resources.Load<Sprite>("UIRes/CallState/busy");
                break;
		}

		// An empty head path skips the download, so the head stays transparent at alpha 0.
		if (_userItemInfo.userHead != string.Empty)
		{
			BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_userItemInfo.userID, _userItemInfo.userHead, DownLoadOver, true);
		}
	}

	public void ResetInfo()
	{
		_txtName.text = string.Empty;
		_txtInformation.text = string.Empty;
	    _txtMoney.text = string.Empty;
		_imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
		// Unlike UpdateInfo, this also restores the default head sprite, which stays transparent.
		_imgHead.color = new Color(1, 1, 1, 0);
	}

	public void BtnClickItem()
	{
        var userInfoPanel = BaseManager<UIManager>.GetInstance().ShowPanel<UserInfoPanel>("UserInfoPanel");
        userInfoPanel.InitInfo(_userItemInfo);
    }

    public void BtnClickCall()
    {
        BaseManager<VideoChatMgr>.GetInstance().CallUser(_userItemInfo);
    }

    public void BtnClickMsg()
    {
        BaseManager<ChatMgr>.GetInstance().SendMsgToUser(_userItemInfo.userID, _userItemInfo.userName, _userItemInfo.userHead);
    }

	public void DownLoadOver(FtpTaskInfo info)
	{
		// Drops results for another user or for an inactive row, so a reused row does not show a
		// stale head.
		if (info.userID != _userItemInfo.userID || !gameObject.activeSelf)
			return;
		if (info.isSuccess)
		{
			_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead,info.savePath,SetImgOver));
		}
	}

	private void SetImgOver()
	{
		// Replaces the load coroutine's handle with the fade's, so the next UpdateInfo stops the
		// fade.
		_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(ChangeImgAlpha());
	}

	IEnumerator ChangeImgAlpha()
	{
		float alpha = _imgHead.color.a;
		// At speed 5 the fade lasts about 0.2 seconds, and the last step can overshoot 1.
		while (alpha < 1.0f)
		{
			alpha += Time.deltaTime * _alphaChangeSpeed;
			_imgHead.color = new Color(1, 1, 1, alpha);
			yield return 1;
		}
	}
}
