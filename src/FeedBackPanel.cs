/*
 * Collects a complaint text and sends it through UserMgr.SendFeedBackConet. HideMe clears the
 * input, so both closing and sending leave it empty.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 功能：投诉界面
/// </summary>
public class FeedBackPanel : MyBasePanel
{
    private string feedback;
    Button submit;
    Button btnClose;
    public FeedBackPanel()
    {

    }
      
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        HideMe();
    }
    public override void HideMe()
    {
        base.HideMe();
        GetControl<InputField>("InputContent").text = string.Empty;
    }
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnSubmit")
        {
            feedback = GetControl<InputField>("InputContent").text;
            // Input over 200 characters, or empty input, shows a tip and keeps the panel open.
            // Text of 1 to 200 characters is sent, and then the panel hides.
            if (feedback.Length > 200)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("字数超过限制");
            }
            else if (feedback==string.Empty)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请输入内容");
            }
            else if (feedback.Length >= 1 && feedback.Length <= 200)
            {
                BaseManager<UserMgr>.GetInstance().SendFeedBackConet(feedback);
                HideMe();
            }
        }
        if (control.name == "btnClose")
        {
            HideMe();
        }
    }
}
