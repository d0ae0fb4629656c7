/*
 * Snaps a ScrollRect's content so that a chosen active child lands where the first active child
 * sat when UpdateCenterPos last ran. UpdateCenterPos stores, for each active child, the content
 * position that puts it there. Update cancels snapping on left mouse press. On release it calls
 * Center, which picks the stored position nearest the current one, raises onCenter and starts an
 * eased move. Awake turns off inertia, so the content does not coast after release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void OnCenterHandler(GameObject centerChild);

/// <summary>
/// 功能：ScrollRect 松手后把离中心最近的子物体移到中心, 和 ScrollRect 放在同一个物体上
/// 调用 UpdateCenterPos 时 Content 的位置就是第一个子物体居中的位置
/// </summary>
public class CenterOnChild : MonoBehaviour
{
    //居中移动速度
    public float centerSpeed = 10;

    //居中的子物体变化
    public event OnCenterHandler onCenter;

    private ScrollRect _scrollRect;
    private RectTransform _content;

    /// <summary>
    /// This list runs parallel to _centerPos: _centerPos[i] is the content position that centres
    /// _centerChilds[i], and both are rebuilt together.
    /// </summary>
    private List<GameObject> _centerChilds = new List<GameObject>();
    private List<Vector2> _centerPos = new List<Vector2>();

    private bool _isCentering;
    private Vector2 _targetPos;

    void Awake()
    {
        _scrollRect = GetComponent<ScrollRect>();
        _scrollRect.inertia = false;
        _content = _scrollRect.content;
    }

    /// <summary>
    /// 子物体变化后重新计算每个子物体居中时 Content 的位置
    /// </summary>
    public void UpdateCenterPos()
    {
        // A snap in progress is cancelled because its target belongs to the old layout.
        _isCentering = false;
        _centerChilds.Clear();
        _centerPos.Clear();
        Vector2 firstPos = Vector2.zero;
        for (int i = 0; i < _content.childCount; i++)
        {
            RectTransform child = _content.GetChild(i) as RectTransform;
            // Inactive children are skipped, so list indices count active children only.
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            if (_centerChilds.Count == 0)
            {
                firstPos = child.anchoredPosition;
            }
            _centerChilds.Add(child.gameObject);
            // Example: the content is at x=0, the first child at x=100 and another at x=300, so
            // the content must go to 0-(300-100) = -200.
            _centerPos.Add(_content.anchoredPosition - (child.anchoredPosition - firstPos));
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _isCentering = false;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Center();
        }

        if (_isCentering)
        {
            Vector2 pos = _content.anchoredPosition;
            // Each frame covers a fraction t of the remaining distance; speed 10 at 60 fps gives
            // t≈0.17. At t>=1, or within 1 unit, the content jumps to the target instead of
            // overshooting.
            float t = Time.deltaTime * centerSpeed;
            if (t >= 1 || Vector3.Distance(pos, _targetPos) < 1)
            {
                _content.anchoredPosition = _targetPos;
                _isCentering = false;
            }
            else
            {
                _content.anchoredPosition = pos + (_targetPos - pos) * t;
            }
        }
    }

    //松手时移向最近的子物体
    private void Center()
    {
        if (_centerPos.Count == 0)
        {
            return;
        }
        Vector2 pos = _content.anchoredPosition;
        int index = 0;
        // This is a linear search, and on a tie the earlier child wins.
        for (int i = 1; i < _centerPos.Count; i++)
        {
            if (Vector3.Distance(pos, _centerPos[i]) < Vector3.Distance(pos, _centerPos[index]))
            {
                index = i;
            }
        }
        // If the content is already within 1 unit of the nearest slot, there is no move and no
        // onCenter.
        if (Vector3.Distance(pos, _centerPos[index]) < 1)
        {
            return;
        }
        _targetPos = _centerPos[index];
        _isCentering = true;
        // onCenter fires when the move starts, not when it arrives.
        if (onCenter != null)
        {
            onCenter(_centerChilds[index]);
        }
    }
}
