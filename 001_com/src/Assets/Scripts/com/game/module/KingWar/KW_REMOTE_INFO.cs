namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The type of one running total in the king war record push (65_15, PKwUpdate.type).
    /// </summary>
    public enum KW_REMOTE_INFO : byte
    {
        REMOTE_INFO_KILL = 1,
        REMOTE_INFO_ASSIST = 2,
        REMOTE_INFO_DEAD = 3,
        REMOTE_INFO_ROLENUM = 4,
        REMOTE_INFO_SCORE = 5
    }
}
