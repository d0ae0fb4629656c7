/*
 * Acts as a page indicator dot whose child imgSel shows while selected. It starts unselected, and
 * ResetInfo unselects it before it is pooled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 功能：分页索引项
/// </summary>
public class PageIndex : MonoBehaviour
{
    private Image _imgSel;
   

    void Awake()
    {
        _imgSel = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgSel");
        SetSel(false);
    }
  
    /// <summary>
    /// 设置选择
    /// </summary>
    /// <param name="isSel"></param>
    public void SetSel(bool isSel)
    {
        _imgSel.gameObject.SetActive(isSel);
    }

    public void ResetInfo() {
        SetSel(false);
    }
}
