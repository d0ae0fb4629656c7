/*
 * One configuration entry as a Bean, holding an integer and a string value keyed by configID.
 * writing, reading and getBytesNum all handle configID, intVal, strVal and instruction in that
 * order.
 */
using UnityEngine;

public class GlobalConfigInfo : Bean {
	public int configID;
	public int intVal;
	public string strVal = string.Empty;
	public string instruction = string.Empty;

	public GlobalConfigInfo(){}

	protected override int writing(){
		writeInt(configID);
		writeInt(intVal);
		writeString(strVal);
		writeString(instruction);
		return base.writing();
	}

	protected override int reading(){
		configID = readInt();
		intVal=readInt();
		strVal=readString();
		instruction=readString();
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		_sum += getNum(configID);
		_sum += getNum(intVal);
		_sum += getNum(strVal);
		_sum += getNum(instruction);
		return _sum;
	}
}
