/*
 * Covering panel that is hidden at startup; AutoLoginIn shows it when the stored credentials are
 * incomplete. Its btnZhu button hands control to UserMgr.CheckLogined and then hides the panel,
 * while btnClose only hides it.
 */
using UnityEngine;

public class FirstPanel : MyBasePanel
{
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        SetCoverPanel(true);
        HideMe();
    }
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnClose")
        {
            HideMe();
        }
        else if (control.name == "btnZhu")
        {
            BaseManager<UserMgr>.GetInstance().CheckLogined();
            HideMe();
        }
    }
}
