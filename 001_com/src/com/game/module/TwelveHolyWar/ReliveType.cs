namespace com.game.module.TwelveHolyWar
{
    /// <summary>How a dead player revives (RoleMode.ReLife): Zero is the plain revival when the countdown ends.</summary>
    public enum ReliveType
    {
        Zero = 0,
    }
}
