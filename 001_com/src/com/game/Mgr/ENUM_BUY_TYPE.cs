namespace com.game.Mgr
{
    /// <summary>The currency a price is paid in (the StoreShopConst.MoneyType numbers: Gold, Diamond, Diam_Bind).</summary>
    public enum ENUM_BUY_TYPE : byte
    {
        GIFT_DIAMOND = 1,
        BY_GOLD = 2,
        BIND_DIAMOND = 10,
    }
}
