namespace Com.Game.Module.Role
{
    /// <summary>
    /// The kinds of 5_21 reward popups GoodsControl tells apart (0: a plain reward). The code holds
    /// no numbers for them: they count from 1 in the order GoodsControl tests them, and the server
    /// stand-in's scripts use the same numbers.
    /// </summary>
    public enum GoodsRewardType
    {
        TREASURE = 1,
        OLD_LOVERS_QUEST,
        TEAM,
        CITY_WAR,
        GUILD_TASK,
        LEVEL
    }

    /// <summary>The kinds of 5_28 treasure popups, counted from 1 in the order GoodsControl tests them.</summary>
    public enum RewardTreasureType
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

    /// <summary>What VIPView opens on: IP_SHOW, the level-up gift shown by default (VIP level 0).</summary>
    public static class VipShowType
    {
        public const uint IP_SHOW = 0;
    }
}
