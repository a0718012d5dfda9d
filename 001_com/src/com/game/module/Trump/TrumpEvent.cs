namespace Com.Game.Module.Trump
{
    /// <summary>The codes TrumpMode raises for the trump advance panel (TrumpMode.UPDATE_TRUMP_*).</summary>
    public enum TrumpEvent
    {
        TRUMPADVANCE = TrumpMode.UPDATE_TRUMP_ADVANCE_INFO,
        AUTO_UP = TrumpMode.UPDATE_TRUMP_ADVANCE,
        TRUMPADVANCEUP = TrumpMode.UPDATE_TRUMP_ADVANCE_TALENT,
        TRUMPLVLINFO = TrumpMode.UPDATE_TRUMP_ADVANCE_GROWUP,
        TRUMPUPDATE = TrumpMode.UPDATE_TRUMP_ADVANCE_GET_REWARD,
        RUNEINFO = TrumpMode.UPDATE_TRUMP_ADVANCE_EQUIP,
        ERR_NOGOODS = TrumpMode.UPDATE_TRUMP_STOPAUTO,
    }
}
