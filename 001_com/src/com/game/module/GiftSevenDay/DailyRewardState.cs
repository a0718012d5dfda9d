namespace com.game.module.GiftSevenDay
{
    /// <summary>A daily reward's state: 1 can be taken, 2 taken (GiftSevenDayMode.OnGetDailyReward).</summary>
    public enum DailyRewardState
    {
        NOT_GOT = 1,
        GOT = 2
    }
}
