using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 功能：选择日期界面
/// </summary>
public class ChoiceDataPanel : MyBasePanel
{
    private Dropdown _yearDown;
    private Dropdown _yearMonth;
    private Dropdown _yearDay;
    private CallBackString _callBack;


    public ChoiceDataPanel() { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _yearDown= GetControl<Dropdown>("dropYear");
        List<string> _list = new List<string>();
        for (int i = 1970; i <= 2010; i++)
        {
            _list.Add(i.ToString());
        }
        _yearDown.AddOptions(_list);
        _yearDown.onValueChanged.AddListener(ChangeYear);

        _list.Clear();
        _yearMonth = GetControl<Dropdown>("dropMonth");
        for (int i = 1; i <=12; i++)
        {
            _list.Add(TextUtil.getNumStr(i,2));
        }
        _yearMonth.AddOptions(_list);
        _yearMonth.onValueChanged.AddListener(ChangeMonth);

        _list.Clear();
        _yearDay = GetControl<Dropdown>("dropDay");
        for (int i = 1; i <= 31; i++)
        {
            _list.Add(TextUtil.getNumStr(i, 2));
        }
        _yearDay.AddOptions(_list);
        HideMe();

    }
    private void ChangeYear(int index)
    {
        ResetDay();
    }
    private void ChangeMonth(int index)
    {
        ResetDay();

    }
    //修改天的循环
    private void ResetDay()
    {
        int _monthDay = SystemUtil.GetMonthDay(int.Parse(_yearDown.options[_yearDown.value].text),int.Parse(_yearMonth.options[_yearMonth.value].text)
            );
        List<string> _list = new List<string>();
        for (int i = 1; i <=_monthDay ; i++)
        {
            _list.Add(TextUtil.getNumStr(i, 2));
        }
        _yearDay.ClearOptions();
        _yearDay.AddOptions(_list);
        _yearDay.value = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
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
            string str = _yearDown.options[_yearDown.value].text + "-" + _yearMonth.options[_yearMonth.value].text + "-" + _yearDay.options[_yearDay.value].text;
            if (_callBack != null)
            {
                _callBack(str);
            }
            HideMe();
        }
    }
}
