namespace com.game.module.main
{
    /// <summary>
    /// An activity's state as the siege reports it (GuildSiegeStateMsg_116_1.state): 2 while it
    /// runs, the state that also opens its hint.
    /// </summary>
    public enum eActivityOpen
    {
        Opening = 2
    }
}
