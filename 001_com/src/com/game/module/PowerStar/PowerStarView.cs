/*
 * Declares a public view type on BaseView<PowerStarView> with no members of its own, so its
 * behaviour comes from the base class.
 */
namespace com.game.module.PowerStar
{
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using com.u3d.bases.display;
    using com.game.module.Bag;

    public class PowerStarView : BaseView<PowerStarView>
    {
    }
}
