namespace PCustomDataType
{
    /// <summary>A goods type of the auction house, numbered as the goods of the messages are (3 resources, 4 cards).</summary>
    public enum AuctionHouseType : byte
    {
        AHT_amount = 3,
        AHT_heroCard = 4
    }
}
