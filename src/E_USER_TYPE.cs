/// <summary>
/// UserItemInfo.userType 用户类型, 与 E_USER_STATE 相同
/// </summary>
public enum E_USER_TYPE
{
    NORMAL = 1,     //普通用户
    BUSINESSMAN = 4,//主播
}
