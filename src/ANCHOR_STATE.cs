namespace MuchDLL
{
    /// <summary>
    /// 主播审核状态, 与 E_USER_STATE 相同
    /// </summary>
    public enum ANCHOR_STATE
    {
        WAITAUDIT = E_USER_STATE.WAITING,      //等待审核
    }
}
