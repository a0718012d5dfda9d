/*
 * Holds the event code for a goods-detail refresh and raises it through the inherited DataUpdate
 * when UpdateGoodsDetail runs.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class GoodsDetailMode : BaseMode<GoodsDetailMode>
    {
        public readonly int UPDATE_GOODS_DETAIL;
        public GoodsDetailMode()
        {
            // The code 1000 is what listeners of this mode receive.
            UPDATE_GOODS_DETAIL = 1000;
        }

        public void UpdateGoodsDetail()
        {
            DataUpdate(UPDATE_GOODS_DETAIL);
        }
    }
}
