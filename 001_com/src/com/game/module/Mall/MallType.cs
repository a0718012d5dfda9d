namespace com.game.module.Mall
{
    /// <summary>Mall pages of MallMode.GetPLimitgoods: the mall (1) and the diamond shop (5).</summary>
    public enum MallType
    {
        MALL = 1,
        ZSSC = 5,
    }
}
