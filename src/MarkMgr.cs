using UnityEngine;

/// <summary>
/// 标记管理器
/// </summary>
public class MarkMgr : BaseManager<MarkMgr>
{
    /// <summary>
    /// 检查是否有此标记
    /// </summary>
    /// <param name="markIndex"></param>
    /// <returns></returns>
    public bool CheckMark(int markIndex)
    {
        if (UserMgr.GetInstance().mainUserInfo == null)
        {
            return false;
        }

        if ((UserMgr.GetInstance().mainUserInfo.userSet & markIndex) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 修改某个标记
    /// </summary>
    /// <param name="markIndex"></param>
    /// <param name="isAdd"></param>
    public void ChangeMark(int markIndex, bool isAdd)
    {
        if (UserMgr.GetInstance().mainUserInfo == null)
        {
            return;
        }
        int set = UserMgr.GetInstance().mainUserInfo.userSet;
        if (isAdd)
        {
            set |= markIndex;
        }
        else
        {
            if ((set & markIndex) != 0)
            {
                set ^= markIndex;
            }
        }
        UserMgr.GetInstance().mainUserInfo.userSet = set;

        UserMgr.GetInstance().SendCTL_ChangeUserInfoMsg(11, string.Empty, set, 0);
    }
}
