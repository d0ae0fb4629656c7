/*
 * Requests the gift list. When LTC_GetGiftInfoHandler delivers the reply, it stores the list in
 * giftInfos and passes it to SDKManager as one string. Example: (1, Rose, 10) and (2, Car, 500)
 * become 1;Rose;10|2;Car;500, and an empty list sends an empty string.
 */
using System.Collections.Generic;

/// <summary>
/// 礼物配置管理
/// </summary>
public class GiftMgr : BaseManager<GiftMgr>
{
	public List<GiftInfo> giftInfos = new List<GiftInfo>();

	/// <summary>
	/// 请求礼物配置
	/// </summary>
	public void SendCTL_GetGiftInfoMsg()
	{
		CTL_GetGiftInfoMsg msg = new CTL_GetGiftInfoMsg();
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

	/// <summary>
	/// 接收礼物配置, 传给视频插件, 格式: id;名字;价格|id;名字;价格
	/// 插件送礼时回传一项 id;名字;价格 (Main.GiveGift)
	/// </summary>
	public void RecLTC_GetGiftInfoMsg(LTC_GetGiftInfoMsg msg)
	{
		giftInfos = msg.giftList;
		string infos = string.Empty;
		for (int i = 0; i < giftInfos.Count; i++)
		{
			infos += giftInfos[i].giftID + ";" + giftInfos[i].giftName + ";" + giftInfos[i].giftMoney;
			if (i != giftInfos.Count - 1)
			{
				infos += "|";
			}
		}
		BaseManager<SDKManager>.GetInstance().SetGiftInfo(infos);
	}
}
