/*
 * Carries a list of pending friend requests as an int count followed by that many FriendInfo
 * beans. writing and reading walk the list in the same order. reading replaces the list with a new
 * one filled from the count. getBytesNum adds the count's size to the size of each bean.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 请求添加好友  会给对方玩家推送消息
/// </summary>
public class LTC_RequestAddFriendMsg : Message
{
	public List<FriendInfo> needCheckList = new List<FriendInfo>();

	public LTC_RequestAddFriendMsg(){}
	protected override int writing()
	{
		this.writeInt(this.needCheckList.Count);
		for(int i = 0; i < this.needCheckList.Count; ++i)
		{
			this.writeBean(this.needCheckList[i]);
		}
		return base.writing();
	}

	protected override int reading()
	{
		// With a count of 2, two beans are read; a count of 0 leaves an empty list.
		int needCheckListLength = this.readInt();
		this.needCheckList = new List<FriendInfo>();
		for(int i = 0;i < needCheckListLength; ++i)
		{
			this.needCheckList.Add(this.readBean("FriendInfo") as FriendInfo);
		}
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		int needCheckListLength = this.needCheckList.Count;
		length += getNum(needCheckListLength);
		for(int i = 0; i < needCheckListLength; ++i)
		{
			length += getNum(this.needCheckList[i]);
		}
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.RequestAddFriend;
	}
}
