/*
 * Wire bean for a batch of chat messages from one sender: callID, answerID, callHead and callName,
 * then a count followed by that many ChatInfo beans. ChatMgr.RecLTC_ChatMsg files the batch under
 * callID.
 */
using System.Collections.Generic;
public class OffLineChatInfo : Bean
{
	public int callID;
	public int answerID;
	public string callHead = string.Empty;
	public string callName = string.Empty;
	public List<ChatInfo> chatifo = new List<ChatInfo>();
	public OffLineChatInfo()
	{
	}
	protected override int writing()
	{
		this.writeInt(this.callID);
		this.writeInt(this.answerID);
		this.writeString(this.callHead);
		this.writeString(this.callName);
		// The count is written before the beans so that reading knows how many ChatInfo beans to
		// consume.
		this.writeInt(this.chatifo.Count);
		for (int i = 0; i < this.chatifo.Count; i++)
		{
			this.writeBean(this.chatifo[i]);
		}
		return base.writing();
	}
	protected override int reading()
	{
		this.callID = this.readInt();
		this.answerID = this.readInt();
		this.callHead = this.readString();
		this.callName = this.readString();
		int count = this.readInt();
		for (int i = 0; i < count; i++)
		{
			// Beans are appended to the existing list, which is empty on a fresh instance.
			this.chatifo.Add(this.readBean("ChatInfo") as ChatInfo);
		}
		return base.reading();
	}
	public override int getBytesNum()
	{
		int num = 0;
		num += base.getNum(this.callID);
		num += base.getNum(this.answerID);
		num += base.getNum(this.callHead);
		num += base.getNum(this.callName);
		// The fixed 4 accounts for the count written with writeInt.
		num += 4;
		for (int i = 0; i < this.chatifo.Count; i++)
		{
			num += this.chatifo[i].getBytesNum();
		}
		return num;
	}
}
