namespace Com.Game.Module.Camp
{
    /// <summary>
    /// A player's faction (MeVo.campGroup): 0 none, 1 tang, 2 yan.
    /// </summary>
    public enum campEnum : byte
    {
        none = 0,
        tang = 1,
        yan = 2
    }
}
