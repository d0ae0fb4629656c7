/*
 * Base component for UI panels, registered with UIManager under its GameObject name. ShowMe and
 * HideMe toggle the GameObject and add it to or remove it from UIManager's list of open panels,
 * the list the back key closes from. Subclasses override InitPanelInfo, which UIManager calls once
 * when the panel is registered, and the pointer and drag callbacks, which are empty here.
 */
using UnityEngine;

/// <summary>
/// 界面基类, 由 UIManager 加载管理, 子控件的点击通过 CustomControl 回调到这里
/// </summary>
public class MyBasePanel : MonoBehaviour, INormalEvent
{
    //是否正在显示
    public bool isShow = false;

    //是否是全屏覆盖的界面, 显示时放到最前面
    private bool _isCover = false;

    public MyBasePanel()
    {
    }

    //场景里自带的界面在这里注册, 从资源加载的界面已经由 UIManager 注册过
    void Start()
    {
        // AddPanel returns early for a name already in the map, so a panel that LoadPanel has
        // already registered is not initialised a second time, and a second panel with the same
        // name is ignored.
        BaseManager<UIManager>.GetInstance().AddPanel(name, this);
    }

    /// <summary>
    /// 初始化界面信息, 只调用一次
    /// </summary>
    public virtual void InitPanelInfo()
    {
    }

    public virtual void ShowMe()
    {
        gameObject.SetActive(true);
        if (_isCover)
        {
            // Moving the panel to the last child of its parent draws it over its siblings; this
            // happens only after a subclass has called SetCoverPanel(true).
            transform.SetAsLastSibling();
        }
        isShow = true;
        BaseManager<UIManager>.GetInstance().AddShowPanel(this);
    }

    public virtual void HideMe()
    {
        gameObject.SetActive(false);
        isShow = false;
        BaseManager<UIManager>.GetInstance().RemoveShowPanel(this);
    }

    /// <summary>
    /// 设置界面是否可见, 不改变显示状态
    /// </summary>
    public void SetShowEnable(bool enable)
    {
        // Unlike ShowMe and HideMe, this leaves isShow and UIManager's open list unchanged, so the
        // back key still counts the panel while it is invisible.
        gameObject.SetActive(enable);
    }

    protected void SetCoverPanel(bool isCover)
    {
        _isCover = isCover;
    }

    /// <summary>
    /// 获取界面上的控件
    /// </summary>
    protected T GetControl<T>(string controlName) where T : Component
    {
        return GlobalUtil.GetChildGameObjectComponent<T>(gameObject, controlName);
    }

    public virtual void OnPointerClick(CustomControl control)
    {
    }

    public virtual void OnPointerEnter(CustomControl control)
    {
    }

    public virtual void OnPointerExit(CustomControl control)
    {
    }

    public virtual void OnPointerDown(CustomControl control)
    {
    }

    public virtual void OnPointerUp(CustomControl control)
    {
    }

    public virtual void OnDrag(CustomControl control)
    {
    }

    public virtual void OnBeginDrag(CustomControl control)
    {
    }

    public virtual void OnEndDrag(CustomControl control)
    {
    }
}
