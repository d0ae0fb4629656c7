/*
 * Message sending a getType byte followed by a list of ID strings, encoded as the byte, the list
 * count, then each string in order. getBytesNum mirrors that order: getType, the count, then every
 * string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTL_GetVideoChatListMsg : Message {
    /// <summary>
    /// 1匹配函数中的列表，这里会同时获取在线的 2搜索函数列表
    /// </summary>
    public byte getType = 0;
    public List<string> idList = new List<string>();
    protected override int writing()
    {
        writeByte(getType);
        writeInt(idList.Count);
        for (int i = 0; i < idList.Count; ++i) 
        {
            writeString(idList[i]);
		}
        return base.writing();
    }
    protected override int reading()
    {
        getType = readByte();
        int chatListCount = readInt();
        // A new list replaces the old one, so reading never appends to entries left from an
        // earlier use, and a count of zero leaves it empty.
        idList = new List<string>();
        for (int i = 0; i < chatListCount; ++i)
        {
            idList.Add(readString());
        }
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(getType);
        int size = idList.Count;
        num += getNum(size);
        for (int i = 0; i < size; ++i)
        {
            num += getNum(idList[i]);
        }
        return num;
    }
    public override int getID()
    {
        return 375;
    }
}
