/*
 * Agreement panel that hides itself once set up and resets its content position each time it is
 * shown. On click, the "btnBecom" button only hides the panel and opens "AuditingPanel" when the
 * "togBecom" toggle is on; "btnClose" just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 协议界面
/// </summary>
public class AgreementPanel : MyBasePanel
{
    private RectTransform _content;

    /// <summary>
    /// 界面初始化信息
    /// </summary>
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        // Content is looked up once here, so ShowMe must only run after InitPanelInfo; otherwise
        // _content is still unassigned.
        _content = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject,"Content");
        HideMe();
    }

    public override void ShowMe()
    {
        base.ShowMe();
        // Each show puts Content back at 6 units below its origin, so text scrolled in an earlier
        // visit reopens from the same starting place.
        _content.localPosition = Vector3.down * 6;
    }

    /// <summary>
    /// 控件点击事件
    /// </summary>
    /// <param name="control"></param>
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        //申请
        if (control.name == "btnBecom")
        {
            // Unchecked agreement shows a centre tip and returns, leaving this panel open and
            // AuditingPanel not shown.
            if (!GetControl<Toggle>("togBecom").isOn)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请阅读并同意播主协议");
                return;
            }
            HideMe();
            BaseManager<UIManager>.GetInstance().ShowPanel("AuditingPanel");

        }
        else if (control.name == "btnClose")
        {
            HideMe();
        }
    }
}
