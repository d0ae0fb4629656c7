/*
 * Handles the gift list reply: a count followed by that many GiftInfo beans. reading() replaces
 * giftList with a fresh list, so an earlier reply never mixes with a new one. getBytesNum() adds
 * the count's size to each bean's size to match writing().
 */
using System.Collections.Generic;

/// <summary>
/// 礼物配置回复
/// </summary>
public class LTC_GetGiftInfoMsg : Message
{
	public List<GiftInfo> giftList = new List<GiftInfo>();

	public LTC_GetGiftInfoMsg(){}
	protected override int writing()
	{
		this.writeInt(this.giftList.Count);
		for(int i = 0; i < this.giftList.Count; ++i)
		{
			this.writeBean(this.giftList[i]);
		}
		return base.writing();
	}

	protected override int reading()
	{
		int giftListLength = this.readInt();
		this.giftList = new List<GiftInfo>();
		for(int i = 0;i < giftListLength; ++i)
		{
			this.giftList.Add(this.readBean("GiftInfo") as GiftInfo);
		}
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		int giftListLength = this.giftList.Count;
		length += getNum(giftListLength);
		for(int i = 0; i < giftListLength; ++i)
		{
			length += getNum(this.giftList[i]);
		}
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.GetGiftInfo;
	}
}
