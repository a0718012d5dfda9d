/*
 * Empty view class for showing the ring refining result; it declares only a hotfix-marked
 * constructor and adds nothing to BaseView.
 */
using XLua;
using com.game;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>
    /// 洗练属性展示结果
    /// </summary>
    public class MarryRingPropResult : BaseView<MarryRingPropResult>
    {
        [Hotfix]
        public MarryRingPropResult()
        {

        }
    }
}
