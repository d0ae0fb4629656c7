/*
 * A pooled row for one pending friend request. It shows the requester's name and head image, opens
 * their profile when the row is clicked, and has accept and reject buttons. Accepting only sends
 * the answer; the entry leaves waitCheckMap when FriendMgr handles the LTC_AddFriendMsg reply.
 * Rejecting goes through RemoveWaitFriend, which removes the entry at once and refreshes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendAddItem : MonoBehaviour
{
	private Button _btnMe;
	private Text _txtName;
	private Image _imgHead;
	private Button _btnPass;
	private Button _btnNotPass;
	
	private FriendInfo _friendInfo;
	private Coroutine _headCor;

	void Awake()
	{
		_btnMe = this.GetComponent<Button>();
		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtName");
		_imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgHead");
		_btnPass = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnPass");
		_btnNotPass = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnNotPass");
		_btnPass.onClick.AddListener(ClickPass);
		_btnNotPass.onClick.AddListener(ClickNotPass);
		_btnMe.onClick.AddListener(ClickShowInfo);
	}

	public void InitInfo(FriendInfo info)
	{
		BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_headCor);
		_friendInfo = info;
		_txtName.text = _friendInfo.friendName;
		// Rows are reused, so the head is reset to the default sprite before any new download is
		// queued; an empty friendHead keeps the default.
		_imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
		if (_friendInfo.friendHead != string.Empty)
		{
			BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_friendInfo.friendID, _friendInfo.friendHead, DownOver, true);
		}
	}

	private void ClickShowInfo()
	{
		BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_friendInfo.friendID);
	}

	private void DownOver(FtpTaskInfo info)
	{
		// A download for an earlier occupant of this reused row is ignored. If the row moved from
		// id 5 to id 9, a finished task for 5 fails the userID check.
		if (!info.isSuccess || info.userID != _friendInfo.friendID)
			return;
		_headCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath, null));	
	}

	private void ClickPass()
	{
		BaseManager<FriendMgr>.GetInstance().SendCTL_CheckAddFriendMsg(_friendInfo.friendID, true);
	}
	
	private void ClickNotPass()
	{
		BaseManager<FriendMgr>.GetInstance().RemoveWaitFriend(_friendInfo.friendID);
	}

}
