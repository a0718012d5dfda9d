namespace Proto
{
    /// <summary>
    /// A limited goods' sale type (PLimitGoods.saleType): LIMIT 1 has no buy limit shown (MallView);
    /// GROUP, whose stock is the whole server's (MallGiveGoodsMsg_15_3.restServerNum), is taken to be 3,
    /// the other type besides 2 (the VIP's own limit) that shows its count against its sum.
    /// </summary>
    public enum MallSale
    {
        LIMIT = 1,
        GROUP = 3
    }
}
