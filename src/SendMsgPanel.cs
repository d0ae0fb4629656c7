/*
 * Runs the private chat panel. InitPanelInfo caches the content root and view height, wires the
 * send button and hides the panel. InitInfo(node) stacks pooled left or right bubbles downward,
 * sets the content height and scrolls to the bottom, and AddChatInfoItme appends one bubble with
 * the same rule. Each hide sends every bubble back to the pool through ClearInfo. Sending checks
 * for empty input, shows a one-time price prompt to non-monthly users, checks the balance, then
 * sends the message to the server and records it in ChatMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 私聊面板脚本
///  （聊天发送消息面板）
/// </summary>
public class SendMsgPanel : MyBasePanel
{
    /// <summary>
    /// 对方Userid 的 xml 结点对象
    /// </summary>
    private XmlNode _xmlNode;

    /// <summary>
    /// 聊天消息的 显示 赋值对象
    /// </summary>
    private RectTransform _rootContent;

    /// <summary>
    /// 聊天时 对方的 userid
    /// </summary>
    private int _userID;

    /// <summary>
    /// 聊天消息存储对象 用于 设置销毁 和 reset
    /// </summary>
    private List<ChatInfoItem> _chatInfoList = new List<ChatInfoItem>();

    /// <summary>
    /// 滑动 到底时 bg 的高
    /// </summary>
    private float _viewH;

    /// <summary>
    /// 是否提示了 续费
    /// </summary>
    private bool _isTipMoney;

    public SendMsgPanel() : base()
    { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _rootContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Content");
        //发送按钮 添加 事件
        GetControl<Button>("btnSend").onClick.AddListener(SendMsg);
        // Hiding also runs ClearInfo, which needs _rootContent from the line above; _viewH is the
        // Scroll View height plus Screen.height.
        HideMe();

        //处理 ScrollView 的显示 将列表对象 放到 显示范围的 最下方
        _viewH = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Scroll View").sizeDelta.y + Screen.height;
    }

    public override void HideMe()
    {
        // Every hide empties the bubble list, so InitInfo must be called again after the panel is
        // shown.
        base.HideMe();
        ClearInfo();
    }

    /// <summary>
    /// 回车 发送
    /// </summary>
    /// <param name="str">输入的文本，但是没有用到</param>
    private void EndEdit(string str)
    {
        SendMsg();
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    private void SendMsg()
    {
        //判空
        if (GetControl<InputField>("inputContent").text == string.Empty)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请输入内容");
            return;
        }

        //包月用户除外 提示价格
        if (!_isTipMoney && BaseManager<UserMgr>.GetInstance().mainUserInfo.userState != (byte)UserStateType.UserState_Month)
        {
            // The flag is set as soon as the prompt appears, whether or not the user confirms, and
            // it is never cleared here, so later sends skip the prompt. Its confirm button calls
            // SendMsgToServer directly.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("每发送一条消息将花费0.1元", E_TIP_TITLE.TIP, SendMsgToServer, null, "发送");
            _isTipMoney = true;
            return;
        }
        SendMsgToServer();
    }

    /// <summary>
    /// 发送消息 至 服务器
    /// </summary>
    private void SendMsgToServer()
    {
        //如果余额不足 则进行充值
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userState != (byte)UserStateType.UserState_Month
            && BaseManager<UserMgr>.GetInstance().mainUserInfo.userMoney < 10)
        {
            // Monthly users skip the balance check; for everyone else a userMoney below 10 opens
            // the recharge prompt and nothing is sent.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("余额不足,前往充值", E_TIP_TITLE.RECHARGE, BaseManager<RechargeMgr>.GetInstance().ShowRechargePanel, null, "充值");
            return;
        }

        //获取 输入的 文本
        string text = GetControl<InputField>("inputContent").text;
        //清空输入
        GetControl<InputField>("inputContent").text = string.Empty;

        #region 发送私聊消息
            //发送私聊消息
        BaseManager<ChatMgr>.GetInstance().SendCTL_ChatMsg(_userID, text);

        //创建 item对象 并且 显示
        ChatInfo chatInfo = new ChatInfo();
        // This method draws no bubble itself; the message only goes into ChatMgr through
        // AddUserInfo below, with the last argument true.
        chatInfo.msgContent = text;
        chatInfo.sendTime = SystemUtil.GetDataTimeLong();

        //修改字典数据
        BaseManager<ChatMgr>.GetInstance().AddUserInfo(_userID, _xmlNode.Attributes["userName"].Value,
            _xmlNode.Attributes["userHead"].Value, new List<ChatInfo>() { chatInfo }, true);
        #endregion
    }

    /// <summary>
    /// 初始化界面显示内容
    /// </summary>
    /// <param name="node"></param>
    public void InitInfo(XmlNode node)
    {
        // The node must carry userID, userName and userHead attributes, and it is kept so that
        // SendMsgToServer can read the name and head later.
        _xmlNode = node;
        _userID = int.Parse(node.Attributes["userID"].Value);
        //初始化昵称
        GetControl<Text>("txtName").text = _xmlNode.Attributes["userName"].Value;
        //获取对方的 头像下载路径
        string headerPath = node.Attributes["userHead"].Value;

        //获取 消息列表
        XmlNodeList nodeList = BaseManager<ChatMgr>.GetInstance().GetMsgInfos(_xmlNode);


        //显示数据
        //先 申请数据 当前 最下 的高度
        string strName = string.Empty;
        // childH is the running total of bubble heights, and each bubble is placed at -childH.
        // With heights of 120 and 80 the bubbles sit at 0 and -120, and the content ends up 200
        // high.
        float childH = 0;
        bool isSelf = false;
        foreach (XmlNode msgNode in nodeList)
        {
            // isSelf "1" picks the right-side prefab with the local user's ID and head; any other
            // value picks the left side with the other user's.
            isSelf = msgNode.Attributes["isSelf"].Value == "1";
            strName = isSelf ? "ChatRightInfo" : "ChatLeftInfo";
            // Bubbles come from the "Chat" pool, and ClearInfo hands them back to it.
            ChatInfoItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Chat", strName).GetComponent<ChatInfoItem>();
            item.transform.SetParent(_rootContent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, -childH);
            //自己的userID
            item.InitInfo(msgNode, 
                isSelf ? BaseManager<UserMgr>.GetInstance().mainUserInfo.userID : _userID,
                isSelf ? BaseManager<UserMgr>.GetInstance().mainUserInfo.userHead : headerPath);

            //存储对象
            _chatInfoList.Add(item);
            childH += item.GetItemH();
        }

        _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, childH);
        // Content taller than _viewH is moved up by the extra height so the newest bubble is at
        // the bottom. With content 2000 and _viewH 1800, y becomes 200; shorter content stays at
        // 0.
        if (_rootContent.sizeDelta.y>_viewH)
        {
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, _rootContent.sizeDelta.y - _viewH);
        }
        else
        {
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, 0);
        }
    }

    /// <summary>
    /// 打开 重置对话框显示信息
    /// </summary>
    private void ClearInfo()
    {
        //删除对列中的内容
        for (int i = 0; i < _chatInfoList.Count; i++)
        {
            // Each bubble is reset before it goes back to the pool, so a reused bubble starts with
            // no old data.
            _chatInfoList[i].ResetInfo();
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Chat", _chatInfoList[i].gameObject);
        }
        _chatInfoList.Clear();
        // With _userID at 0, AddChatInfoItme rejects any incoming message whose userID is not 0
        // until InitInfo runs again, but it still accepts isSelf messages.
        _userID = 0;
        // AddChatInfoItme takes its starting offset from this height, so it has to go back to 0
        // along with the list.
        _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, 0);
    }

    /// <summary>
    /// 添加指定信息至当前的聊天框
    /// </summary>
    /// <param name="userID"></param>
    /// <param name="headPath"></param>
    /// <param name="node"></param>
    /// <param name="isSelf"></param>
    /// <returns></returns>
    public bool AddChatInfoItme(int userID,string headPath,XmlNode node,bool isSelf)
    {
        //不是当前聊天对象 则不添加
        if (_userID != userID && !isSelf)
        {
            // Messages marked isSelf are added whatever userID is passed in.
            return false;
        }
        //先 申请数据 当前 最下 的高度
        float childH = _rootContent.sizeDelta.y;
        // Starting from the current content height puts the new bubble directly under the last
        // one, because that height is always the sum that InitInfo or earlier appends left.
        string strName = isSelf ? "ChatRightInfo" : "ChatLeftInfo";
        ChatInfoItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Chat", strName).GetComponent<ChatInfoItem>();
        item.transform.SetParent(_rootContent);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(0, -childH);
        //自己的userID
        item.InitInfo(node, 
            isSelf ? BaseManager<UserMgr>.GetInstance().mainUserInfo.userID : userID,
            isSelf ? BaseManager<UserMgr>.GetInstance().mainUserInfo.userHead : headPath);

        //存储对象
        _chatInfoList.Add(item);
        childH += item.GetItemH();

        //赋值高度
        _rootContent.sizeDelta = new Vector2(_rootContent.sizeDelta.x, childH);
        // The same scroll-to-bottom rule as InitInfo, applied after the height has grown.
        if (_rootContent.sizeDelta.y > _viewH)
        {
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, _rootContent.sizeDelta.y - _viewH);
        }
        else
        {
            _rootContent.localPosition = new Vector3(_rootContent.localPosition.x, 0);
        }
        //显示
        return true;
    }
}
