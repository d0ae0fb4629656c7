/// <summary>
/// UserItemInfo.userType 用户类型
/// </summary>
public enum E_USER_TYPE
{
    NORMAL = 0,     //普通用户
    BUSINESSMAN,    //主播
}
