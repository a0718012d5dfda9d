namespace com.game.module.siege
{
    /// <summary>
    /// The SiegeMode update codes under the names the siege views read them by.
    /// </summary>
    public enum Notify
    {
        GuildBattleStateChange = SiegeMode.UPDATE_ACTIVITY_TIME,
        GuildBattleRankUpdate = SiegeMode.UPDATE_COMMIT_RANK,
        GuildBattleFlagHpUpdate = SiegeMode.UPDATE_SIEGE_GUILD,
        GuildBattleMedalUpdate = SiegeMode.UPDATE_BADGE_INFO,
        GuildBattleReadyAllInfoUpdate = SiegeMode.UPDATE_SIEGE_INFO
    }
}
