namespace com.game.module.HpMpFlow
{
    /// <summary>
    /// The server's commands of the potion bottles (M*256+S): 3_62 the bottles the role uses,
    /// 3_63 the answer to using one.
    /// </summary>
    public enum S_HpMpFlow : ushort
    {
        ROLE_USE_BOTTLE_LIST_INFO = 3 * 256 + 62,
        RESPONSE_USE_BOTTLE_INFO = 3 * 256 + 63
    }
}
