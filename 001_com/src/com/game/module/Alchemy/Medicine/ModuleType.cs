namespace com.game.module.Alchemy.Medicine
{
    /// <summary>Function-open ids of the alchemy modules (UIGuideConst.UI_GUIDE_MEDICINE_1: the first medicine).</summary>
    public enum ModuleType
    {
        MEDICINE = 31,
    }
}
