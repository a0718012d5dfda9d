namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>The open ids (guide limits, function switches) of the love functions (the UIGuideConst ids).</summary>
    public enum FuncOpenConst
    {
        PartnerSkill = 289,
    }
}
