/*
 * Keeps a map from name to panel and a list of open panels with the most recent last. A panel
 * asked for by name comes from the map, or else is found as a child of Canvas with that name, or
 * is instantiated from Resources/UI and registered. MyBasePanel.ShowMe and HideMe call
 * AddShowPanel and RemoveShowPanel, which keep the list BackFrontPanel closes from.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 界面管理器, 界面第一次用到时从 Resources/UI/界面名 加载到 Canvas 下, 之后一直保留
/// </summary>
public class UIManager : BaseManager<UIManager>
{
    //所有加载过的界面
    private Dictionary<string, MyBasePanel> _panelMap = new Dictionary<string, MyBasePanel>();

    //正在显示的界面, 按打开的先后顺序
    private List<MyBasePanel> _showList = new List<MyBasePanel>();

    private Transform _canvas;

    //常驻的底部页签栏和顶部标题栏, 切换页面时不隐藏
    private readonly string[] _fixedPanels = { "MainPanel", "TopTitlePanel" };

    //页签切换的页面, 由页签栏切换, 返回键不关闭
    private readonly string[] _pagePanels = { "RankMainPanel", "MessagePanel", "FriendPanel", "UserPanel" };

    /// <summary>
    /// The Canvas is cached on first use. Unity's == null is true for a destroyed object, so it is
    /// looked up again after that; GameObject.Find gives null when no active object has the name,
    /// and .transform then throws.
    /// </summary>
    private Transform canvas
    {
        get
        {
            if (_canvas == null)
            {
                _canvas = GameObject.Find("Canvas").transform;
            }
            return _canvas;
        }
    }

    public void ShowPanel(string panelName)
    {
        ShowPanel<MyBasePanel>(panelName);
    }

    public T ShowPanel<T>(string panelName) where T : MyBasePanel
    {
        T panel = GetPanel<T>(panelName);
        if (panel != null)
        {
            panel.ShowMe();
        }
        return panel;
    }

    public T GetPanel<T>(string panelName) where T : MyBasePanel
    {
        if (!_panelMap.ContainsKey(panelName))
        {
            LoadPanel(panelName);
        }

        MyBasePanel panel;
        _panelMap.TryGetValue(panelName, out panel);
        // as T gives null both when loading failed and when the panel is not a T, so ShowPanel<T>
        // then shows nothing and returns null.
        return panel as T;
    }

    public void HidePanel(string panelName)
    {
        if (_panelMap.ContainsKey(panelName))
        {
            _panelMap[panelName].HideMe();
        }
    }

    /// <summary>
    /// 隐藏除页签栏和标题栏外所有显示的界面
    /// </summary>
    public void HideAllPanel()
    {
        // Loops over a copy so that a HideMe override adding panels to the map cannot break the
        // enumeration. Panels made invisible with SetShowEnable(false) are skipped, and page
        // panels are hidden, since only the two fixed bars are spared.
        foreach (KeyValuePair<string, MyBasePanel> pair in new List<KeyValuePair<string, MyBasePanel>>(_panelMap))
        {
            if (pair.Value.gameObject.activeSelf && Array.IndexOf(_fixedPanels, pair.Key) < 0)
            {
                pair.Value.HideMe();
            }
        }
    }

    /// <summary>
    /// 返回键, 关闭最后打开的界面
    /// </summary>
    public void BackFrontPanel()
    {
        if (_showList.Count > 0)
        {
            // HideMe calls RemoveShowPanel, so each back press removes the newest panel and the
            // next press reaches the one before it.
            _showList[_showList.Count - 1].HideMe();
        }
    }

    /// <summary>
    /// 注册界面并初始化, 已注册的不再处理
    /// </summary>
    public void AddPanel(string panelName, MyBasePanel panel)
    {
        if (_panelMap.ContainsKey(panelName))
        {
            return;
        }
        _panelMap.Add(panelName, panel);
        panel.InitPanelInfo();
    }

    public void AddShowPanel(MyBasePanel panel)
    {
        //页签栏, 标题栏和页签页面显示时不算打开的界面, 返回键不关闭它们
        if (Array.IndexOf(_fixedPanels, panel.name) >= 0 || Array.IndexOf(_pagePanels, panel.name) >= 0)
        {
            return;
        }
        // Removing first moves a reopened panel to the end instead of listing it twice; opening A,
        // then B, then A again gives [B, A], so back closes A.
        _showList.Remove(panel);
        _showList.Add(panel);
    }

    public void RemoveShowPanel(MyBasePanel panel)
    {
        _showList.Remove(panel);
    }

    private void LoadPanel(string panelName)
    {
        //场景里已有的界面
        Transform trans = canvas.Find(panelName);
        GameObject obj;
        if (trans != null)
        {
            obj = trans.gameObject;
        }
        else
        {
            GameObject res = Resources.Load<GameObject>("UI/" + panelName);
            if (res == null)
            {
                // The name is not registered, so GetPanel returns null and the next request tries
                // loading it again.
                GlobalUtil.LogError("界面不存在:" + panelName);
                return;
            }
            obj = GameObject.Instantiate(res);
            // Instantiate appends "(Clone)" to the name; resetting it matters because AddShowPanel
            // checks panel.name against the fixed and page lists, and Start registers by name.
            obj.name = panelName;
            obj.transform.SetParent(canvas, false);
        }

        MyBasePanel panel = obj.GetComponent<MyBasePanel>();
        // A prefab with no MyBasePanel stays under Canvas unregistered; later requests find that
        // same object again through canvas.Find and still return null.
        if (panel != null)
        {
            AddPanel(panelName, panel);
        }
    }
}
