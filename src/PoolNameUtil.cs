/*
 * Holds shared string constants; as const fields their values are fixed at compile time and
 * inlined into any code that reads them.
 */
using UnityEngine;

public class PoolNameUtil
{
	// 好友排行
    public const string S_POOL_RANKING = "Ranking";
    public const string S_POOL_USER = "User";
	// 聊天工具
	public const string S_POOL_CHAT = "Chat";
    // 收藏列表
    public const string S_POOL_FRIEND = "Friend";
    // 账单
    public const string S_POOL_BILL = "Bill";

    public const string S_POOL_TIPS = "TipsWin";
}
