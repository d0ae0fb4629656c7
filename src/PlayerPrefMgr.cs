/*
 * Wraps PlayerPrefs for login details, a one-time welcome flag and the set of chat ids with unread
 * messages. Unread ids are kept as one string joined with ';', e.g. "3;7". AddNewChat and
 * DelNewChat rewrite it and then update the main-screen indicator through MainMgr. AddNewChat also
 * plays a sound through MusicMgr unless the MarkMgr check for SettingSoundMark.ID.AllMsg is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPrefMgr : BaseManager<PlayerPrefMgr> {

    private const string PLAYER_ID = "player_id";
    private const string PLAYER_ACCOUNT = "player_accout";
    private const string PLAYER_PASSWORD = "player_password";
    //是否有新消息
    private const string NEW_CHAT_ID = "new_chat_id";
    // 显示弹窗
    private const string SHOW_TIPS = "show_welcome";

    public PlayerPrefMgr()
    {
        
    }

    /// <summary>
    /// 获取是否显示欢迎
    /// </summary>
    public bool GetShowWelcom()
    {
        // Reads 1 (show) when the key was never set. ShowedWelcom writes 0 under the same suffixed
        // key, so the welcome shows until then.
        return PlayerPrefs.GetInt(SHOW_TIPS + "1.1.5", 1) == 1;
    }

    /// <summary>
    /// 显示过欢迎
    /// </summary>
    public void ShowedWelcom()
    {
        PlayerPrefs.SetInt(SHOW_TIPS + "1.1.5", 0);
    }


    /// <summary>
    /// 获取玩家账号
    /// </summary>
    /// <returns></returns>
    public string GetPlayerAccount()
    {
        return PlayerPrefs.GetString(PLAYER_ACCOUNT, string.Empty);
    }

    /// <summary>
    /// 设置玩家账号
    /// </summary>
    public void SavePlayerAccount(string account)
    {
        PlayerPrefs.SetString(PLAYER_ACCOUNT, account);
    }


    /// <summary>
    /// 获取玩家密码
    /// </summary>
    public string GetPlayerPassword()
    {
        return PlayerPrefs.GetString(PLAYER_PASSWORD, string.Empty);
    }

    /// <summary>
    /// 保存玩家密码
    /// </summary>

    public void SavePlayerPassword(string pw)
    {
        PlayerPrefs.SetString(PLAYER_PASSWORD, pw);
    }

    /// <summary>
    /// 获取Palyer
    /// </summary>
    public int GetPlayerID()
    {
        // -1 is returned when no id has been saved.
        return PlayerPrefs.GetInt(PLAYER_ID, -1);
    }

    /// <summary>
    /// 保存UserId
    /// </summary>
    public void SaveUserID(int id)
    {
        PlayerPrefs.SetInt(PLAYER_ID, id);
    }

	/// <summary>
	/// 判断是否存在未读消息
	/// </summary>
	/// <returns><c>true</c>, if a chat was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsNewChat()
	{
		// True whenever any unread-id string is stored, whatever its contents.
		return PlayerPrefs.GetString(NEW_CHAT_ID, string.Empty).Equals(string.Empty) == false;
	}

	/// <summary>
	/// 获取id是否来自未曾查阅的消息
	/// </summary>
    public bool GetIsNewChat(int id)
    {
        string str = PlayerPrefs.GetString(NEW_CHAT_ID, string.Empty);
        if (str.Equals(string.Empty))
        {
            return false;
        }

        // Matching compares whole tokens against the decimal text of id, so 7 matches "7" but not
        // "17".
        List<string> strNewIdList = new List<string>(TextUtil.splitStr(str, 1));


        // 判断是否含有改id
        if (strNewIdList.IndexOf(id.ToString()) != -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当有新消息的时候添加
    /// </summary>
    public void AddNewChat(int id)
    {
		// 当id==-1的表示系统消息
		if (id == -1) {
			// Nothing is stored, shown or played for -1.
			return;
		}

        // 获取字符串
        string str = PlayerPrefs.GetString(NEW_CHAT_ID, string.Empty);

        // 切分
        List<string> strNewIdList = new List<string> (TextUtil.splitStr(str, 1));
        

        // 判断是否含有改id
        if (strNewIdList.IndexOf(id.ToString()) == -1)
        {
            // 保存起来
            if (str != string.Empty)
            {
                // The separator goes only between ids, never before the first.
                str += ";";
                str += id.ToString();
            }
            else
            {
                str += id.ToString();
            }
        }
        
        // Saved even when id was already listed: with "3" stored, AddNewChat(7) saves "3;7" and
        // AddNewChat(3) saves "3" again.
        PlayerPrefs.SetString(NEW_CHAT_ID, str);

        // The indicator is on whenever any unread id remains.
        BaseManager<MainMgr>.GetInstance().UpdateMainMsgTips(str.Equals(string.Empty) == false);
        
        // 音频反馈
		if (str.Equals(string.Empty) == false && BaseManager<MarkMgr>.GetInstance().CheckMark( (int)SettingSoundMark.ID.AllMsg ) == false)
        {
            // Plays when at least one unread id exists and the AllMsg mark check returns false,
            // including for an id that was already listed.
            BaseManager<MusicMgr>.GetInstance().PlaySound("msg", false);
        }
    }

    /// <summary>
    /// 删除id是当消息记录查阅
    /// </summary>
    public void DelNewChat(int id)
    {
        // 当id==-1的表示系统消息
        if (id == -1)
        {
			return;
        }
        string str = PlayerPrefs.GetString(NEW_CHAT_ID, string.Empty);
        if (str.Equals(string.Empty))
        {
            return;
        }

        List<string> strNewIdList = new List<string>(TextUtil.splitStr(str, 1));
        
        // index is -1 when id is not listed, and the string is then rebuilt unchanged.
        int index = strNewIdList.IndexOf(id.ToString());
        if (index != -1)
        {
            // 移除
            strNewIdList.RemoveAt(index);
        }


        // 重新生成字符串
        str = string.Empty;
        // Rejoins with ';' between tokens only; e.g. removing 3 from "3;7" stores "7", and
        // removing the last id stores an empty string.
        for (int i = 0; i < strNewIdList.Count; i++)
        {
            str = str + strNewIdList[i];
            if (i != strNewIdList.Count - 1 )
            {
                str += ";";
            }
        }

        PlayerPrefs.SetString(NEW_CHAT_ID, str);
        
        BaseManager<MainMgr>.GetInstance().UpdateMainMsgTips(str.Equals(string.Empty) == false);
        
    }


}
