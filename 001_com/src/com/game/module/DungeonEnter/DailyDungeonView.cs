namespace Com.Game.Module.DungeonEnter
{
    /// <summary>
    /// The daily dungeons' kinds, each the id of its daily activity record (the same ids the
    /// open-level checks use).
    /// </summary>
    public class DailyDungeonView
    {
        public enum DailyDungeonType
        {
            Exp = 136,
            Money = 137
        }
    }
}
