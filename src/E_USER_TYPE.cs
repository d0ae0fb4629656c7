/// <summary>
/// UserItemInfo.userType 用户类型, 与 E_USER_STATE 相同
/// </summary>
public enum E_USER_TYPE
{
    BUSINESSMAN = E_USER_STATE.ANCHOR,  //主播
}
