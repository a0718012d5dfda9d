namespace Com.Game.Module.Trump
{
    /// <summary>Whom a trump skill's buff goes to.</summary>
    public enum TrumpSkillBuffTarget
    {
        OWNER = 1,
        MASTER = 2,
        ENEMY = 3,
        DEF = 4,
    }
}
