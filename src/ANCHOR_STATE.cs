namespace MuchDLL
{
    /// <summary>
    /// 主播审核状态, 与 E_USER_STATE 相同
    /// </summary>
    public enum ANCHOR_STATE
    {
        NORMAL = 1,     //正常
        WAITAUDIT,      //等待审核
        FAIL,           //审核失败
        ANCHOR,         //主播
    }
}
