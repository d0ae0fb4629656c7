/*
 * Lets the user pick a date from year, month and day dropdowns and hands it to a caller-supplied
 * callback as text. Changing the year or the month rebuilds the day list from
 * SystemUtil.GetMonthDay. Confirming calls the callback and then HideMe, which clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 功能：选择日期界面
/// </summary>
public class ChoiceDataPanel : MyBasePanel
{
    private Dropdown _dropYear;
    private Dropdown _dropMonth;
    private Dropdown _dropDay;
    private CallBackString _callBack;


    public ChoiceDataPanel() { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _dropYear= GetControl<Dropdown>("dropYear");
        List<string> _list = new List<string>();
        for (int i = 1970; i <= 2010; i++)
        {
            _list.Add(i.ToString());
        }
        // AddOptions creates its own option entries, so _list can be cleared and reused for the
        // next dropdown.
        _dropYear.AddOptions(_list);
        _dropYear.onValueChanged.AddListener(ChangeYear);

        _list.Clear();
        _dropMonth = GetControl<Dropdown>("dropMonth");
        for (int i = 1; i <=12; i++)
        {
            _list.Add(TextUtil.getNumStr(i,2));
        }
        _dropMonth.AddOptions(_list);
        _dropMonth.onValueChanged.AddListener(ChangeMonth);

        _list.Clear();
        // The day list starts with 31 entries and is rebuilt only after the year or the month
        // changes.
        _dropDay = GetControl<Dropdown>("dropDay");
        for (int i = 1; i <= 31; i++)
        {
            _list.Add(TextUtil.getNumStr(i, 2));
        }
        _dropDay.AddOptions(_list);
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
        // The year and month option texts must parse as integers. If GetMonthDay returns 30, the
        // day dropdown is rebuilt with 30 entries.
        int _monthDay = SystemUtil.GetMonthDay(int.Parse(_dropYear.options[_dropYear.value].text),int.Parse(_dropMonth.options[_dropMonth.value].text)
            );
        List<string> _list = new List<string>();
        for (int i = 1; i <=_monthDay ; i++)
        {
            _list.Add(TextUtil.getNumStr(i, 2));
        }
        _dropDay.ClearOptions();
        _dropDay.AddOptions(_list);
        // Selection goes back to the first day, so no index past the new month's length can stay
        // selected.
        _dropDay.value = 0;
    }
    public override void HideMe()
    {
        base.HideMe();
        // Because the callback is dropped on every hide, each caller has to call SetCallBack again
        // after showing the panel.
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
            // Joins the selected option texts with '-' in year, month, day order.
            string str = _dropYear.options[_dropYear.value].text + "-" + _dropMonth.options[_dropMonth.value].text + "-" + _dropDay.options[_dropDay.value].text;
            if (_callBack != null)
            {
                _callBack(str);
            }
            HideMe();
        }
    }
}
