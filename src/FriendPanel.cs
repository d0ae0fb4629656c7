/*
 * Reuses the BlackOrderPanel base by pointing InfoMap at FriendMgr's friend map. InitPanelInfo
 * also shows the new-request marker when FriendMgr has pending requests. btnNewFriend opens
 * FriendAddPanel. btnEditor with no friends shows a tip instead of going to the base. All other
 * clicks fall through to the base handler.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 好友界面: 像黑名单一样按拼音首字母列出好友, 新的好友请求入口
/// </summary>
public class FriendPanel : BlackOrderPanel
{
    protected override Dictionary<int, FriendInfo> InfoMap { get { return BaseManager<FriendMgr>.GetInstance().myFriendMap; } }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        ShowNewFriendTip(BaseManager<FriendMgr>.GetInstance().waitCheckMap.Count > 0);
    }

    public override void OnPointerClick(CustomControl control)
    {
        if (control.name == "btnNewFriend")
        {
            BaseManager<UIManager>.GetInstance().ShowPanel("FriendAddPanel");
        }
        else if (control.name == "btnEditor" && InfoMap.Count == 0)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("还没有好友");
        }
        else
        {
            base.OnPointerClick(control);
        }
    }

    /// <summary>
    /// 显示或隐藏新好友请求提示
    /// </summary>
    public void ShowNewFriendTip(bool isShow)
    {
        GetControl<Image>("imgNewTip").gameObject.SetActive(isShow);
    }
}
