/*
 * Drives one entry in the chat list. Awake finds the child widgets and wires the clicks, then
 * InitInfo(XmlNode) fills the entry from a conversation node. A userID of 1 marks the
 * system-message entry: it shows the latest system message and pushes the node to SystemMsgPanel.
 * Any other ID shows a name and a placeholder text and starts a head download. Clicking opens
 * either the system panel or SendMsgPanel with the same node, and the red-dot state is mirrored
 * into PlayerPrefMgr under the entry's user ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using UnityEngine.Events;
/// <summary>
/// 聊天列表对象挂载的脚本
/// </summary>
public class MsgItem : MonoBehaviour
{
    //昵称
    private Text _txtName;
    //内容
    private Text _txtContent;
    //头像
    private Image _imgHead;
    //删除按钮
    private Button _btnDel;

    //红点提示
    private Image _imgTip;

    //UserID
    private int _userID = -1;

    /// <summary>
    /// 这条消息的xml结点 用来 点击这条消息后 
    /// 打开相应的隐私聊天面板
    /// </summary>
    private XmlNode _xmlNode;

    //是否初始化了
    private bool isInit = false;

    // Use this for initialization
    void Awake()
    {
        InitInfo();
    }

    //新版聊天 处理头像等的初始化
    private void InitInfo()
    {
        // Both Awake and InitInfo(XmlNode) call this, so the guard keeps the listeners from being
        // added twice, which would make one click fire its handler twice.
        if (!isInit)
        {
            isInit = true;
            _txtName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtName");
            _txtContent = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtContent");
            _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgHead");
            _btnDel = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnDel");
            _imgTip = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgTip");
            _btnDel.onClick.AddListener(ClickDelBtn);
            this.gameObject.GetComponent<Button>().onClick.AddListener(ClickItem);
            // Both controls start hidden; ShowOrHideTip also calls DelNewChat, here with _userID
            // still at its initial -1.
            ShowOrHideDel(false);
            ShowOrHideTip(false);

            //增加头像的点击事件
            Button btnHead = _imgHead.GetComponent<Button>();
            // The head picture only opens the user profile when its object carries a Button.
            if (btnHead != null)
            {
                btnHead.onClick.AddListener(ClickHead);
            }
        }
    }

    /// <summary>
    /// 点击头像触发的方法
    /// </summary>
    private void ClickHead()
    {
        // -1 means no node has been applied yet, so there is no user to look up.
        if (_userID == -1)
        {
            return;
        }
        BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_userID);
    }

    /// <summary>
    /// 显示系统消息的Item
    /// </summary>
    public void InitNoticeItem()
    {
        // 1 is the ID that ClickItem and InitInfo treat as the system-message entry.
        _userID = 1;
    }

    /// <summary>
    /// 控制删除按钮的显隐
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowOrHideDel(bool isShow)
    {
        _btnDel.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 控制 红点提示的 显 隐 并将其记录到数组中
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowOrHideTip(bool isShow)
    {
        // The red dot and the PlayerPrefMgr record are changed together here, so callers should
        // toggle the tip only through this method to keep them in step.
        if (isShow)
        {
            //将消息记录到 数组中
            BaseManager<PlayerPrefMgr>.GetInstance().AddNewChat(_userID);
        }
        else
        {
            //将消息从数组中移除
            BaseManager<PlayerPrefMgr>.GetInstance().DelNewChat(_userID);
        }
        _imgTip.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 点击删除按钮 做的处理
    /// </summary>
    private void ClickDelBtn()
    {
        BaseManager<ChatMgr>.GetInstance().DeleteUserChat(_userID, _xmlNode);
    }

    /// <summary>
    /// 点击 item 执行的 方法
    /// </summary>
    private void ClickItem()
    {
        //消除红点提示
        ShowOrHideTip(false);
        //如果 是 系统 消息
        if (_userID == 1)
        {
            // With no node, or a node without messages, only a centre tip is shown and the system
            // panel stays closed.
            if (_xmlNode == null)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("暂无消息");
                return;
            }
            XmlNodeList nodeList = BaseManager<ChatMgr>.GetInstance().GetMsgInfos(_xmlNode);
            if (nodeList.Count == 0)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("暂无消息");
                return;
            }
            // The panel's rows were already built when InitInfo called SystemMsgPanel.UpdateInfo,
            // so here it only has to be shown.
            BaseManager<UIManager>.GetInstance().ShowPanel("SystemMsgPanel");
        }
        else //进入 隐私 聊天
        {
            //获取聊天面板对象
            SendMsgPanel sendMsgPanel = BaseManager<UIManager>.GetInstance().ShowPanel<SendMsgPanel>("SendMsgPanel");
            //通知聊天面板初始化 自身信息
            sendMsgPanel.InitInfo(_xmlNode);
        }
    }

    /// <summary>
    /// 初始化显示 的信息
    /// 用户Item
    /// </summary>
    /// <param name="node"></param>
    public void InitInfo(XmlNode node)
    {
        // Runs the one-time lookup first, so the widget fields exist even if this is called before
        // Awake, for example on an object that is still inactive.
        InitInfo();
        _xmlNode = node;
        if (_xmlNode == null)
        {
            Debug.Log("_xmlNode为空");
        }
        // The node must carry userID, and for non-system users also userName and userHead;
        // int.Parse throws if userID is not an integer.
        _userID = int.Parse(node.Attributes["userID"].Value);
        //如果不是系统消息
        if (_userID != 1)
        {
            _txtName.text = node.Attributes["userName"].Value;
            _txtContent.text = "<私密消息>";
            //显示头像
            string headPath = node.Attributes["userHead"].Value;
            // The callback can arrive after this entry has been given another node, which is why
            // DownOverCallBack compares user IDs.
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_userID, headPath, DownOverCallBack, true);
        }
        else//系统消息
        {
            //获取消息列表
            XmlNodeList list = BaseManager<ChatMgr>.GetInstance().GetMsgInfos(node);
            if (list == null)
            {
                Debug.Log("list为空");
            }
            //初始化为空
            if (list.Count == 0)
            {
                _txtContent.text = "暂无";
            }
            else
            {
                // The last node in the list is shown as the latest; with three messages this reads
                // index 2.
                _txtContent.text = list[list.Count - 1].Attributes["msgContent"].Value;
            }
            //告诉聊天面板需要刷新内容
            SystemMsgPanel systemMsgPanel = BaseManager<UIManager>.GetInstance().GetPanel<SystemMsgPanel>("SystemMsgPanel");
            // The panel is refreshed even while it is hidden, so it is up to date when ClickItem
            // opens it.
            systemMsgPanel.UpdateInfo(node);
        }
    }

    /// <summary>
    /// Drops the node and puts back the default head sprite, so a previous user's picture does not
    /// remain on the entry.
    /// </summary>
    public void ResetInfo()
    {
        _xmlNode = null;
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
    }

    //头像 下载完成回调
    private void DownOverCallBack(FtpTaskInfo info)
    {
        //不是当前用户的头像 则返回
        if (_userID != info.userID)
        {
            // Ignores downloads that belong to a user this entry no longer shows.
            return;
        }
        //不成功 则返回
        if (!info.isSuccess)
        {
            // Failed downloads leave the current sprite in place; the image load runs on
            // GlobalMonoMgr instead of on this entry.
            return;
        }
        //显示图片
        BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath));
    }
}
