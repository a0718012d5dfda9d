/*
 * Answers item-config questions for gem cutting and carries the update code that GemControl
 * broadcasts. canCut accepts an item only when its type is 3, its value string parses to 7 or more
 * and its goods_price is below 4. IsPerfect tests for goods_price equal to 4, so no item is both
 * cuttable and perfect.
 */
using com.game.manager;
using com.game.module.test;
using com.game.module.fight;

namespace com.game.module.Alchemy.Gem
{
    /// <summary>
    /// 切割
    /// </summary>
    class GemMode : BaseMode<GemMode>
    {
        public const byte UPDATE_CUT=1;

        /// <summary>
        /// 能否切割
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public bool canCut(PCustomDataType.PGoods goods)
        {
            // Looks up the config by goodsId and defers to the SysItemVo overload, which returns
            // false for an unknown id.
            com.game.data.SysItemVo itemVo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goods.goodsId);
            return canCut(itemVo);
        }

        /// <summary>
        /// 能否切割
        /// </summary>
        /// <param name="itemVo"></param>
        /// <returns></returns>
        public bool canCut(com.game.data.SysItemVo itemVo)
        {
            if (itemVo == null)
                return false;
            if (itemVo.type == 3)
            {
                // byte.Parse throws on a value that is not a whole number from 0 to 255, so type 3
                // entries need such a value.
                if (byte.Parse(itemVo.value) >= 7) // 7级以上
                {
                    if (itemVo.goods_price < 4)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsPerfect(PCustomDataType.PGoods goods)
        {
            com.game.data.SysItemVo itemVo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goods.goodsId);
            return itemVo.goods_price == 4;
        }

        public bool IsPerfect(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId).goods_price == 4;
        }
    }
}
