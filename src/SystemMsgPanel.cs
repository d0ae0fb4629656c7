/*
 * Shows system messages. SystemMsgItem draws one message row whose background grows with its text.
 * SystemMsgPanel lays out the rows for a node's messages in a coroutine that adds one row per
 * frame: it reuses the rows it already has, takes more from the pool, returns any left over, then
 * sets the content height and scroll offset. The edit toggle shows the delete buttons on every
 * row; it is blocked while a layout runs and turned off on hide or when the list becomes empty.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One row in the system-message list; SystemMsgPanel gets it from the "Chat" pool and places it by
/// the height GetItemH reports.
/// </summary>
public class SystemMsgItem : MonoBehaviour
{
    /// <summary>
    /// 底图一开始的高度
    /// </summary>
    private const int BASE_H = 150;

    //时间
    private Text _txtTime;
    //内容 
    private Text _txtContent;
    //删除按钮
    private Button _btnDel;
    //底图
    private Image _imgBk;
    /// <summary>
    /// 消息内容的对象
    /// </summary>
    private XmlNode _msgNode;

    /// <summary>
    /// The delete button starts hidden; the panel shows it later depending on its edit state.
    /// </summary>
    void Awake()
    {
        _txtTime = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtTime");
        _txtContent = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtContent");
        _imgBk = this.gameObject.GetComponent<Image>();
        _btnDel = GlobalUtil.GetChildGameObjectComponent<Button>(this.gameObject, "btnDel");
        _btnDel.onClick.AddListener(DelMsg);
        ShowDelBtn(false);
    }

    /// <summary>
    /// 删除消息
    /// </summary>
    private void DelMsg()
    {
        // Only asks ChatMgr to remove the node; this row does not refresh the list itself.
        BaseManager<ChatMgr>.GetInstance().RemoveSystemNode(_msgNode);
    }

    //显示 信息
    public void InitInfo(XmlNode node)
    {
        _msgNode = node;
        // sendTime is stored as text and parsed to a long, which throws if it is not a number.
        long time =long.Parse( node.Attributes["sendTime"].Value);
        _txtTime.text = SystemUtil.GetYMD(time);

        // The background height is BASE_H plus the text's preferred height minus one font size, so
        // extra lines of text add height. With fontSize 30 and a preferred height of 90 it becomes
        // 150 + 60 = 210.
        _txtContent.text = node.Attributes["msgContent"].Value;
        //根据 文本高度 设置高度
        _imgBk.rectTransform.sizeDelta = new Vector2(_imgBk.rectTransform.sizeDelta.x, BASE_H + 
            _txtContent.preferredHeight - _txtContent.fontSize);
    }

    /// <summary>
    /// 显示删除按钮
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowDelBtn(bool isShow)
    {
        _btnDel.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 获取 项目 的 高度
    /// </summary>
    /// <returns></returns>
    public int GetItemH()
    {
        // Adds 10 as a gap between rows, and the int cast drops any fraction; a background of 210
        // gives 220.
        return (int)(_imgBk.rectTransform.sizeDelta.y + 10);
    }
}

/// <summary>
/// 系统消息面板
/// </summary>
public class SystemMsgPanel : MyBasePanel
{
    //更新消息
    private XmlNode _msgNode;
    //容器
    private RectTransform _rootContent;

    /// <summary>
    /// 容器的高度 高了 显示的时候 进行滚动
    /// </summary>
    float _viewH;

    /// <summary>
    /// 是否正在更新消息
    /// </summary>
    private bool _isUpdate;

    /// <summary>
    /// 存储显示的 item 对象
    /// </summary>
    private List<SystemMsgItem> _msgList = new List<SystemMsgItem>();

    /// <summary>
    /// 是否是编辑状态
    /// </summary>
    private bool _isEditor;

    /// <summary>
    /// 创建item的协程
    /// </summary>
    private Coroutine _coroutine;

    public SystemMsgPanel() : base()
    { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

        //查找 容器
        _rootContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Content");
        // Here the scroll threshold is just the screen height.
        _viewH = Screen.height;
        HideMe();
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        // Edit is ignored while a layout runs, because the coroutine reads _isEditor for each row
        // as it builds it.
        if (control.name == "btnEdit")
        {
            //更新中 不能修改
            if (_isUpdate)
            {
                return;
            }
            //编辑状态反向
            _isEditor = !_isEditor;
            ChangeEdit();
        }
    }

    /// <summary>
    /// 修改编辑状态
    /// </summary>
    private void ChangeEdit()
    {
        //切换字体
        GetControl<Text>("txtEdit").text = _isEditor ? "完成" : "编辑";
        //所有的item 都需要 显示 删除按钮
        for (int i = 0; i < _msgList.Count; i++)
        {
            _msgList[i].ShowDelBtn(_isEditor);
        }
    }

    public override void HideMe()
    {
        base.HideMe();
        //关闭时 将编辑状态回滚
        if (_isEditor)
        {
            // Closing the panel always leaves it out of edit mode, with the delete buttons hidden
            // again.
            _isEditor = false;
            ChangeEdit();
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="node"></param>
    public void UpdateInfo(XmlNode node)
    {
        // The node is kept in a field because the coroutine reads it instead of taking a
        // parameter.
        _msgNode = node;

        // A layout already running is stopped first so two coroutines never place rows at the same
        // time; the new run reuses whatever rows are already in _msgList.
        if (_coroutine != null)
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_coroutine);
            _coroutine = null;
        }

        // The coroutine is hosted on GlobalMonoMgr, so it can run while this panel's object is
        // hidden, as it is when MsgItem calls UpdateInfo.
        _coroutine = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// 更新消息
    /// </summary>
    private IEnumerator UpdateInfo()
    {
        _isUpdate = true;
        XmlNodeList list = BaseManager<ChatMgr>.GetInstance().GetMsgInfos(_msgNode);

        // Rows start 25 below the top. With rows of 220 and 180, they sit at -25 and -245, and the
        // content height ends at 425.
        float rootContentH = 25;
        int tempIndex = 0;
        foreach (XmlNode msgNode in list)
        {
            //够用直接显示
            if (tempIndex < _msgList.Count)
            {
                (_msgList[tempIndex].transform as RectTransform).anchoredPosition3D = new Vector3(0, -rootContentH);
                // Existing rows are reused in order and refilled, so a refresh only creates rows
                // beyond the current count.
                _msgList[tempIndex].InitInfo(msgNode);
                _msgList[tempIndex].ShowDelBtn(_isEditor);
                rootContentH += _msgList[tempIndex].GetItemH();
                yield return 1;
            }
            else//不够 需要创建
            {
                // New rows come from the "Chat" pool and are added to _msgList, which the edit
                // toggle and the cleanup below rely on.
                SystemMsgItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Chat", "SystemMsgItem").GetComponent<SystemMsgItem>();
                item.transform.SetParent(_rootContent);
                item.transform.localScale = Vector3.one;
                (item.transform as RectTransform).anchoredPosition3D = new Vector3(0, -rootContentH);
                item.InitInfo(msgNode);
                item.ShowDelBtn(_isEditor);
                _msgList.Add(item);
                rootContentH += item.GetItemH();
                yield return 1;
            }
            // When the loop ends, tempIndex equals the message count, and every row from that
            // index on is surplus.
            tempIndex++;
        }

        //删除多余的
        List<SystemMsgItem> waitDelList = new List<SystemMsgItem>();
        // Surplus rows are gathered first and removed afterwards; with 5 rows and 3 messages, rows
        // 3 and 4 go back to the pool.
        while (tempIndex < _msgList.Count)
        {
            waitDelList.Add(_msgList[tempIndex]);
            tempIndex++;
        }
        for (int i = 0; i < waitDelList.Count; i++)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Chat", waitDelList[i].gameObject);
            _msgList.Remove(waitDelList[i]);
        }

        _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, rootContentH);
        //根据 容器 和 当前面板 的大小 确定 偏移值
        if (_rootContent.sizeDelta.y > _viewH)
        {
            // Same scroll rule as the private chat panel: content taller than the screen is moved
            // up by the extra height.
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, _rootContent.sizeDelta.y - _viewH);
        }
        else
        {
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, 0);
        }
        // The flag is cleared only when a run finishes; a run stopped by UpdateInfo leaves it set
        // until the replacement run ends.
        _isUpdate = false;

        //没有消息了，就不能编辑
        if (_msgList.Count==0 && _isEditor)
        {
            // Edit mode is turned off when no rows remain, since there is nothing left to delete.
            _isEditor = false;
            ChangeEdit();
        }
    }
}
