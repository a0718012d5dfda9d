namespace Com.Game.Module.Adventure
{
    /// <summary>
    /// PAdventureInfo.status: locked, open to challenge (the challenge and sweep show), cleared.
    /// </summary>
    public enum AdventureInfoStatus : byte
    {
        LOCKED = 1,
        POINTED = 2,
        REWARDED = 3
    }

    /// <summary>PAdventureInfo.rewardState: 1 once the stage's chest is taken.</summary>
    public enum AdventureRewardStatus : byte
    {
        ALREADYTAKENOUT = 1
    }
}
