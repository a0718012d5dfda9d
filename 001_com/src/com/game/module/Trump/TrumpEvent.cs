namespace Com.Game.Module.Trump
{
    /// <summary>The codes TrumpMode raises for the trump advance panel (TrumpMode.UPDATE_TRUMP_*).</summary>
    public enum TrumpEvent
    {
        TRUMPADVANCE = 20, // TrumpMode.UPDATE_TRUMP_ADVANCE_INFO
        AUTO_UP = 21, // TrumpMode.UPDATE_TRUMP_ADVANCE
        TRUMPADVANCEUP = 22, // TrumpMode.UPDATE_TRUMP_ADVANCE_TALENT
        TRUMPLVLINFO = 23, // TrumpMode.UPDATE_TRUMP_ADVANCE_GROWUP
        TRUMPUPDATE = 26, // TrumpMode.UPDATE_TRUMP_ADVANCE_GET_REWARD
        RUNEINFO = 27, // TrumpMode.UPDATE_TRUMP_ADVANCE_EQUIP
        ERR_NOGOODS = 28, // TrumpMode.UPDATE_TRUMP_STOPAUTO
    }
}
