/*
 * Message panel with two views: a list of chat conversations (type 1) and the video-chat record
 * view (type 2), switched with the togMsg and togVideo toggles. InitPanel reloads ChatMgr's XML
 * history and builds one pooled MsgItem row per conversation. After that, ChatMgr calls
 * AddUserChatItem and RemoveItem to keep the rows in step with later changes. Conversation 1 is
 * shown in the fixed notice item rather than in the list. Video-chat order data from BillMgr is
 * passed straight to VideoChatInfoPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;


public class MessagePanel : MyBasePanel
{
    /// <summary>
    /// Row n is placed at y = -165 * n, and the content is 165 * count tall.
    /// </summary>
    private const int POS_H = 165;

    private MsgItem _noticeItem;
    private RectTransform _rootContent;
    private RectTransform _msgRoot;
    private VideoChatInfoPanel _videoChatRoot;
    private Text _txtEdit;

    /// <summary>
    /// In edit mode every row shows a delete button, including rows added while edit mode is on.
    /// </summary>
    private bool _isEdit;

    private Dictionary<int, MsgItem> _msgItems = new Dictionary<int, MsgItem>();
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _msgRoot = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "MessageRoot");
        _videoChatRoot = GlobalUtil.GetChildGameObjectComponent<VideoChatInfoPanel>(this.gameObject, "VideoChatRoot");
        _videoChatRoot.Init();
        _videoChatRoot.ShowOrHide(false);

        _rootContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Content");
        _noticeItem = GlobalUtil.GetChildGameObjectComponent<MsgItem>(this.gameObject, "NoticeMsgItem");
        _noticeItem.InitNoticeItem();

        this.GetControl<Button>("btnEdit").onClick.AddListener(BtnClick);
        _txtEdit = this.GetControl<Text>("txtEdit");
        this.SetCoverPanel(true);
        this.ShowOrHideNewMsg(BaseManager<PlayerPrefMgr>.GetInstance().GetIsNewChat());
        this.HideMe();
    }


    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "togVideo")
        {
            this.ChangeType(2);
        }
        else if(control.name == "togMsg")
        {
            this.ChangeType(1);
        }
    }

    private void ChangeType(int type)
    {
        this.GetControl<Toggle>("togMsg").isOn = type == 1;
        this.GetControl<Toggle>("togVideo").isOn = type == 2;
        _msgRoot.gameObject.SetActive(type == 1);
        _videoChatRoot.ShowOrHide(type == 2);
    }

    public override void HideMe()
    {
        base.HideMe();

        // Edit mode is left on hide, so the panel reopens on the conversation tab with the delete
        // buttons hidden.
        if (_isEdit)
        {
            this.ClickEditMsg();
        }

        this.ChangeType(1);
    }

    private void BtnClick()
    {
        // Edit mode can be entered only when at least one conversation row exists; the notice item
        // does not count.
        if (_msgItems.Count == 0)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("没有消息");
            return; 
        }

        this.ClickEditMsg();
    }

    public void ShowOrHideNewMsg(bool isNew)
    { 
        this.GetControl<Image>("imgNewTip").gameObject.SetActive(isNew);
    }

    /// <summary>
    /// 点击编辑消息，点击删除消息用户
    /// </summary>
    private void ClickEditMsg()
    {
        // The label is chosen from the state before the flip, so entering edit mode shows 完成 and
        // leaving it shows 编辑.
        _txtEdit.text = _isEdit ? "编辑" : "完成";
        _isEdit = !_isEdit;
        foreach (MsgItem item in _msgItems.Values)
        {
            item.ShowOrHideDel(_isEdit);
        }
    }


    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitPanel()
    {
        // ClearInfo must run before InitChatInfo so that the rows and ChatMgr's map are emptied
        // before the file is read again.
        BaseManager<ChatMgr>.GetInstance().ClearInfo();
        BaseManager<ChatMgr>.GetInstance().InitChatInfo();
        foreach(var infoKey in BaseManager<ChatMgr>.GetInstance().userChatInfos.Keys)
        {
            // Each row's new-message tip comes from PlayerPrefMgr.
            AddUserChatItem(infoKey, BaseManager<ChatMgr>.GetInstance().userChatInfos[infoKey], BaseManager<PlayerPrefMgr>.GetInstance().GetIsNewChat(infoKey));
        }

        UpdateNoMsg();
    }

    public void SetOrderIDs(List<string> ids)
    {
        _videoChatRoot.SetOrderIDs(ids);
    }

    public void AddNewOrder(List<VideoChatInfoNew> list)
    {
        _videoChatRoot.AddNewOrder(list);
    }

    /// <summary>
    /// 添加用户聊天物体，不主动添加消息
    /// </summary>
    public void AddUserChatItem(int userID, XmlNode node, bool isNew = true)
    {
        if(node == null)
        {
            return;
        }

        // The notice item is looked up again in case this runs before InitPanelInfo has set it.
        if (_noticeItem == null)
        {
            _noticeItem = GlobalUtil.GetChildGameObjectComponent<MsgItem>(this.gameObject, "NoticeMsgItem");
        }

        // 判断是否是通知信息
        if (userID == 1)
        {
            _noticeItem.InitInfo(node);
            _noticeItem.ShowOrHideTip(isNew);
            return;
        }

        // Only an unknown userID creates a row; for a known one, just the tip and the delete
        // button are updated.
        if(!_msgItems.ContainsKey(userID))
        {// 添加一个子物体
            MsgItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Chat", "MsgItem").GetComponent< MsgItem>();
            if (item == null) Debug.Log("消息对象为空");
            item.InitInfo(node);
            item.transform.SetParent(_rootContent);
            _msgItems.Add(userID, item);
            (item.transform as RectTransform).anchoredPosition = Vector3.down * (_msgItems.Count - 1) * POS_H;
            item.transform.localScale = Vector3.one;
            _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, POS_H * _msgItems.Count);
            _rootContent.localPosition = Vector3.zero;
        }

        _msgItems[userID].ShowOrHideTip(isNew);
        _msgItems[userID].ShowOrHideDel(_isEdit);
        UpdateNoMsg();
    }

    /// <summary>
    /// 当删除时，直接删除了消息item
    /// </summary>
    public void RemoveItem(int userID)
    {
        if (_msgItems.ContainsKey(userID))
        {
            _msgItems[userID].ResetInfo();
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Chat", _msgItems[userID].gameObject);
            _msgItems.Remove(userID);
        }

        // 移动聊天消息坐标
        int index = 0;
        // After a removal, the remaining rows are packed again from y = 0 in the dictionary's
        // enumeration order, so no gap is left.
        foreach (MsgItem item in _msgItems.Values)
        {
            item.transform.localPosition = Vector3.down * index * POS_H;
            index++;
        }

        _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, POS_H * _msgItems.Count);
        _rootContent.localPosition = Vector3.zero;


        // Removing the last row while editing leaves edit mode.
        if (_msgItems.Count == 0 && _isEdit)
        {
            this.ClickEditMsg();
        }

        UpdateNoMsg();
    }

    public void UpdateNoMsg()
    {
        // Shows the no-messages text when the list is empty; the notice item is not counted.
        this.GetControl<Text>("txtNoMsg").gameObject.SetActive(_msgItems.Count == 0);
    }
}
