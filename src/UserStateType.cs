/// <summary>
/// 用户状态, 包月用户发消息不收费
/// </summary>
public enum UserStateType
{
    UserState_Month = 5,
}
