/*
 * Numeric enums for main pages, user and call states, tip titles, camera uses, user info fields
 * and rank types; code such as VideoChatMgr casts them to byte and compares them with message
 * fields.
 */
using UnityEngine;

public enum E_MAIN_PAGE
{
    NONE = 0,
    MAIN = 1,
    MSG,
    FRIENT,
    SELF,
    LOGIN,
}

public enum E_USER_STATE
{
    /// <summary>
    /// NORMAL through ANCHOR take 1 to 4, and ONLINE_STATE restarts at 1, so ONLINE_STATE through
    /// ANSWER_STATE share those same values; which meaning applies depends on the field the byte is
    /// compared with.
    /// </summary>
    NORMAL = 1,//正常
    WAITING,//等待审核
    FAIL,//认证失败
    ANCHOR, //主播

    //对方的通话状态 UserItemInfo.userState
    ONLINE_STATE = 1,//空闲
    CALLING_STATE,//呼叫中
    BUSY_STATE,//忙碌
    ANSWER_STATE,//通话中
}

public enum E_TIP_TITLE
{
    NULL = 0,
    TIP,
    WARNING,
    RECHARGE,
    ERROR,
}

public enum E_CAMERA_TYPE
{
    AUDITING_HEAD = 1,
    AUDITING_VIDEO_RECORDER,
    AUDITING_VIDEO_PLAY,
    EDITOR_PIC,
    EDITOR_HEAD,
    REAL_NAME_FRONT,
    RRAL_NAME_BACK
}

//用户信息类型
public enum E_USER_INFO_TYPE
{
    PASS_WORD = 1,
    SEX,
    NAME,
    MONEY,
    HEAD,
    VIDEO,
    STATE,
    VIP_LEV,
    VIP_EXP,
    EMAIL,
    SETTING,
    BORN_POS,
    BORN_DATE,
    TAG,
    PIC,
    CHARGE_STANDARD,
    GIFT_INFO,
    INFORMATION,
    ANSWER_RATE,
    INCOME_MONEY,
    IDENTIFICATION,
    SHARE_USER_ID,
    SHARE_NUM,
    SHARE_REWARD,
    SHARE_TOTAL_REWARD,
}

public enum E_RANK_TYPE
{
    MAIN = 1,
    SKILL,
    MONEY,
}
