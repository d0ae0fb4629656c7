/*
 * Offers one dropdown of region names and, on confirm, passes the selected option text to the
 * callback set by SetCallBack, then hides. The name list is built in the constructor, so it is
 * ready before InitPanelInfo fills the dropdown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 功能：选择地区界面
/// </summary>
public class ChoicePosPanel : MyBasePanel
{
    private Dropdown _dropShen;
    private CallBackString _callBack;

    private List<string> _listShen;
  

    public ChoicePosPanel() {
        // The order added here becomes the dropdown order, and index 0 is the initial selection.
        List<string> listShen = new List<string>();
        listShen.Add("火星");
        listShen.Add("北京");
        listShen.Add("上海");
        listShen.Add("天津");
        listShen.Add("重庆");
        listShen.Add("香港");
        listShen.Add("澳门");
        listShen.Add("河北");
        listShen.Add("山西");
        listShen.Add("陕西");
        listShen.Add("山东");
        listShen.Add("河南");
        listShen.Add("辽宁");
        listShen.Add("吉林");
        listShen.Add("黑龙江");
        listShen.Add("江苏");
        listShen.Add("浙江");
        listShen.Add("安徽");
        listShen.Add("江西");
        listShen.Add("福建");
        listShen.Add("湖北");
        listShen.Add("湖南");
        listShen.Add("四川");
        listShen.Add("贵州");
        listShen.Add("云南");
        listShen.Add("广东");
        listShen.Add("海南");
        listShen.Add("甘肃");
        listShen.Add("青海");
        listShen.Add("台湾");
        listShen.Add("内蒙古");
        listShen.Add("新疆");
        listShen.Add("西藏");
        listShen.Add("广西");
        listShen.Add("宁夏");
        _listShen = listShen;
    }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _dropShen = GetControl<Dropdown>("dropShen");
       
        // Appends the whole list; running InitPanelInfo again would add a second copy.
        _dropShen.AddOptions(_listShen);

        HideMe();
    }
    public override void HideMe()
    {
        base.HideMe();
        // The callback is dropped on every hide, so a confirm after reopening without SetCallBack
        // sends nothing.
        _callBack = null;
    }

    public void SetCallBack(CallBackString back)
    {
        _callBack = back;
    }
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnSure")
        {
            if (_callBack != null)
            {
                // Sends the visible option text, not its index.
                _callBack(_dropShen.options[_dropShen.value].text);
            }
            HideMe();
        }
    }
}
