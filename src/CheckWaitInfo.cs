/*
 * Holds one pending check entry as a Bean: userID followed by userHead, userVideo and checkNum as
 * strings, written and read in that order. getBytesNum sums getNum over the same four fields.
 */
using UnityEngine;

public class CheckWaitInfo : Bean {
	public int userID;
	public string userHead = string.Empty;
	public string userVideo = string.Empty;
	public string checkNum = string.Empty;

	public CheckWaitInfo(){}

	protected override int writing(){
		writeInt(userID);
		writeString(userHead);
		writeString(userVideo);
		writeString(checkNum);
		return base.writing();
	}

	protected override int reading(){
		userID = readInt();
		userHead=readString();
		userVideo=readString();
		checkNum=readString();
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		_sum += getNum(userID);
		_sum += getNum(userHead);
		_sum += getNum(userVideo);
		_sum += getNum(checkNum);
		return _sum;
	}
}
