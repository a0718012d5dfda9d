namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// How a revival asks to come back (RoleMode.ReLife, 3_20): in the guild boss map the timed
    /// revival is the boss maps' safe revival, 4 as ReviveView sends it.
    /// </summary>
    public enum RebirthType : byte
    {
        GUILDBOSS = 4
    }
}
