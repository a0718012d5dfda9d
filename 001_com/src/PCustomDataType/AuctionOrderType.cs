namespace PCustomDataType
{
    /// <summary>The listing's price order: SubBuyView flips it between 1 and 2 (3 - order).</summary>
    public enum AuctionOrderType : byte
    {
        AOT_Asce = 1,
        AOT_Desc = 2
    }
}
