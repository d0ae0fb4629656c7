/*
 * A pooled row for one friend or blacklisted player. It shows the name and head image, opens the
 * profile on click, and has a delete button that panels show only in edit mode. Delete only sends
 * the request; the row disappears when FriendMgr handles the reply and the panel rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoItem : MonoBehaviour
{
	private Image _imgHead;
	private Text _txtName;
	private Button _btnDel;
	private Button _btnLook;

	private FriendInfo _info;
	private Coroutine _headCor;

	void Awake()
	{
		_btnLook = this.GetComponent<Button>();
		_imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgHead");
		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtName");
		_btnDel = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnDel");
		_btnDel.onClick.AddListener(DelFriend);
		_btnLook.onClick.AddListener(ShowUserInfo);
		ShowDelBtn(false);
	}

	private void ShowUserInfo()
	{
		BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_info.friendID);
	}

	private void DelFriend()
	{
		BaseManager<FriendMgr>.GetInstance().SendCTL_DelFriendMsg(_info.friendID);
	}

	public void InitInfo(FriendInfo info)
	{
		// Both this component's coroutines and the head-loading coroutine on GlobalMonoMgr are
		// stopped, so an image for the previous friend cannot finish loading into the reused row.
		StopAllCoroutines();
		BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_headCor);
		_info = info;
		_txtName.text = _info.friendName;
		_imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
		if (_info.friendHead != string.Empty)
		{
			BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_info.friendID, _info.friendHead, DownOver, true);
		}
	}

	public void ShowDelBtn(bool isShow)
	{
		_btnDel.gameObject.SetActive(isShow);
	}

	private void DownOver(FtpTaskInfo info)
	{
		// The result is dropped if the download failed, the row is inactive, or the row now shows
		// a different friend.
		if (!info.isSuccess || !this.gameObject.activeSelf || info.userID != _info.friendID)
			return;
		_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath, null));	
	}
}
