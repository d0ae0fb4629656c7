/*
 * One small user head on a ranking card. It shows a shortened name joined with the user's
 * explanation, a per-minute price for businessman users, and a head image that fades in after
 * download. UpdateInfo stops earlier loading, hides the image by zeroing its alpha and queues a
 * download. The download callback loads the image and then starts a fade, both on GlobalMonoMgr,
 * and _headCor holds whichever of the two started last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserHead : CustomMonoBehaviour
{
	private Text _txtName;
	private Button _btnHead;
	private Image _imgHead;
    private Text _txtMoney;
    private UserItemInfo _userInfo;
    private int _alphaChangeSpeed = 5;
    private Coroutine _headCor;

	void Awake()
	{
		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtName");
	    _txtMoney = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtMoney");
        _btnHead = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnHead");
		_imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgHead");
		_btnHead.onClick.AddListener(ShowAnchorInfo);
    }

    private void ShowAnchorInfo()
    {
        var userInfoPanel = BaseManager<UIManager>.GetInstance().ShowPanel<UserInfoPanel>("UserInfoPanel");
        userInfoPanel.InitInfo(_userInfo);
    }

    public void UpdateInfo(UserItemInfo info)
	{
		StopAllCoroutines();
		BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_headCor);

		_userInfo = info;
		_txtName.text = info.userName + ":" + info.userExplain;
	    
        // The combined text is cut to ten characters, so a 14-character name and explanation shows
        // only its first ten.
        if (_txtName.text.Length > 10)
        {
            _txtName.text = _txtName.text.Substring(0, 10);
        }

	    _txtMoney.gameObject.SetActive(info.userType == (int) E_USER_TYPE.BUSINESSMAN);
        _txtMoney.text = info.money + "虾米/每分钟";
        // Alpha 0 hides the old or default image until the new one fades in.
        _imgHead.color = new Color(1, 1, 1, 0);

		if (!info.userHead.Equals(string.Empty))
		{
			BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_userInfo.userID,_userInfo.userHead,DownLoadOver,true);
		}
	}

	private void DownLoadOver(FtpTaskInfo info)
	{
		// Ignores downloads for a user this head no longer shows.
		if (info.userID != _userInfo.userID)
			return;
		if (info.isSuccess && gameObject.activeSelf)
		{
			_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath,SetImgOver));
		}
	}

	private void SetImgOver()
	{
		_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(ChangeImgAlpha());
	}

	IEnumerator ChangeImgAlpha()
	{
		float alpha = _imgHead.color.a;
		// At speed 5 the fade from 0 to 1 takes about 0.2 seconds.
		while (alpha < 1.0f)
		{
			alpha += Time.deltaTime * _alphaChangeSpeed;
			_imgHead.color = new Color(1, 1, 1, alpha);
			yield return 1;
		}
	}
}
