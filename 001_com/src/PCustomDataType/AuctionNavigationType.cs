namespace PCustomDataType
{
    /// <summary>The listing's tab (AuctionMode.Tag): the goods on sale.</summary>
    public enum AuctionNavigationType : byte
    {
        ANT_NewGoods = 1
    }
}
