using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    /// <summary>The gold hit's controller, created with the others by AppFacde; no message of the code is the gold hit's, so it registers none.</summary>
    public class GoldHitControl : BaseControl<GoldHitControl>
    {
    }
}
