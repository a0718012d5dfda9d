namespace Proto
{
    /// <summary>
    /// Command ids of the limited shop (5_40, 5_41) that GoodsLimitsShopControl registers.
    /// </summary>
    public enum CMDGODS : uint
    {
        S2C_GOODSLIMITSHOP = 1320,
        S2C_GOODSLIMITSHOP_BUY = 1321
    }
}
