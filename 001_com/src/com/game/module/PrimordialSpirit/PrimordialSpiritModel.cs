/*
 * Declares this module's data singleton, which adds nothing to BaseMode.
 */
namespace com.game.module.PrimordialSpirit
{
    using com.game.module.test;

    public class PrimordialSpiritModel : BaseMode<PrimordialSpiritModel>
    {
    }
}
