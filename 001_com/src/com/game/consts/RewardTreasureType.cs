namespace com.game.consts
{
    /// <summary>
    /// What a treasure pop-up (5_28) shows. No file gives the server's numbers: they run from 1 in
    /// the order GoodsControl tests them.
    /// </summary>
    public enum RewardTreasureType : byte
    {
        TYPE_TRUMP = 1,
        TYPE_MOUNT,
        TYPE_WING,
        TYPE_GUARDSPRITE,
        TYPE_FASHION,
        TYPE_SHENBING,
        TYPE_ELFN,
        TYPE_HOLY,
        TYPE_DANCER,
        TYPE_SPELLBOOK,
        TYPE_TREASURE,
        TYPE_TITLE,
        TYPE_HEADFRAME,
        TYPE_HEADCHATFRAME
    }
}
