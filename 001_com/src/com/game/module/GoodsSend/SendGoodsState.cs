namespace Com.Game.Module.GoodsSend
{
    /// <summary>State of a sent treasure (78_1): not reached, can be taken, taken.</summary>
    public enum SendGoodsState
    {
        None = 0,
        Can = 1,
        Had = 2,
    }

    /// <summary>State of returned materials: can be taken.</summary>
    public enum BackMaterialsState
    {
        can = 1,
    }
}
