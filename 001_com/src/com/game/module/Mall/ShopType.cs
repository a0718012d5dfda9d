namespace com.game.module.Mall
{
    /// <summary>A mall page of MallMode.GetPLimitgoods by the goods it sells: ST_ITEM the items (MallType.MALL).</summary>
    public enum ShopType
    {
        ST_ITEM = (int)MallType.MALL
    }
}
