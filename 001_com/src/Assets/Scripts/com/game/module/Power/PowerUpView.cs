/*
 * Declares an internal view type deriving from BaseView<PowerUpView> with no members of its own,
 * so all of its behaviour comes from the base class.
 */
namespace Assets.Scripts.com.game.module.Power
{
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using global::com.game.utils;
    using global::com.game.vo;
    using global::com.u3d.bases.debug;
    using Com.Game.Module;

    internal class PowerUpView : BaseView<PowerUpView>
    {
    }
}
