/*
 * One robot user record as a Bean, with an id, account, nickname, sex, head image, four income
 * totals and a type.
 */
using UnityEngine;

public class RobotUser : Bean {
	//ID
	public int id;
	//账号
	public string accountName = string.Empty;
	//昵称
	public string userName = string.Empty;
	//性别
	public byte sex;
	//玩家头像
	public string headImg = string.Empty;
	//收入
	public int totalMoney;
	public int monthMoney;
	public int weekMoney;
	public int dayMoney;
	//玩家类型
	public byte userType;

	public RobotUser(){}

	protected override int writing(){
		// The wire order differs from the declaration order: id, sex, userName, headImg, the four
		// money ints, userType, and accountName last. reading must keep this exact sequence.
		writeInt(id);
		writeByte(sex);
		writeString(userName);
		writeString(headImg);
		writeInt(totalMoney);
		writeInt(monthMoney);
		writeInt(weekMoney);
		writeInt(dayMoney);
		writeByte(userType);
		writeString(accountName);
		return base.writing();
	}

	protected override int reading(){
		id = readInt();
		sex=readByte();
		userName=readString();
		headImg=readString();
		totalMoney=readInt();
		monthMoney=readInt();
		weekMoney=readInt();
		dayMoney=readInt();
		userType = readByte();
		accountName=readString();
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		// Sums getNum over all ten fields in the writing order.
		_sum += getNum(id);
		_sum += getNum(sex);
		_sum += getNum(userName);
		_sum += getNum(headImg);
		_sum += getNum(totalMoney);
		_sum += getNum(monthMoney);
		_sum += getNum(weekMoney);
		_sum += getNum(dayMoney);
		_sum += getNum(userType);
		_sum += getNum(accountName);
		return _sum;
	}
}
