using com.game.module.test;

namespace Com.Game.Module.GoldBox
{
    /// <summary>The gold box's controller, created with the others by AppFacde; no message of the code is the gold box's, so it registers none.</summary>
    public class GoldBoxControl : BaseControl<GoldBoxControl>
    {
    }
}
