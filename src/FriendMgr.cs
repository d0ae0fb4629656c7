/*
 * Keeps the client's friend state in three maps keyed by friend id: friends, blacklisted players
 * and pending incoming requests. These maps are shared with the panels that list them. The Send
 * methods build CTL messages and hand them to MessageMgr. The RecLTC methods, called by the LTC
 * handlers, update the maps and then have FriendPanel, BlackOrderPanel or FriendAddPanel rebuild.
 * The friend and black maps are refilled in SortFriend order after each insertion, and the panels
 * lay out rows by enumerating these maps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FriendMgr : BaseManager<FriendMgr>
{
	public Dictionary<int, FriendInfo> myFriendMap = new Dictionary<int, FriendInfo>();
	public Dictionary<int, FriendInfo> blackMap = new Dictionary<int, FriendInfo>();
	/// <summary>
	/// Pending requests from other players; while any are present, the new-friend tips are shown.
	/// </summary>
	public Dictionary<int, FriendInfo> waitCheckMap = new Dictionary<int, FriendInfo>();

	public void UpdateNewFriendTip()
	{
		// Both panels are fetched and updated every time; the tip is shown exactly when at least
		// one request is pending.
		MainPanel mainpanel = UIManager.GetInstance().GetPanel<MainPanel>("MainPanel");
		mainpanel.ShowOrHideFriendTips(waitCheckMap.Count>0);
		FriendPanel panel = UIManager.GetInstance().GetPanel<FriendPanel>("FriendPanel");
		panel.ShowNewFriendTip(waitCheckMap.Count > 0);
	}

	public void RemoveWaitFriend(int id)
	{
		// Ids that are not pending are ignored, so a second reject click sends nothing.
		if(waitCheckMap.ContainsKey(id)){
			waitCheckMap.Remove(id);
			SendCTL_CheckAddFriendMsg(id,false);
			FriendAddPanel panel = UIManager.GetInstance().GetPanel<FriendAddPanel>("FriendAddPanel");
			panel.UpdateInfo();
			UpdateNewFriendTip();
		}
	}
	#region 发送CTL消息
	public void SendCTL_CheckAddFriendMsg(int id, bool isAgree)
	{
		CTL_CheckAddFriendMsg msg = new CTL_CheckAddFriendMsg();
		msg.friendID = id;
		// The bool travels as one byte: 1 for accept, 0 for reject.
		msg.isAgree = isAgree ? (byte)1 : (byte)0;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

	public void SendCTL_DelFriendMsg(int id)
	{
		CTL_DelFriendMsg msg = new CTL_DelFriendMsg();
		msg.friendID = id;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

	public void SendCTL_RequestAddFriendMsg(int id)
	{
		CTL_RequestAddFriendMsg msg = new CTL_RequestAddFriendMsg();
		msg.friendId = id;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

	public void SendCTL_RequestFriendListMsg()
	{
		CTL_RequestFriendListMsg msg = new CTL_RequestFriendListMsg();
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}

	public void SendCTL_AddBlackMsg(int id)
	{
		CTL_UpdateFriendTypeMsg msg = new CTL_UpdateFriendTypeMsg();
		msg.friendID = id;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
		
		// When the id is in myFriendMap and not in blackMap, the whole list is re-requested, and
		// RecLTC_RequestFriendListMsg rebuilds both maps from the reply.
		if(myFriendMap.ContainsKey(id) && !blackMap.ContainsKey(id)){
			SendCTL_RequestFriendListMsg();
		}
	}
	#endregion

	#region 解析LTC消息
	public void RecLTC_FriendLoginMsg(LTC_FriendLoginMsg msg)
	{
		// Only the map that holds the id is updated; unknown ids are ignored.
		if(myFriendMap.ContainsKey(msg.friendID)){
			myFriendMap[msg.friendID].online = msg.online;
		}else if(blackMap.ContainsKey(msg.friendID)){
			blackMap[msg.friendID].online = msg.online;
		}
	}

	public void RecLTC_AddFriendMsg(LTC_AddFriendMsg msg)
	{
		// The answered request is dropped from the pending map first, with the add panel and tips
		// refreshed, whatever type the reply carries.
		if(waitCheckMap.ContainsKey(msg.friendInfo.friendID)){
			waitCheckMap.Remove(msg.friendInfo.friendID);
			FriendAddPanel panel = UIManager.GetInstance().GetPanel<FriendAddPanel>("FriendAddPanel");
			panel.UpdateInfo();
			UpdateNewFriendTip();
		}

		if(msg.friendInfo.friendType == 0){		//my friend
			// An id already present is left untouched, and no refresh happens.
			if(!myFriendMap.ContainsKey(msg.friendInfo.friendID)){
				myFriendMap.Add(msg.friendInfo.friendID, msg.friendInfo);
				// The map is cleared and refilled from a sorted copy, so FriendPanel's enumeration
				// walks names in SortFriend order.
				List<FriendInfo> sortedFriends = new List<FriendInfo>(myFriendMap.Values);
				sortedFriends.Sort(new Comparison<FriendInfo>(SortFriend));
				myFriendMap.Clear();
				for(int i=0; i< sortedFriends.Count; ++i)
				{
					myFriendMap.Add(sortedFriends[i].friendID, sortedFriends[i]);
				}
				FriendPanel panel = UIManager.GetInstance().GetPanel<FriendPanel>("FriendPanel");
				panel.UpdatePanel();
			}
		}else if(msg.friendInfo.friendType == 1){	//my black
			if(!blackMap.ContainsKey(msg.friendInfo.friendID)){
				blackMap.Add(msg.friendInfo.friendID, msg.friendInfo);
				List<FriendInfo> sortedFriends = new List<FriendInfo>(blackMap.Values);
				sortedFriends.Sort(new Comparison<FriendInfo>(SortFriend));
				blackMap.Clear();
				for(int i=0; i< sortedFriends.Count; ++i)
				{
					blackMap.Add(sortedFriends[i].friendID, sortedFriends[i]);
				}
				BlackOrderPanel panel = UIManager.GetInstance().GetPanel<BlackOrderPanel>("BlackOrderPanel");
				panel.UpdatePanel();
			}
		}else{
			// Any type other than 0 or 1 only shows a tip; no map changes.
			BaseManager<TipsMgr>.GetInstance().ShowCenterTip("该请求已过期!");
		}
	}

	public void RecLTC_DelFriendMsg(LTC_DelFriendMsg msg)
	{
		// The id is looked for among friends first, then in the blacklist; only the matching panel
		// rebuilds.
		if(myFriendMap.ContainsKey(msg.friendID)){
			myFriendMap.Remove(msg.friendID);
			FriendPanel panel = UIManager.GetInstance().GetPanel<FriendPanel>("FriendPanel");
			panel.UpdatePanel();
		}else if(blackMap.ContainsKey(msg.friendID)){
			blackMap.Remove(msg.friendID);
			BlackOrderPanel panel = UIManager.GetInstance().GetPanel<BlackOrderPanel>("BlackOrderPanel");
			panel.UpdatePanel();
		}
	}

	public void RecLTC_RequestAddFriendMsg(LTC_RequestAddFriendMsg msg)
	{
		for(int i=0;i<msg.needCheckList.Count;++i){
			// Duplicate ids, whether within the list or against existing entries, keep the first
			// copy; the tips and panel refresh even if nothing was added.
			if(!waitCheckMap.ContainsKey(msg.needCheckList[i].friendID)){
				waitCheckMap.Add(msg.needCheckList[i].friendID, msg.needCheckList[i]);
			}
		}
		UpdateNewFriendTip();
		FriendAddPanel panel = UIManager.GetInstance().GetPanel<FriendAddPanel>("FriendAddPanel");
		panel.UpdateInfo();
	}
	
	public void RecLTC_RequestFriendListMsg(LTC_RequestFriendListMsg msg)
	{
		// A full replacement: both maps are emptied, and the list is sorted in place. Each entry
		// then goes to myFriendMap if its type is 0 and to blackMap otherwise. A duplicate
		// friendID in the list makes Dictionary.Add throw.
		myFriendMap.Clear();
		blackMap.Clear();
		msg.friendList.Sort(new Comparison<FriendInfo>(SortFriend));
		for(int i=0;i<msg.friendList.Count;++i){
			if(msg.friendList[i].friendType == 0){
				myFriendMap.Add(msg.friendList[i].friendID,msg.friendList[i]);
			}else{
				blackMap.Add(msg.friendList[i].friendID, msg.friendList[i]);
			}
		}
		FriendPanel panel = UIManager.GetInstance().GetPanel<FriendPanel>("FriendPanel");
		panel.UpdatePanel();
		BlackOrderPanel blackPanel = UIManager.GetInstance().GetPanel<BlackOrderPanel>("BlackOrderPanel");
		blackPanel.UpdatePanel();
	}
	#endregion

	/// <summary>
	/// Orders by the value GetSpellByOneChar gives for the first character, then by name length.
	/// For two names starting with the same character with lengths 2 and 4, the 2-character name
	/// comes first. Equal lengths return 0, and List.Sort is unstable, so such pairs may come out
	/// in either order. Names must be non-empty because friendName[0] is read.
	/// </summary>
	public int SortFriend(FriendInfo a,FriendInfo b)
	{
		int aPinyinSort = SystemUtil.GetSpellByOneChar(a.friendName[0]);
		int bPinyinSort = SystemUtil.GetSpellByOneChar(b.friendName[0]);
		if(aPinyinSort < bPinyinSort){
			return -1;
		}else if(aPinyinSort == bPinyinSort){
			return a.friendName.Length.CompareTo(b.friendName.Length);
		}else{
			return 1;
		}
	}
}
