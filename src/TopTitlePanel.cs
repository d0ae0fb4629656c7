/*
 * Title bar panel whose initialisation only runs the base setup and calls SetCoverPanel(true).
 */
using UnityEngine;

/// <summary>
/// 顶部标题栏界面
/// </summary>
public class TopTitlePanel : MyBasePanel {

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        SetCoverPanel(true);
    }
}
