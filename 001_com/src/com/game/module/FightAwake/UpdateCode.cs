namespace com.game.module.FightAwake
{
    /// <summary>ImpressMode's update codes under the names ImpressView uses (ImpressMode.UPDATE_*).</summary>
    public enum UpdateCode
    {
        EnterList = ImpressMode.UPDATE_EQUIP_IMPRESS,
        GetImpList = ImpressMode.UPDATE_BAG_IMPRESS,
        AllImerUP = ImpressMode.UPDATE_RESOLVE,
        UpImpUp = ImpressMode.UPDATE_CHIP,
    }
}
