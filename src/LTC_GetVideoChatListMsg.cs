/*
 * Message returning MoneyChangeInfo beans with a getType byte. The count and beans come first and
 * getType last, unlike CTL_GetVideoChatListMsg, which puts getType first. reading builds a fresh
 * list and casts each readBean result with as, so a bean of another type is stored as null.
 */
using UnityEngine;
using System.Collections.Generic;

public class LTC_GetVideoChatListMsg : Message {
    /// <summary>
    /// 1匹配函数中的列表，这里会同时获取在线的 2搜索函数列表
    /// </summary>
    public byte getType = 0;
    public List<MoneyChangeInfo> chatList = new List<MoneyChangeInfo>();
    protected override int writing()
    {
        writeInt(chatList.Count);
        for (int i = 0; i < chatList.Count; ++i) 
        {
			writeBean(chatList[i]);
		}
        // getType follows the list, so reading takes it only after the last bean.
        writeByte(getType);
        return base.writing();
    }
    protected override int reading()
    {
        int chatListCount = readInt();
        chatList = new List<MoneyChangeInfo>();
        for (int i = 0; i < chatListCount; ++i)
        {
			chatList.Add(readBean("MoneyChangeInfo") as MoneyChangeInfo);
		}
        getType = readByte();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        int size = chatList.Count;
        num += getNum(size);
        for (int i = 0; i < size; ++i) 
        {
			num += getNum(chatList[i]);
		}
        num += getNum(getType);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.GetVideoChatList;
    }
}
