/// <summary>
/// 请求礼物配置
/// </summary>
public class CTL_GetGiftInfoMsg : Message
{
	public CTL_GetGiftInfoMsg(){}
	protected override int writing()
	{
		return base.writing();
	}

	protected override int reading()
	{
		return base.reading();
	}

	public override int getBytesNum()
	{
		// The request has no body, so the packet is only the header and the message ID.
		int length = 0;
		return length;
	}

	public override int getID()
	{
		// The reply comes back as LTC_GetGiftInfoMsg and is routed through LTC_GetGiftInfoHandler
		// to GiftMgr.
		return 500;
	}
}
