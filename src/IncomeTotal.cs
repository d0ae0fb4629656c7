/*
 * One day's income summary for a user as a Bean, holding eleven int fields. writing and reading
 * move them in declaration order, from uID through normalMsg, and getBytesNum sums getNum over the
 * same eleven. A field added to one of these methods must be added to all three at the same
 * position.
 */
using UnityEngine;

public class IncomeTotal : Bean {
	//玩家ID
	public int uID;
	//年
	public int year;
	//月
	public int month;
	//日
	public int day;
	//支付宝收入
	public int ailiMoney;
	//微信收入
	public int weixinMoney;
	//视频收入
	public int videoChatAll;
	//视频提成
	public int videoChat;
	//礼物收入
	public int giftAll;
	//礼物提成
	public int gift;

	public int normalMsg;

	public IncomeTotal(){}

	protected override int writing(){
		writeInt(uID);
		writeInt(year);
		writeInt(month);
		writeInt(day);
		writeInt(ailiMoney);
		writeInt(weixinMoney);
		writeInt(videoChatAll);
		writeInt(videoChat);
		writeInt(giftAll);
		writeInt(gift);
		// normalMsg is last on the wire, after the gift figures.
		writeInt(normalMsg);

		return base.writing();
	}

	protected override int reading(){
		uID = readInt();
		year = readInt();
		month = readInt();
		day = readInt();
		ailiMoney=readInt();
		weixinMoney=readInt();
		videoChatAll=readInt();
		videoChat=readInt();
		giftAll=readInt();
		gift=readInt();
		normalMsg = readInt();
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		_sum += getNum(uID);
		_sum += getNum(year);
		_sum += getNum(month);
		_sum += getNum(day);
		_sum += getNum(ailiMoney);
		_sum += getNum(weixinMoney);
		_sum += getNum(videoChatAll);
		_sum += getNum(videoChat);
		_sum += getNum(giftAll);
		_sum += getNum(gift);
		_sum += getNum(normalMsg);
		return _sum;
	}
}
