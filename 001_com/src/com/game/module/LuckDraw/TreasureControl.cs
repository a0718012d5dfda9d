using com.game.module.test;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>The treasure pavilion's controller, created with the others by AppFacde; its messages are the lottery's (LuckDrawControl), so it registers none.</summary>
    public class TreasureControl : BaseControl<TreasureControl>
    {
    }
}
