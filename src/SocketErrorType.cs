namespace MuchDLL
{
    /// <summary>
    /// 本地结束通话的原因, 与 E_OVER_CALL_TYPE 共用 RecOverCall 的类型, 不与它重复
    /// </summary>
    public static class SocketErrorType
    {
        public const byte ERROR_LINK_OVER = 20;    //连接断开
        public const byte ERROR_LOGOUT = 21;       //退出登录
    }
}
