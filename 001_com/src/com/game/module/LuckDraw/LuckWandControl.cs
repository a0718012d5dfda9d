using com.game.module.test;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The lucky wand's controller (module 25), created with the others by AppFacde. Nothing in the
    /// code reads the wand's replies (25_2, 25_3, 25_4) or sends its requests, so it registers none.
    /// </summary>
    public class LuckWandControl : BaseControl<LuckWandControl>
    {
    }
}
