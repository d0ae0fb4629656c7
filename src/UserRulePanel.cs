/*
 * Rules panel that starts hidden, scrolls its content back to the top on each show, and closes
 * when the confirm button or the background image is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserRulePanel : MyBasePanel
{
    Transform _content;
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _content = GlobalUtil.GetChildGameObjectComponent<Transform>(gameObject,"Content");
        HideMe();
    }
    public override void ShowMe()
    {
        base.ShowMe();

        _content.transform.localPosition = Vector3.zero;
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        if (control.name == "btnSure" || control.name=="BlackImage")
        {
            HideMe();
        }
        
    }
}
