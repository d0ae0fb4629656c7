/*
 * Holds one user record as a Bean. writing and reading use the same order: userID, the four
 * strings, then userType as a single byte. getBytesNum sums getNum over those six fields, so all
 * three methods must change together.
 */
using UnityEngine;

public class CheckUserInfo : Bean {
	public int userID;
	public string userName = string.Empty;
	public string userHead = string.Empty;
	public string imgInfo = string.Empty;
	public string information = string.Empty;
	public byte userType;

	public CheckUserInfo(){}

	protected override int writing(){
		writeInt(userID);
		writeString(userName);
		writeString(userHead);
		writeString(imgInfo);
		writeString(information);
		writeByte(userType);
		return base.writing();
	}

	protected override int reading(){
		userID = readInt();
		userName=readString();
		userHead=readString();
		imgInfo=readString();
		information=readString();
		userType = readByte();
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		_sum += getNum(userID);
		_sum += getNum(userName);
		_sum += getNum(userHead);
		_sum += getNum(imgInfo);
		_sum += getNum(information);
		_sum += getNum(userType);
		return _sum;
	}
}
