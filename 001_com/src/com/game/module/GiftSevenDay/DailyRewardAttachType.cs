namespace com.game.module.GiftSevenDay
{
    /// <summary>A daily reward's type is the day it opens; GLOBAL (0) is open from the first day.</summary>
    public enum DailyRewardAttachType
    {
        GLOBAL = 0
    }
}
