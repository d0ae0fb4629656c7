//礼物配置回复
public class LTC_GetGiftInfoHandler : Handler
{
	public override void action()
	{
		LTC_GetGiftInfoMsg msg = message as LTC_GetGiftInfoMsg;
		// Runs on the main thread and hands the parsed gift list to GiftMgr.
		BaseManager<GiftMgr>.GetInstance().RecLTC_GetGiftInfoMsg(msg);
	}
}
