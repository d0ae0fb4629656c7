/*
 * Server message carrying a list of AdvertInfo beans, identified by NetProtocol.GetAdvertInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class LTC_GetAdvertInfoMsg : Message {
	public List<AdvertInfo> advertList = new List<AdvertInfo>();

	public LTC_GetAdvertInfoMsg(){}

	protected override int writing(){
		// The wire layout is an int count followed by that many beans; an empty list sends only a
		// count of 0.
		int _len = advertList.Count;
		writeInt(_len);
		for(int i = 0; i < _len;i++){
			writeBean(this.advertList[i]);
		}
		return base.writing();
	}

	protected override int reading(){
		int _len = readInt();
		// Reading replaces the list rather than appending to it.
		this.advertList= new List<AdvertInfo>();
		for(int i = 0; i < _len; i++){
			this.advertList.Add(readBean("AdvertInfo") as AdvertInfo);
		}
		return base.reading();
	}

	public override int getBytesNum(){
		int _sum = 0;
		int _len = advertList.Count;
		_sum += getNum(_len);
		for(int i = 0;i<_len;i++){
			_sum += getNum(this.advertList[i]);
		}
		return _sum;
	}

	public override int getID(){
		return (int)NetProtocol.GetAdvertInfo;
	}
}
