/*
 * Declares an empty view class that adds nothing to its generic BaseView base.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Power
{
	class PowerBagView : BaseView<PowerBagView>
    {
    }
}
