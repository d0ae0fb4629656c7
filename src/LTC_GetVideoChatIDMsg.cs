/*
 * Message with a getType byte and a list of ID strings, laid out as the byte, the list count, then
 * each string, matching the encoding of CTL_GetVideoChatListMsg. reading discards any old idList
 * and fills a new one of the size it reads, so a count of zero yields an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LTC_GetVideoChatIDMsg : Message {
    public byte getType;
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
        int size = readInt();
        idList = new List<string>();
        for (int i = 0; i < size; ++i)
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
        return (int)NetProtocol.GetVideoChatID;
    }
}
