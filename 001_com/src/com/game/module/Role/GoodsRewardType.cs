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
}
