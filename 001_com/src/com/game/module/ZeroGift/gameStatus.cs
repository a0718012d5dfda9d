namespace Com.Game.Module.ZeroGift
{
    /// <summary>The commands of the zero-price gift's replies (module 29: 29 * 256 + n), named after their messages.</summary>
    public enum gameStatus : uint
    {
        GiftZeroIconMsg_29_104 = 7528,
        GiftZeroInfoMsg_29_105,
        GiftZeroRewardInfoMsg_29_106,
        GiftZeroBuyMsg_29_107,
        GiftZeroGetActiveRewardMsg_29_108,
        GiftZeroGetReturnRewardMsg_29_109,
        GiftRechargeBuyInfoMsg_29_110
    }
}
