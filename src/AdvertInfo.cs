using UnityEngine;

public class AdvertInfo : Bean {
	public int uid;
	public string advertName = string.Empty;
	public string advertLink = string.Empty;

	public AdvertInfo(){}

	protected override int writing(){
		writeInt(uid);
		writeString(advertName);
		writeString(advertLink);
		return base.writing();
	}

	protected override int reading(){
		uid = readInt();
		advertName=readString();
		advertLink=readString();

		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		_sum += getNum(uid);
		_sum += getNum(advertName);
		_sum += getNum(advertLink);

		return _sum;
	}
}
