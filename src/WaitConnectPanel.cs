/*
 * Welcome panel shown while connecting. It hides itself right away when the saved preference says
 * not to show it, and every hide calls ShowedWelcom so later starts can skip it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 等待链接服务器界面
/// </summary>
public class WaitConnectPanel : MyBasePanel
{
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

        bool isShow = PlayerPrefMgr.GetInstance().GetShowWelcom();
        if (!isShow)
        {
            HideMe();
        }
    }

    public override void HideMe()
    {
        base.HideMe();
        PlayerPrefMgr.GetInstance().ShowedWelcom();
    }

    /// <summary>
    /// 响应事件监听
    /// </summary>
    /// <param name="control"></param>
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        // btn0 and btn1 only hide their own button, while btn2 and btnBegin close the whole panel.
        if (control.name == "btn0")
        {
            this.GetControl<Button>("btn0").gameObject.SetActive(false);
        }
        else if (control.name == "btn1")
        {
            this.GetControl<Button>("btn1").gameObject.SetActive(false);
        }
        else if (control.name == "btn2")
        {
            this.HideMe();
        }
        else if (control.name == "btnBegin")
        {
            this.HideMe();
        }
    }
}
