namespace com.game.cmd
{
    /// <summary>
    /// Command ids that MarryRingControl registers: the goods list and delete (5_1, 5_2) and
    /// the ring train, refresh and property (14_43 to 14_45), as its handlers are named.
    /// </summary>
    public enum CmdType : uint
    {
        MarryRingList = 1281,
        MarryRingRemove = 1282,
        MarryRingTrain = 3627,
        MarryRingRefresh = 3628,
        MarryRingPropGet = 3629
    }
}
