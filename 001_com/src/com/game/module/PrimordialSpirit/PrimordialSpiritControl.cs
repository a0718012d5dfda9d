/*
 * Declares this module's control singleton with no members; all of its behavior comes from
 * BaseControl.
 */
namespace com.game.module.PrimordialSpirit
{
    using com.game;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using com.game.Public.Message;
    using Com.Game.Module.Waiting;

    public class PrimordialSpiritControl : BaseControl<PrimordialSpiritControl>
    {
    }
}
