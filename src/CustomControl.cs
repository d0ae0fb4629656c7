/*
 * Forwards Unity pointer and drag events from a UI element to the nearest MyBasePanel on this
 * object or its ancestors. It passes itself, so the panel tells controls apart, for example by
 * name as FriendPanel does. PointerEventData is not passed on. The panel is looked up on the first
 * event and then cached. When there is no panel, the search repeats on every event and the event
 * is dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 挂在界面控件上, 把控件的点击拖拽事件传给所属的界面
/// </summary>
public class CustomControl : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler,
    IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private INormalEvent _panel;

    /// <summary>
    /// 向上查找所属的界面
    /// </summary>
    private INormalEvent panel
    {
        // The walk goes upward from this transform; the first MyBasePanel found is kept in _panel,
        // and later calls return it at once.
        get
        {
            Transform trans = transform;
            while (_panel == null && trans != null)
            {
                _panel = trans.GetComponent<MyBasePanel>();
                trans = trans.parent;
            }
            return _panel;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnPointerClick(this);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnPointerEnter(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnPointerExit(this);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnPointerDown(this);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnPointerUp(this);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnBeginDrag(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnDrag(this);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.OnEndDrag(this);
        }
    }
}
