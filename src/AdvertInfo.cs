/*
 * Carries one advert entry as a Bean. writing and reading handle uid, advertName and advertLink in
 * the same order, and getBytesNum sums getNum over those same three fields.
 */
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
		int sum = 0;
		sum += getNum(uid);
		sum += getNum(advertName);
		sum += getNum(advertLink);

		return sum;
	}
}
