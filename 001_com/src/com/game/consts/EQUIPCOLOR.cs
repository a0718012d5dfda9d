namespace com.game.consts
{
    /// <summary>Equipment quality colours as the tables number them (1 white, 3 blue).</summary>
    public enum EQUIPCOLOR
    {
        write = 1,
        indigol = 3,
    }
}
