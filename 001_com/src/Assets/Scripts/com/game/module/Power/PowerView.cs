/*
 * Declares an internal view type deriving from BaseView<PowerView>. It adds no fields or methods,
 * so everything it does is inherited from the base class.
 */
namespace Assets.Scripts.com.game.module.Power
{
    using global::com.game;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.utils;
    using global::com.u3d.bases.debug;
    using Com.Game.Module;
    using Com.Game.Utils;
    using global::com.net;
    using global::com.net.interfaces;
    using global::com.u3d.bases.display;

    internal class PowerView : BaseView<PowerView>
    {
    }
}
