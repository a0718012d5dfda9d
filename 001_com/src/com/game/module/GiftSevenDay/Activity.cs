namespace com.game.module.GiftSevenDay
{
    /// <summary>RankMode's codes that the seven-day view listens for: the ranking activities (110) and a goal of one (111).</summary>
    public enum Activity
    {
        ACT_110 = 110,
        ACT_111 = 111
    }
}
