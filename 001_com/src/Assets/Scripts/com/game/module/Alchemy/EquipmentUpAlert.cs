/*
 * Declares an empty view class that adds nothing to its BaseView base.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy
{
    internal class EquipmentUpAlert : global::com.game.module.test.BaseView<EquipmentUpAlert>
    {
    }
}
