/*
 * Lists the pending requests in FriendMgr.waitCheckMap as FriendAddItem rows. FriendMgr calls
 * UpdateInfo whenever that map changes. UpdateInfo restarts a coroutine that reuses existing rows
 * by index, takes new ones from the "Friend" pool, returns the surplus, and then sizes the content
 * to fit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendAddPanel : MyBasePanel
{
	/// <summary>
	/// Vertical spacing per row, in pixels.
	/// </summary>
	private const int OFFSET_H = 540;

	private RectTransform _contentRoot;
	private List<FriendAddItem> _addItems = new List<FriendAddItem>();
	private Coroutine _coroutine;

	public override void InitPanelInfo()
	{
		base.InitPanelInfo();
		_contentRoot = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Content");
		HideMe();
	}

	public void UpdateInfo()
	{
		// A rebuild that is still running is stopped first, so only one coroutine writes to
		// _addItems.
		if(_coroutine != null){
			BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_coroutine);
			_coroutine = null;
		}
		_coroutine = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(UpdateAddItem());
	}

	private IEnumerator<int> UpdateAddItem()
	{
		int index = 0;
		foreach(var info in BaseManager<FriendMgr>.GetInstance().waitCheckMap.Values){
			if(index < _addItems.Count){
				_addItems[index].InitInfo(info);
				(_addItems[index].transform as RectTransform).anchoredPosition = Vector3.down * OFFSET_H * index;
			}else{
				FriendAddItem addItem = BaseManager<CachePoolMgr>.GetInstance().GetObject("Friend", "FriendAddItem").GetComponent<FriendAddItem>();
				addItem.InitInfo(info);
				addItem.transform.SetParent(_contentRoot);
				addItem.transform.localScale = Vector3.one;
				(addItem.transform as RectTransform).anchoredPosition = Vector3.down * OFFSET_H * index;
				_addItems.Add(addItem);
			}
			index++;
			yield return 1;
		}
		List<FriendAddItem> waitDel = new List<FriendAddItem>();
		// Surplus rows are collected before removal, so removing from _addItems does not shift the
		// loop's indices.
		for(int i = index; i< _addItems.Count; i++){
			waitDel.Add(_addItems[i]);
		}
		for(int i = 0; i< waitDel.Count; i++){
			BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Friend", waitDel[i].gameObject);
			_addItems.Remove(waitDel[i]);
		}
		waitDel.Clear();

		// Height is rows times 540, so 3 rows give 1620, and no pending requests give 0.
		_contentRoot.sizeDelta = Vector2.up * _addItems.Count * OFFSET_H;
	}
}
