namespace com.game.module.GiftSevenDay
{
    /// <summary>A ranking activity's goal state: 1 its reward can be taken (2 once taken, RankMode).</summary>
    public enum EXRankState
    {
        CanReward = 1
    }
}
