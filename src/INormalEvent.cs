/*
 * Declares pointer and drag handlers that each receive the CustomControl raising the event, plus
 * UIEventCallBack, a single-handler delegate of the same shape.
 */
using UnityEngine;

public delegate void UIEventCallBack(CustomControl obj);

public interface INormalEvent
{
    void OnPointerClick(CustomControl control);

    void OnPointerEnter(CustomControl control);

    void OnPointerExit(CustomControl control);

    void OnPointerDown(CustomControl control);

    void OnPointerUp(CustomControl control);



    void OnDrag(CustomControl control);

    void OnBeginDrag(CustomControl control);

    void OnEndDrag(CustomControl control);
}
