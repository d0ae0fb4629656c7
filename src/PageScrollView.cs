/*
 * Shows a horizontal pager of a user's pictures, with the head first and then the album entries,
 * plus one indicator dot per page when there are two or more. AddPicPath reuses existing PicImage
 * and PageIndex items by position, takes missing ones from the CachePoolMgr "User" pool and
 * returns surplus ones. CenterOnChild reports the centred picture, and CenterChange turns that
 * item's name into the page index for SetNowPage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 功能：图片滚动分页框
/// </summary>
public class PageScrollView : MonoBehaviour
{
    private ScrollRect _scrollRect;
    private int _nowPage = 0;//下标按0开始
    private int _maxPage;

    private RectTransform _rootContent;
    /// <summary>
    /// Width of one page: pictures sit PIC_W apart, and the content is PIC_W times the page count
    /// wide.
    /// </summary>
    private const int PIC_W = 1080;
    private CenterOnChild _centerOnChild;

    private List<PageIndex> _pageIndexs = new List<PageIndex>();
    private List<PicImage> _picImgs = new List<PicImage>();

    /// <summary>
    /// Spacing and height of the indicator dots; as public fields they can be set in the Inspector.
    /// </summary>
    public int INDEX_W = 60;
    public int INDEX_POS_Y = -430;

    private PageIndex _frontPageIndex;
    private void Awake()
    {
        _scrollRect = gameObject.GetComponent<ScrollRect>();
        _rootContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "picContent");
        _centerOnChild = gameObject.GetComponent<CenterOnChild>();
        _centerOnChild.onCenter += CenterChange;
    }


    private void CenterChange(GameObject obj) {
        // Picture items are named by their index when created, so the name parses as the page
        // number.
        SetNowPage(int.Parse(obj.name));
    }




    /// <summary>
    /// 增加一张图片路径
    /// </summary>
    public void AddPicPath(int userID,string head,string pic)
    {
        List<string> pics = new List<string>();
        if (head != string.Empty)
        {
            pics.Add( head);
        }
        // Empty split entries are skipped, so only non-empty names become pages.
        string[] imgs = TextUtil.splitStr(pic,1);
        for (int i = 0; i < imgs.Length; i++)
        {
            if (imgs[i] != string.Empty) {
                pics.Add(imgs[i]);
            }
        }
        _maxPage = pics.Count;
        _nowPage = 0;//再次刷新pic时，必须重置下标，再重新刷新显示的位置
        int beginIndexPos = 0;//索引图标位置
        if (_maxPage > 1)
        {
            // Centres the dots with integer math: 4 pages and INDEX_W 60 give -120, so the dots
            // sit at -120, -60, 0 and 60.
            beginIndexPos = -_maxPage * INDEX_W / 2;
        }
        else
        {
            // With one page or none, every dot goes back to the pool and none are shown.
            for (int i = 0; i < _pageIndexs.Count; i++)
            {
                _pageIndexs[i].ResetInfo();
                BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("User", _pageIndexs[i].gameObject);
            }
            _pageIndexs.Clear();
        }
        int picSiblingIndex = 0;//显示的图片在点列表的位置
        for (; picSiblingIndex < pics.Count; picSiblingIndex++)
        {
            if (_picImgs.Count > picSiblingIndex)
            {               
                _picImgs[picSiblingIndex].InitPicInfo(userID,pics[picSiblingIndex]);               
            }
            else {
                // New pictures are placed PIC_W apart and PIC_W/2 below the content origin, so
                // index 2 sits at (2160, -540).
                PicImage item = BaseManager<CachePoolMgr>.GetInstance().GetObject("User", "PicImage").GetComponent<PicImage>();
                item.transform.SetParent(_rootContent);
                item.transform.localScale = Vector3.one;
                (item.transform as RectTransform).anchoredPosition = Vector3.right * PIC_W * picSiblingIndex + Vector3.down * PIC_W / 2;
                item.InitPicInfo(userID,pics[picSiblingIndex]);
                item.name = picSiblingIndex.ToString();
                _picImgs.Add(item);
            }
            if (_maxPage > 1)
            {
                if (_pageIndexs.Count > picSiblingIndex)
                {
                    _pageIndexs[picSiblingIndex].SetSel(false);
                }
                else
                {
                    PageIndex indexItem = BaseManager<CachePoolMgr>.GetInstance().GetObject("User", "PageIndex").GetComponent<PageIndex>();
                    indexItem.transform.SetParent(this.transform);
                    indexItem.transform.localScale = Vector3.one;
                    indexItem.SetSel(false);
                    _pageIndexs.Add(indexItem);

                }
                (_pageIndexs[picSiblingIndex].transform as RectTransform).anchoredPosition = new Vector3(beginIndexPos + picSiblingIndex * INDEX_W, INDEX_POS_Y, 0);
            }
        }
        if (_maxPage > 1)
        {            
           
          
            // Starts on the first page and selects its dot.
            SetNowPage(0);
            //移除多余的索引图
            List<PageIndex> moreItems = new List<PageIndex>();
            for (int i = picSiblingIndex; i < _picImgs.Count; i++)
            {
                moreItems.Add(_pageIndexs[i]);

            }
            for (int i = 0; i < moreItems.Count; i++)
            {
                moreItems[i].ResetInfo();
                BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("User", moreItems[i].gameObject);
                _pageIndexs.Remove(moreItems[i]);

            }
            moreItems.Clear();
        }

        //移除多余的图片预制体
        List<PicImage> morePics = new List<PicImage>();
        // Pictures at indexes from the new count upward are reset and returned to the pool.
        for (int i = picSiblingIndex; i < _picImgs.Count; i++)
        {
            morePics.Add(_picImgs[i]);

        }
        for (int i = 0; i < morePics.Count; i++)
        {
            morePics[i].ResetInfo();
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("User", morePics[i].gameObject);
            _picImgs.Remove(morePics[i]);          
        }
        morePics.Clear();
        _rootContent.anchoredPosition = Vector2.zero;
        // The content stays at least one page wide even with no pictures.
        int len = _maxPage >= 1 ? _maxPage : 1;
        _rootContent.sizeDelta = new Vector3(PIC_W* len, 1080, 0);
        // Scrolling is only enabled with two or more pictures.
        _scrollRect.enabled = _picImgs.Count > 1;//步数大于1的时候才允许滑动
        _centerOnChild.UpdateCenterPos();


    }
    private void SetNowPage(int page)
    {
        _nowPage = page;
        if (_frontPageIndex != null)
        {
            _frontPageIndex.SetSel(false);
        }
        if (_pageIndexs.Count > 0)
        {
            // page must be below _pageIndexs.Count. The previous dot is unselected first, so only
            // one stays highlighted.
            _frontPageIndex = _pageIndexs[_nowPage];
            _frontPageIndex.SetSel(true);
        }
    }
}
