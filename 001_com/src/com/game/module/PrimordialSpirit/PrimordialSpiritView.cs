/*
 * Declares a view singleton with no members, adding nothing to BaseView.
 */
namespace com.game.module.PrimordialSpirit
{
    using com.game.module.test;

    public class PrimordialSpiritView : BaseView<PrimordialSpiritView>
    {
    }
}
