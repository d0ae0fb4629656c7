/*
 * Shows one chat bubble. InitInfo fills the time and text from a stored Msg XML node, starts a
 * head-image download, and sizes the bubble to fit the text; it also records the row height that
 * GetItemH reports. InitInfo adds to the current height, so a pooled instance must be returned to
 * its base state with ResetInfo before reuse. Clicking the head requests the profile of any user
 * other than the logged-in one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;


public class ChatInfoItem : MonoBehaviour
{
    private const int IMG_TXT_BK_H = 111; // 图片对话框高
    private const int IMG_TXT_BK_W = 60;
    private const int MAX_W = 740;

    private Image _imgTxtBk;
    private Text _txtContent;
    private Image _imgHead;
    private Button _btnHead;
    private Text _txtTime;

    private int _userID;
    private int _itemH = 256;
    private Coroutine _loadCor;

    void Awake()
    {
        _imgTxtBk = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgTxtBk");
        _txtContent = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtContent");
        _txtTime = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtTime");
        _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgHead");
        _btnHead = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "imgKuang");
        _btnHead.onClick.AddListener(ClickHead);
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    private void ClickHead()
    {
        if (_userID == BaseManager<UserMgr>.GetInstance().mainUserInfo.userID)
        {
            return;
        }
        BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_userID);
    }

    public void InitInfo(XmlNode node, int userID, string headPath)
    {
        this._userID = userID;

        long sendTime = long.Parse(node.Attributes["sendTime"].Value);
        // Other users' times are formatted with SystemUtil.GetYMD, and the logged-in user's own
        // times with GetLocalYMD.
        if (userID != BaseManager<UserMgr>.GetInstance().mainUserInfo.userID)
        {
            _txtTime.text = SystemUtil.GetYMD(sendTime);
        }
        else 
        {
            _txtTime.text = SystemUtil.GetLocalYMD(sendTime);
        }

        _txtContent.text = node.Attributes["msgContent"].Value;

        // An empty headPath skips the download, which leaves the default sprite that ResetInfo
        // sets.
        if (headPath != string.Empty)
        {
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(userID, headPath, new CallBackFtpTask(DownOver), true);
        }

        // 设置对话框大小
        float width = _txtContent.preferredWidth + IMG_TXT_BK_W;
        // Bubble width is the text's preferred width plus 60, capped at 740: text 300 wide gives
        // 360, and text 900 wide gives 740.
        width = width > MAX_W ? MAX_W : width;

        if (this._userID == BaseManager<UserMgr>.GetInstance().mainUserInfo.userID)
        {
            // For the logged-in user's bubbles the text box is narrowed to the capped width minus
            // 60, so long lines wrap at 680.
            _txtContent.rectTransform.sizeDelta = new Vector2(width - IMG_TXT_BK_W, _txtContent.rectTransform.sizeDelta.y);
        }

        _imgTxtBk.rectTransform.sizeDelta = new Vector2(width, IMG_TXT_BK_H + _txtContent.preferredHeight - _txtContent.fontSize);
        // Only the height beyond one font-size line is added to the current row height. With
        // fontSize 30 and preferredHeight 90, the bubble is 171 high and the row is 256 + 60 =
        // 316.
        _itemH = _itemH + (int)(_txtContent.preferredHeight - _txtContent.fontSize);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetInfo()
    {
        _itemH = 256;
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
        if(_loadCor != null)
        {
            // The load coroutine was started on GlobalMonoMgr, so it has to be stopped through
            // GlobalMonoMgr as well.
            BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_loadCor);
            _loadCor =  null;
        }
    }

    private void DownOver(FtpTaskInfo info)
    {
        if (!info.isSuccess)
        {
            return;
        }

        _loadCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath));
    }

    public int GetItemH()
    { 
        return _itemH;
    }
}
