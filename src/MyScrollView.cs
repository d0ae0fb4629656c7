/*
 * Reuses a fixed set of "item" children under Content to show a longer list, and adds
 * pull-to-refresh at the top and pull-to-load-more at the bottom by sliding its own RectTransform.
 * Init must run first: it caches positions, finds Content, the two WaitTips and txtMore, and, if
 * looping is on, collects the items, hooks scrolling to WrapContent and lays them out. As Content
 * scrolls, WrapContent moves any item leaving the visible band a whole cycle away and reports its
 * new data index through the OnInitItem callback. Update watches for a release past a threshold,
 * fires the up or down callback and animates the slide until UpdateOver or Reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用说明
/// 1，把MyScrollView.cs添加到ScrollView的gameobject上
/// 2, 设置Content的锚点：Pivot.y=1
/// 3, Content的LocalPositiion设置(x,0),x为任意
/// 
/// x=margin of Horizontal
/// y=margin of Vertical + cell_y/2
/// 
/// 在游戏中调用SetMaxIndex设置列表总条数(SetMaxIndex(15)或SetMaxIndex(30)等)
/// </summary>
public class MyScrollView : MonoBehaviour
{

    /// <summary>
    /// Used three ways: the pull distance that triggers refresh or load more, how far the panel
    /// slides while loading, and extra height added below the last cell.
    /// </summary>
    public const int H_OFFSET = 200;

    //缓动时间
    private const float MOVE_TIME = 0.5f;

    /// <summary>
    /// 单行宽度的大小
    /// </summary>
    public int cell_x = 100;

    /// <summary>
    /// 单行高度的大小
    /// </summary>
    public int cell_y = 100;

    /// <summary>
    /// 提前出现在窗口里的偏移量，列表效果更好
    /// </summary>
    public int cell_offset = 0;

    /// <summary>
    /// 是否剔除content以外的组建
    /// </summary>
    public bool cullContent = true;


    /// <summary>
    /// _minIndex and _maxIndex form a half-open range of data indexes allowed on screen; _maxNum is
    /// the cycle length, so a wrapped item jumps cell_y * _maxNum.
    /// </summary>
    List<Transform> _childList = new List<Transform>();
    int _minIndex;
    int _maxIndex;
    int _maxNum;
    /// <summary>
    /// Re-wraps straight away; before Init the item list is empty and the call only stores the
    /// value.
    /// </summary>
    public void SetMaxIndex(int index)
    {
        _maxIndex = index;
        WrapContent();
    }
    /// <summary>
    /// Only stores the cycle length; it takes effect on the next WrapContent run.
    /// </summary>
    public void SetMaxNum(int num)
    {
        _maxNum = num;
    }

    bool _isOpenLoop = true;
    public bool IsOpenLoop
    {
        get
        {
            return _isOpenLoop;
        }
        set
        {
            _isOpenLoop = value;
        }
    }

    private Transform _contentRootTrans;
    private ScrollRect _scroll;
    private RectTransform _contentRoot;
    private E_MOVE_TYPE _nowMoveType;

    private OnInitItem _onInitItem;
    public void SetCallBack(OnInitItem callBack)
    {
        _onInitItem = callBack;
    }
    public delegate void OnInitItem(GameObject item, int wrapIndex);

    /// <summary>
    /// Content的起始位置
    /// </summary>
    private Vector2 _startPos;
    public void SetStarPos(int x, int y)
    {
        _startPos = new Vector2(x, y);
    }


    public void Init()
    {
        _rectTrans = transform as RectTransform;
        _initPos = _rectTrans.anchoredPosition;
        _moveSpeed = 400;
        // Load-more height threshold: this rect's height plus a fixed 1920.
        _viewH = (transform as RectTransform).sizeDelta.y + 1920;

        _contentRoot = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "Content");

        _upTip = GlobalUtil.GetChildGameObjectComponent<WaitTip>(gameObject, "WaitTipUp");
        _upTip.Init();
        _downTip = GlobalUtil.GetChildGameObjectComponent<WaitTip>(gameObject, "WaitTipDown");
        _downTip.Init();

        _txtMore = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtMore");

        _upTip.BeginUpdate();
        _downTip.BeginUpdate();

        // With looping off, no items are collected and no scroll listener is added, so WrapContent
        // has nothing to move.
        if (IsOpenLoop)
        {
            InitList();
        }

    }


    private void InitList()
    {
        InitValue();

        _childList.Clear();

        for (var i = 0; i < _contentRootTrans.childCount; i++)
        {
            // Only children whose name contains "item" (case-sensitive) are recycled; the tips and
            // text under Content are left alone.
            if (_contentRootTrans.GetChild(i).gameObject.name.IndexOf("item") != -1)
            {
                _childList.Add(_contentRootTrans.GetChild(i));
            }
        }

        ResetChildPosition();
    }

    private void InitValue()
    {
        // Keeps the range non-negative in size, so an empty range has _minIndex equal to
        // _maxIndex.
        if (_minIndex > _maxIndex)
        {
            _minIndex = _maxIndex;
        }

        _contentRootTrans = _contentRoot;
        _scroll = GetComponent<ScrollRect>();
        // Top pivot makes children lay out downward at negative y, which getRealIndex relies on.
        _contentRoot.pivot = new Vector2(0.5f, 1);

        // Every scroll change re-runs WrapContent; each InitValue call adds one more listener.
        _scroll.onValueChanged.AddListener(a =>
        {
            WrapContent();
        });
    }

    public RectTransform contentRoot { get { return _contentRoot; } }

    public RectTransform myRectTransform { get { return _rectTrans; } }

    /// <summary>
    /// Band example with cell_y 100, _maxNum 5, offset 0 and start y -50: maxPos is 50 and minPos
    /// is -50 - 400 = -450. Item 0 sits at -50; with Content scrolled to 120, childPos is 70, above
    /// 50, so it moves to -550, whose index is 5.
    /// </summary>
    private void WrapContent()
    {
        // 需要显示的位置上限
        var maxPos = _startPos.y + cell_y + cell_offset;
        // 需要显示的位置下限
        var minPos = _startPos.y - cell_y * (_maxNum - 1) - cell_offset;

        for (var i = 0; i < _childList.Count; i++)
        {
            var go = _childList[i];
            var childPos = go.localPosition.y + _contentRoot.anchoredPosition.y;




            // 如果当前的位置大于需要显示的上限
            if (childPos > maxPos)
            {
                // 增加1次_childList，就将位置设定为继续显示的位置
                var newPos = (Vector2)go.localPosition;
                newPos.y -= cell_y * _maxNum;
                var realIndex = getRealIndex(newPos);

                // Outside the data range the item stays where it is and may then be culled by the
                // check below.
                if (realIndex >= _minIndex && realIndex < _maxIndex)
                {
                    // Only downward moves grow Content, so the ScrollRect can reach the new cell;
                    // upward moves leave its height alone.
                    UpdateRectsize(newPos);
                    go.localPosition = newPos;
                    UpdateItem(go, realIndex);
                }
            }

            // 如果当前到前位置小于需要显示的下限
            if (childPos < minPos)
            {
                // 减1次_childList，就将位置设定为继续显示的位置
                var newPos = (Vector2)go.localPosition;
                newPos.y += cell_y * _maxNum;
                var realIndex = getRealIndex(newPos);

                if (realIndex >= _minIndex && realIndex < _maxIndex)
                {
                    go.localPosition = newPos;
                    UpdateItem(go, realIndex);
                }
            }

            // Shows only items strictly inside the band, judged after any move in this pass.
            if (cullContent)
            {
                var pos = (Vector2)go.localPosition;
                if (pos.y + _contentRoot.anchoredPosition.y < maxPos && pos.y + _contentRoot.anchoredPosition.y > minPos)
                {
                    go.gameObject.SetActive(true);
                }
                else
                {
                    go.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Turns a y into a data index: ceil(-y / cell_y) - 1. With cell_y 100, y -50 gives 0 and y
    /// -550 gives 5; a start y of 0 would give -1 for the first item.
    /// </summary>
    private int getRealIndex(Vector2 pos)
    {
        return Mathf.CeilToInt(-pos.y / cell_y) - 1;
    }

    /// <summary>
    /// Lays item i at start y minus i * cell_y, filling and showing those in the data range and
    /// hiding the rest; nothing is shown while _maxIndex is 0.
    /// </summary>
    public void ResetChildPosition()
    {
        var pos = _startPos;

        var size = _childList.Count;
        for (var i = 0; i < size; i++)
        {
            var tr = _childList[i];
            tr.localPosition = new Vector2(pos.x, pos.y - i * cell_y);

            if (i >= _minIndex && i < _maxIndex && _maxIndex != 0)
            {
                // cullContent is rewritten for every item, so it ends up decided by the last item
                // alone.
                cullContent = true;
                tr.gameObject.SetActive(true);
                UpdateRectsize(tr.localPosition);
                UpdateItem(tr, i);
            }
            else
            {
                tr.gameObject.SetActive(false);
                cullContent = false;

            }
        }
    }

    /// <summary>
    /// Height reaches just past the given cell: y -450 with cell_y 100 gives 450 + 100 + 200 = 750.
    /// </summary>
    private void UpdateRectsize(Vector2 pos)
    {
        _contentRoot.sizeDelta = new Vector2(_contentRoot.sizeDelta.x, -pos.y + cell_y + H_OFFSET);
    }

    private void UpdateItem(Transform item, int index)
    {
        if (_onInitItem != null)
        {
            _onInitItem(item.gameObject, index);
        }
    }

    public void ChangeRectTransformTop(int top)
    {
        // The new anchored position becomes the rest point that all slides return to.
        myRectTransform.offsetMax = new Vector2(myRectTransform.offsetMax.x, top);
        _initPos = _rectTrans.anchoredPosition;
    }

    #region 上拉刷新

    private WaitTip _upTip;//提示
    private WaitTip _downTip;//提示
    private Text _txtMore;//没有更多数据
    private Vector2 _initPos;//初始位置

    /// <summary>
    /// Stays true from a triggered slide until the INIT slide finishes or Reset runs, blocking new
    /// triggers meanwhile.
    /// </summary>
    private bool _isUpdate = false;//是否是到了上拉刷新的位置了
    private bool _isNoUpdate;//阻止下拉加载更多

    private float _viewH;//显示范围
    private CallBack _upCallBack;
    private CallBack _downCallBack;

    public void SetCallBack(CallBack upCall, CallBack downCall)
    {
        _upCallBack = upCall;
        _downCallBack = downCall;
    }

    private float _moveSpeed;//当前移动速度
    private float _endY;//停止时的位置

    private RectTransform _rectTrans;

    /// <summary>
    /// Mouse release only counts when this is true.
    /// </summary>
    private bool _isWin = false;//是否是Win系统
    /// <summary>
    /// UP uses negative speed and moves this panel down; DOWN moves it up; INIT returns to rest.
    /// </summary>
    private enum E_MOVE_TYPE
    {
        NULL,
        UP,
        DOWN,
        INIT,
    }


    /// <summary>
    /// Sets speed and the stop point for the slide; NULL leaves both as they were.
    /// </summary>
    private void ChagneMoveType(E_MOVE_TYPE type)
    {
        _nowMoveType = type;
        switch (_nowMoveType)
        {
            case E_MOVE_TYPE.UP:
                _moveSpeed = -400;
                _endY = _initPos.y - H_OFFSET;
                break;
            case E_MOVE_TYPE.DOWN:
                _moveSpeed = 400;
                _endY = _initPos.y + H_OFFSET;
                break;
            case E_MOVE_TYPE.INIT:
                _moveSpeed = 400;
                _moveSpeed = _rectTrans.anchoredPosition.y >= _initPos.y ? -_moveSpeed : _moveSpeed;
                _endY = _initPos.y;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // && binds before ||: either a single-touch end with no update running, or a mouse release
        // with no update running and _isWin set.
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && !_isUpdate || Input.GetMouseButtonUp(0) && !_isUpdate && _isWin)
        {
            // Content dragged down 200 or more triggers refresh.
            if (_contentRoot.localPosition.y <= -H_OFFSET)
            {
                _isUpdate = true;

                ChagneMoveType(E_MOVE_TYPE.UP);

                if (_upCallBack != null)
                {
                    //清除缓存
                    Resources.UnloadUnusedAssets();
                    _upCallBack();
                }
            }
            else if (_contentRoot.sizeDelta.y >= _viewH)
            {
                // Load more fires near the bottom: with Content height 3000 and _viewH 2720,
                // Content must reach y 480 or more, and only while _isNoUpdate is false.
                if (_contentRoot.localPosition.y >= contentRoot.sizeDelta.y - _viewH + (float)H_OFFSET && !_isNoUpdate)
                {
                    _isUpdate = true;

                    ChagneMoveType(E_MOVE_TYPE.DOWN);


                    if (_downCallBack != null)
                    {
                        _downCallBack();
                    }
                }
            }
        }
        //移动
        switch (_nowMoveType)
        {
            case E_MOVE_TYPE.DOWN:
                _rectTrans.anchoredPosition += Vector2.up * Time.deltaTime * _moveSpeed;
                if (_rectTrans.anchoredPosition.y >= _endY)
                {
                    _rectTrans.anchoredPosition = _initPos + Vector2.up * H_OFFSET;
                    ChagneMoveType(E_MOVE_TYPE.NULL);
                }
                break;
            case E_MOVE_TYPE.UP:
                _rectTrans.anchoredPosition += Vector2.up * Time.deltaTime * _moveSpeed;
                if (_rectTrans.anchoredPosition.y <= _endY)
                {
                    _rectTrans.anchoredPosition = _initPos - Vector2.up * H_OFFSET;
                    ChagneMoveType(E_MOVE_TYPE.NULL);
                }
                break;
            case E_MOVE_TYPE.INIT:
                _rectTrans.anchoredPosition += Vector2.up * Time.deltaTime * _moveSpeed;
                // Direction decides the stop test, so the slide ends on whichever side it
                // approaches from.
                if (_moveSpeed < 0 && _rectTrans.anchoredPosition.y <= _endY
                    ||
                    _moveSpeed > 0 && _rectTrans.anchoredPosition.y >= _endY)
                {
                    _isUpdate = false;
                    _rectTrans.anchoredPosition = _initPos;
                    ChagneMoveType(E_MOVE_TYPE.NULL);

                }
                break;
            default:
                break;
        }



    }

    /// <summary>
    /// Starts the refresh slide without calling the up callback.
    /// </summary>
    public void UpdateUp()
    {
        _isUpdate = true;

        ChagneMoveType(E_MOVE_TYPE.UP);
    }

    /// <summary>
    /// Stops any slide, returns to rest, allows loading more again and puts Content back at zero.
    /// </summary>
    public void Reset()
    {
        _isUpdate = false;

        ChagneMoveType(E_MOVE_TYPE.NULL);

        _rectTrans.anchoredPosition = _initPos;
        _isNoUpdate = false;
        contentRoot.localPosition = Vector3.zero;
        _downTip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the slide back to rest; it clears _isUpdate when it arrives.
    /// </summary>
    public void UpdateOver()
    {
        ChagneMoveType(E_MOVE_TYPE.INIT);
    }

    #endregion
    /// <summary>
    /// 设置不可加载
    /// </summary>
    public void SetNotUpdate(bool notUpdate, bool isShowNoMore = true)
    {
        // "No more" text shows only when loading is blocked and isShowNoMore is true.
        _isNoUpdate = notUpdate;
        _downTip.gameObject.SetActive(!notUpdate);
        _txtMore.gameObject.SetActive(notUpdate && isShowNoMore);
    }

}
