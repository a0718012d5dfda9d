/*
 * Names the goods module's command ids, so a received id can be compared against GoodsUse and the
 * like instead of a bare number. Only the sub-ids listed here have a constant.
 */
namespace Proto
{
    /// <summary>Command ids of the goods module (5) by name: 5 * 256 + sub-id.</summary>
    public static class ProtoFun
    {
        /// <summary>
        /// 5 * 256 = 1280, so sub-id 1 gives 1281 and sub-id 36 gives 1316. The trailing comments
        /// record the module and sub-id of each.
        /// </summary>
        public const uint GoodsInfo = 1281; // 5_1
        public const uint GoodsDelete = 1282; // 5_2
        public const uint GoodsUse = 1283; // 5_3
        public const uint GoodsBatchUse = 1284; // 5_4
        public const uint GoodsSale = 1285; // 5_5
        public const uint GoodsCombine = 1288; // 5_8
        public const uint GoodsBuyQuickly = 1292; // 5_12
        public const uint GoodsOpenPos = 1296; // 5_16
        public const uint GoodsTidy = 1297; // 5_17
        public const uint GoodsRewardPopUp = 1301; // 5_21
        public const uint GoodsOpenAsOneWishGift = 1305; // 5_25
        public const uint GoodsShowWishGiftGoods = 1306; // 5_26
        public const uint GoodsTreasurePopUp = 1308; // 5_28
        public const uint GoodsFixDurability = 1310; // 5_30
        public const uint GoodsUseDrawGift = 1311; // 5_31
        public const uint GoodsGetDrawGiftGoods = 1312; // 5_32
        public const uint GoodsCalcFight = 1313; // 5_33
        public const uint GoodsExpireUseTips = 1315; // 5_35
        public const uint GoodsCalcSmeltFight = 1316; // 5_36
    }
}
