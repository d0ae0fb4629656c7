/*
 * Carries the full friend list as an int count followed by that many FriendInfo beans, with
 * entries of every type in one list. Writing and reading use the same order, and getBytesNum adds
 * the count's size to the size of each bean.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 请求好友列表回复
/// </summary>
public class LTC_RequestFriendListMsg : Message
{
	public List<FriendInfo> friendList = new List<FriendInfo>();

	public LTC_RequestFriendListMsg(){}
	protected override int writing()
	{
		this.writeInt(this.friendList.Count);
		for(int i = 0; i < this.friendList.Count; ++i)
		{
			this.writeBean(this.friendList[i]);
		}
		return base.writing();
	}

	protected override int reading()
	{
		int friendListLength = this.readInt();
		// The list is replaced rather than appended to, so reading twice never doubles entries; a
		// count of 3 yields exactly three beans.
		this.friendList = new List<FriendInfo>();
		for(int i = 0;i < friendListLength; ++i)
		{
			this.friendList.Add(this.readBean("FriendInfo") as FriendInfo);
		}
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		int friendListLength = this.friendList.Count;
		length += getNum(friendListLength);
		for(int i = 0; i < friendListLength; ++i)
		{
			length += getNum(this.friendList[i]);
		}
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.RequestFriendList;
	}
}
