namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>The goods of the auction house.</summary>
    public class AuctionRoleGood
    {
        /// <summary>NULL: no type chosen (SubBuyView's NO_TYPE).</summary>
        public enum ItemType : byte
        {
            NULL = 0
        }
    }
}
