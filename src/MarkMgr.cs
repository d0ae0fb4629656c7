/*
 * Reads and changes bit flags in the logged-in user's userSet field and sends each change to the
 * server. When no user info is loaded, checks return false and changes are ignored.
 */
using UnityEngine;

/// <summary>
/// 标记管理器
/// </summary>
public class MarkMgr : BaseManager<MarkMgr>
{
    /// <summary>
    /// 检查是否有此标记
    /// </summary>
    /// <param name="mark"></param>
    /// <returns></returns>
    public bool CheckMark(int mark)
    {
        if (UserMgr.GetInstance().mainUserInfo == null)
        {
            return false;
        }

        // Returns true if any bit of mark is set, so a mark that combines several bits counts as
        // set when just one of them is on.
        if ((UserMgr.GetInstance().mainUserInfo.userSet & mark) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 修改某个标记
    /// </summary>
    /// <param name="mark"></param>
    /// <param name="isAdd"></param>
    public void ChangeMark(int mark, bool isAdd)
    {
        if (UserMgr.GetInstance().mainUserInfo == null)
        {
            return;
        }
        int set = UserMgr.GetInstance().mainUserInfo.userSet;
        if (isAdd)
        {
            set |= mark;
        }
        else
        {
            // XOR is applied only when at least one of the mark's bits is set; for a single-bit
            // mark this clears it, so set 5 with mark 4 becomes 1.
            if ((set & mark) != 0)
            {
                set ^= mark;
            }
        }
        UserMgr.GetInstance().mainUserInfo.userSet = set;

        // The whole updated set is sent rather than only the changed bit, and the local value has
        // already been changed without waiting for a reply.
        UserMgr.GetInstance().SendCTL_ChangeUserInfoMsg((byte)E_USER_INFO_TYPE.SETTING, string.Empty, set, 0);
    }
}
