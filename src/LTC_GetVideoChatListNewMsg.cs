/*
 * Message carrying only a list of VideoChatInfoNew beans, encoded as an int count followed by each
 * bean. reading replaces chatList with a new list, adding one readBean result per counted entry,
 * cast with as so a wrong type is stored as null; getBytesNum adds the count's getNum to every
 * bean's.
 */
using UnityEngine;
using System.Collections.Generic;

public class LTC_GetVideoChatListNewMsg : Message {
    public List<VideoChatInfoNew> chatList = new List<VideoChatInfoNew>();
    protected override int writing()
    {
        writeInt(chatList.Count);
        for (int i = 0; i < chatList.Count; ++i) 
        {
			writeBean(chatList[i]);
		}
        return base.writing();
    }
    protected override int reading()
    {
        int chatListCount = readInt();
        chatList = new List<VideoChatInfoNew>();
        for (int i = 0; i < chatListCount; ++i)
        {
			chatList.Add(readBean("VideoChatInfoNew") as VideoChatInfoNew);
		}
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
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.GetVideoChatListNew;
    }
}
