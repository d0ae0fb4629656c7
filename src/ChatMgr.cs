/*
 * Keeps the logged-in user's chat history in one XML file. Each conversation partner has one
 * UserChat element holding Msg elements, and each UserChat node is mirrored in _userChatInfos,
 * keyed by userID. InitChatInfo must run before the methods that touch the XML, because it sets
 * the document, the root and the file path. Each change to the tree is saved to the file straight
 * away and passed on to MessagePanel, SendMsgPanel or SystemMsgPanel. Incoming messages arrive
 * through RecLTC_ChatMsg and are stored through AddUserInfo, just like the user's own.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System;
using System.Collections.Generic;


public class ChatMgr : BaseManager<ChatMgr>
{
    private const string CHAT_MSG_URL = "/ChatMsg/ChatInfo";
    private const string XML = ".xml";

    private XmlDocument _xmlDocument;
    private XmlNode _xmlRoot;
    private string _filePath;

    private Dictionary<int, XmlNode> _userChatInfos = new Dictionary<int, XmlNode>();

    public Dictionary<int, XmlNode> userChatInfos
    {
        get { return _userChatInfos; }
    }


    public ChatMgr()
    {
        
    }

    public void InitChatInfo()
    { 
        _xmlDocument = new XmlDocument();
        // For user 42 the path ends in /ChatMsg/ChatInfo42.xml, so each logged-in user gets a
        // separate file. The directory taken before the last slash is .../ChatMsg.
        _filePath = Application.persistentDataPath + CHAT_MSG_URL + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID + XML;

        // 创建文件夹 
        string path = _filePath.Substring(0, _filePath.LastIndexOf("/"));
        if (!Directory.Exists(path))
        { Directory.CreateDirectory(path); }

        // 查找文件用户信息 没有文件则创建文件
        if (!File.Exists(_filePath))
        {
            // A new file holds only the declaration and an empty ChatInfo root, so the
            // SelectSingleNode call below finds the root in both cases.
            _xmlDocument.AppendChild(_xmlDocument.CreateXmlDeclaration("1.0", "utf-8", string.Empty));
            _xmlDocument.AppendChild(_xmlDocument.CreateElement("ChatInfo"));
            _xmlDocument.Save(_filePath);
        }
        else
        { _xmlDocument.Load(_filePath); }

        // 根节点
        _xmlRoot = _xmlDocument.SelectSingleNode("ChatInfo");

        // 获取所有对方对话信息
        GetAllUserChatInfo();
    }
    public void ClearInfo()
    {
        MessagePanel panel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        // Removes the list rows of every known conversation before the map is cleared.
        // MessagePanel.InitPanel calls this before InitChatInfo, because GetAllUserChatInfo uses
        // Dictionary.Add, which throws on a userID that is already present.
        foreach (var userID in _userChatInfos.Keys)
        { 
            panel.RemoveItem(userID);
        }

        _userChatInfos.Clear();
    }

    /// <summary>
    /// 向对方发送消息
    /// </summary>
    public void SendMsgToUser(int userID, string userName, string userHead)
    {
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo.userID == userID)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("不能私聊自己");
            return;
        }

        if (!_userChatInfos.ContainsKey(userID))
        {
            // An unknown partner first gets an empty UserChat node, so the SendMsgPanel below
            // always has a node to show.
            AddUserInfo(userID, userName, userHead, new List<ChatInfo>(), true);
        }

        SendMsgPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<SendMsgPanel>("SendMsgPanel");
        panel.InitInfo(_userChatInfos[userID]);
    }


    /// <summary>
    /// 移除系统消息节点
    /// </summary>
    public void RemoveSystemNode(XmlNode node)
    {
        // userID 1 is the conversation that MessagePanel routes to its notice item; if it doesn't
        // exist, this call does nothing.
        if (_userChatInfos.ContainsKey(1))
        {
            _userChatInfos[1].RemoveChild(node);
            _xmlDocument.Save(_filePath);

            SystemMsgPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<SystemMsgPanel>("SystemMsgPanel");
            panel.UpdateInfo(_userChatInfos[1]);
        }
    }

    /// <summary>
    /// 获取所有对话中的用户
    /// </summary>
    private void GetAllUserChatInfo()
    {
        XmlNodeList list = _xmlRoot.SelectNodes("UserChat");
        int userID;
        foreach (XmlNode node in list)
        {
            // Each UserChat element must carry a numeric userID attribute, and two elements with
            // the same userID make Add throw.
            userID = int.Parse(node.Attributes["userID"].Value);
            _userChatInfos.Add(userID, node);
        }
    }

    /// <summary>
    /// 获取用户对话消息信息
    /// </summary>
    public XmlNodeList GetMsgInfos(XmlNode userChatNode)
    {
        return userChatNode.SelectNodes("Msg");
    }

    /// <summary>
    /// 在留言板中删除
    /// </summary>
    public void DeleteUserChat(int userID, XmlNode node)
    {
        // Removes the conversation from memory, from the XML file and from the message list
        // together.
        _userChatInfos.Remove(userID);
        _xmlRoot.RemoveChild(node);
        _xmlDocument.Save(_filePath);
        MessagePanel panel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        panel.RemoveItem(userID);
    }

    /// <summary>
    /// 添加用户信息
    /// 用户不存在则添加用户节点，用户已存在则更新用户节点信息
    /// </summary>
    public void AddUserInfo(int userID, string userName, string userHead, List<ChatInfo> chatInfos, bool isSelf = false)
    { 
        // 按时间从小到大排序
        chatInfos.Sort(SortChatInfo);

        // By this point the caller's list has been sorted in place, oldest first. For an existing
        // partner only the name and head are updated; its old messages stay, and the new ones are
        // appended after them.
        if (_userChatInfos.ContainsKey(userID))
        {// 存在，更新用户信息
            _userChatInfos[userID].Attributes["userName"].Value = userName;
            _userChatInfos[userID].Attributes["userHead"].Value = userHead;
        }
        else
        {// 不存在添加节点
            XmlElement userNode = _xmlDocument.CreateElement("UserChat");
            userNode.SetAttribute("userID", userID.ToString());
            userNode.SetAttribute("userName", userName);
            userNode.SetAttribute("userHead", userHead);
            _userChatInfos.Add(userID, userNode);
            _xmlRoot.AppendChild(userNode);
        }

        SendMsgPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<SendMsgPanel>("SendMsgPanel");
        bool ishasMsg = false;

        for (int j = 0; j < chatInfos.Count; j ++ )
        {
            XmlElement msgNode = _xmlDocument.CreateElement("Msg");
            msgNode.SetAttribute("msgContent", chatInfos[j].msgContent);
            msgNode.SetAttribute("msgTime", chatInfos[j].msgTime.ToString());
            msgNode.SetAttribute("sendTime", chatInfos[j].sendTime.ToString());
            // isSelf applies to the whole batch, so a single call stores either only the user's
            // own messages or only received ones.
            msgNode.SetAttribute("isSelf", isSelf ? "1" : "0");
            _userChatInfos[userID].AppendChild(msgNode);

            // 如果SendMsgPanel界面存在就添加item
            ishasMsg = panel.AddChatInfoItme(userID, userHead, msgNode, isSelf);
        }

        // The file is saved once, after every message of the batch has been appended.
        _xmlDocument.Save(_filePath);

        // 添加空消息
        if (chatInfos.Count == 0)
        {
            // Only the result of the last AddChatInfoItme call survives the loop. An empty batch,
            // such as the one from SendMsgToUser, counts as shown, so the conversation is not
            // flagged as new.
            ishasMsg = true;
        }


        MessagePanel messagePanel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        // isNew is the opposite of ishasMsg. A false from the last AddChatInfoItme call marks the
        // row as new, and for received messages it also records the new chat in PlayerPrefMgr.
        messagePanel.AddUserChatItem(userID, _userChatInfos[userID], !ishasMsg);

        if (!ishasMsg && !isSelf)
        {
            BaseManager<PlayerPrefMgr>.GetInstance().AddNewChat(userID);
        }
    }

    /// <summary>
    /// 排序用户数据
    /// </summary>
    private int SortChatInfo(ChatInfo a, ChatInfo b)
    { 
        // Sorts ascending by sendTime, so a message sent at 100 comes before one sent at 250.
        return a.sendTime.CompareTo(b.sendTime);
    }

    public void SendCTL_RequestOffLineMsg()
    {
        CTL_RequestOffLineMsgMsg msg = new CTL_RequestOffLineMsgMsg();
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void SendCTL_ChatMsg(int userID, string content)
    { 
        CTL_ChatMsgMsg msg = new CTL_ChatMsgMsg();
        msg.userID = userID;
        msg.msgContent = content;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }


    public void RecLTC_ChatMsg(LTC_ChatMsgMsg msg)
    { 
        OffLineChatInfo info = msg.chatifo;
        // Received batches are filed under the sender's callID with isSelf set to false.
        AddUserInfo(info.callID, info.callName, info.callHead, info.chatifo, false);
    }
}
