/*
 * A panel that hides itself right after base setup and reports its own activeSelf flag.
 */
using UnityEngine;

/// <summary>
/// 视频主面板
/// </summary>
public class VideoChatPanel : MyBasePanel {
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        HideMe();
    }
    public bool IsActiveSelf()
    {
        return gameObject.activeSelf;
    }
}
