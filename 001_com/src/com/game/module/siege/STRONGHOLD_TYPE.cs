namespace com.game.module.siege
{
    /// <summary>
    /// The two strongholds of the siege, the keys of SiegeMode.siegeList (the camp of 116's list).
    /// </summary>
    public enum STRONGHOLD_TYPE : byte
    {
        TYPE_WEST = 1,
        TYPE_EAST = 2
    }
}
