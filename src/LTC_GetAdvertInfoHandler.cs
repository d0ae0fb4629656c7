/*
 * Receives the advert-list message and casts it to LTC_GetAdvertInfoMsg.
 */
using UnityEngine;

public class LTC_GetAdvertInfoHandler : Handler {
	public LTC_GetAdvertInfoHandler(){}

	public override void action(){
		LTC_GetAdvertInfoMsg msg = this.message as LTC_GetAdvertInfoMsg;
	}
}
