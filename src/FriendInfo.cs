/*
 * Sends and receives one friend record (ID, nickname, head path, friend type and online flag)
 * through the base class's write and read helpers, and adds up the size of those same fields in
 * getBytesNum.
 */
using UnityEngine;
/// <summary>
/// 好友信息类
/// </summary>
public class FriendInfo : Bean
{
    /// <summary>
    /// 好友ID
    /// </summary>
    public int friendID;

    /// <summary>
    /// 好友昵称
    /// </summary>
    public string friendName = string.Empty;

    /// <summary>
    /// 好友头像
    /// </summary>
    public string friendHead = string.Empty;

    /// <summary>
    /// 好友类型
    /// 1- 关注好友
    /// 2- 被关注好友
    /// </summary>
    public byte friendType;

    /// <summary>
    /// 是否在线
    /// </summary>
    public byte online;

    protected override int writing()
    {
        // reading() takes values back in this same order, so a field added, removed or moved here
        // must change there in the same way.
        writeInt(friendID);
        writeString(friendName);
        writeString(friendHead);
        writeByte(friendType);
        writeByte(online);
        return base.writing();
    }

    protected override int reading()
    {
        friendID = readInt();
        friendName = readString();
        friendHead = readString();
        friendType = readByte();
        online = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        // Adds the size of each field that writing() sends, so a new field must be added here as
        // well as in both read and write methods.
        int num = 0;

        num += getNum(friendID);
        num += getNum(friendName);
        num += getNum(friendHead);
        num += getNum(friendType);
        num += getNum(online);

        return num;
    }
}
