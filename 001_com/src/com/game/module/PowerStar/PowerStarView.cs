namespace com.game.module.PowerStar
{
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.Public.SDKManager;
    using com.game.utils;
    using com.show;
    using com.u3d.bases.display;
    using Com.Game.Module.Bag;

    /// <summary>
    /// View for the star-hitting mini-game.
    /// </summary>
    public class PowerStarView : BaseView<PowerStarView>
    {
    }
}
