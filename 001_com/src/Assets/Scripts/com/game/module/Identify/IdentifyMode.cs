/*
 * Holds the client state for equipment appraisal: auto-buy flags, pending appraisal attributes
 * keyed by equipment id, and cached hint flags for forging and composing. The update methods
 * change that cache and then raise UPDATE_IDENTIFY_SUCC or UPDATE_APPRAISE_INFO through DataUpdate
 * or DataUpdateWithParam, so listeners can refresh. The forging hint is computed lazily:
 * ForGingShowTip only recomputes while NeedForGingCheckTips is true, then clears that flag.
 * Callers must set the flag back to true when equipment or bag contents change. The extension
 * class at the end answers per-item questions about whether an item is appraised or can be
 * appraised.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyMode : BaseMode<IdentifyMode>
    {
        /// <summary>
        /// Event code raised with the equipment id as its parameter, both by onIdentify and by
        /// UpdateAppraiseSave.
        /// </summary>
        public const byte UPDATE_IDENTIFY_SUCC = 24;

        /// <summary>
        /// 培养鉴定信息
        /// </summary>
        public const byte UPDATE_APPRAISE_INFO = 25;

        /// <summary>
        /// 自动购买鉴定所需道具
        /// </summary>
        public bool AutoBuyTips = true;

        /// <summary>
        /// 缺少鉴定道具时，自动购买鉴定卷轴
        /// </summary>
        public bool AutoBuyItem = false;

        /// <summary>
        /// 当前可以鉴定的属性
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>> NewAppraiseAttrs;

        /// <summary>
        /// 缓存当前属性最大的index
        /// </summary>
        public Dictionary<uint, int> MaxAttrsIndex = new Dictionary<uint, int>();

        /// <summary>
        /// Changes only through ShowComposeTip or the setter, so reading it never recomputes
        /// anything.
        /// </summary>
        private bool showComposeTips;
        public bool ShowComposeTips
        {
            get
            {
                return showComposeTips;
            }

            set
            {
                showComposeTips = value;
            }
        }

        public void ShowComposeTip()
        {
            // True only when the bag view reports something to recompose and the XINGJI_LINGYUE
            // feature is open.
            showComposeTips = Singleton<global::com.game.module.Alchemy.SimpleBag.SimpleBagView>.Instance.ReComposeDic() && OpenLevelLimitManager.CheckOpenState((int)OpenLevelType.XINGJI_LINGYUE, false);
        }

        /// <summary>
        /// Dirty flag for ForGingShowTip, starting true so the first read computes the value.
        /// </summary>
        public bool NeedForGingCheckTips = true;
        private bool _forGingShowTip = false;
        public bool ForGingShowTip
        {
            get
            {
                if (NeedForGingCheckTips)
                {
                    // After one computation the result stays cached until NeedForGingCheckTips is
                    // set to true again, so forgetting to reset it leaves a stale hint.
                    _forGingShowTip = CheckForGingTips();
                    NeedForGingCheckTips = false;
                }
                return _forGingShowTip;
            }
        }

        /// <summary>
        /// Returns false at once if the feature is closed. Otherwise it returns true as soon as any
        /// equipped item at position 10 or lower matches a suit tier from 1 to curTab, and false if
        /// none does.
        /// </summary>
        public bool CheckForGingTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)OpenLevelType.EQUIP_FORGING_TIPS, false))
            {
                return false;
            }

            byte posnum = 10;
            List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods goods in Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipList)
            {
                var goodsVo = goods.GetEquiptVo();
                if (goodsVo.pos <= posnum)
                {
                    goodsList.Add(goods);
                }
            }
            for (int j = 1; j <= curTab; ++j)
            {
                var sysSuitVo = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint)j);
                for (int i = 0; i < goodsList.Count; i++)
                {
                    var goods = goodsList[i];
                    var level = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                    // Picks the material row from the equipment grade, clamped to the last row.
                    // With 3 rows, grade 2 gives index 1 and grade 5 gives index 2.
                    int index = level.grade >= sysSuitVo.goods.Length ? sysSuitVo.goods.Length - 1 : level.grade - 1;
                    int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)sysSuitVo.goods[index][0], -1);

                    // A match needs color at least the tier's color, an equal star, a prefix of
                    // tier minus one (tier 1 matches prefix 0), and at least the row's required
                    // count of its material in the bag.
                    if (level.color >= sysSuitVo.color && level.star == sysSuitVo.star && goods.prefix == (byte)(j - 1) && count >= sysSuitVo.goods[index][1])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Upper bound of the tiers scanned by both CheckForGingTips and ForGingCurTab.
        /// </summary>
        private uint curTab = 4;
        /// <summary>
        /// Runs the same scan as CheckForGingTips but returns the first matching tier. It falls
        /// back to 1, so a result of 1 can also mean that nothing matched.
        /// </summary>
        public int ForGingCurTab()
        {
            byte posnum = 10;
            List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods goods in Singleton<Com.Game.Module.Role.RoleMode>.Instance.equipList)
            {
                var goodsVo = goods.GetEquiptVo();
                if (goodsVo.pos <= posnum)
                {
                    goodsList.Add(goods);
                }
            }
            for (int j = 1; j <= curTab; ++j)
            {
                var sysSuitVo = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint)j);
                for (int i = 0; i < goodsList.Count; i++)
                {
                    var goods = goodsList[i];
                    var level = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                    int index = level.grade >= sysSuitVo.goods.Length ? sysSuitVo.goods.Length - 1 : level.grade - 1;
                    int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)sysSuitVo.goods[index][0], -1);

                    if (level.color >= sysSuitVo.color && level.star == sysSuitVo.star && goods.prefix == (byte)(j - 1) && count >= sysSuitVo.goods[index][1])
                    {
                        return j;
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns 1 for every item.
        /// </summary>
        public uint GetItemCost(PCustomDataType.PGoods pGoods)
        {
            return 1;
        }

        public uint GetGoldCost(PCustomDataType.PGoods pGoods, IdentifyView.IdentifyViewType type = IdentifyView.IdentifyViewType.first)
        {
            // The first view type reads one price row and any other type reads the other; only the
            // first gold entry of the row is returned.
            uint costId = (uint)(type == IdentifyView.IdentifyViewType.first ? 4603 : 4607);
            var costData = BaseDataMgr.instance.GetDataById<SysPriceVo>(costId);
            return costData.gold[0];
        }

        public void onIdentify(uint equipId)
        {
            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, equipId);
        }

        /// <summary>
        /// Merges the list into the cache: entries for ids already present are replaced and new ids
        /// are added, while ids absent from the list are kept. For a duplicate id in the list, the
        /// later entry wins. One UPDATE_APPRAISE_INFO is raised after the whole list.
        /// </summary>
        public void UpdateAppraiseInfo(List<PCustomDataType.PEquipAppraiseList> list)
        {
            if (NewAppraiseAttrs == null)
            {
                NewAppraiseAttrs = new Dictionary<uint, List<PCustomDataType.PEquipAppraiseArray>>();
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (NewAppraiseAttrs.ContainsKey(list[i].id))
                {
                    NewAppraiseAttrs[list[i].id] = list[i].attr;
                }
                else
                {
                    NewAppraiseAttrs.Add(list[i].id, list[i].attr);
                }
            }

            DataUpdate(UPDATE_APPRAISE_INFO);
        }

        /// <summary>
        /// Drops the pending attributes for the saved id, then raises the success event with the id
        /// before the info event.
        /// </summary>
        public void UpdateAppraiseSave(uint id)
        {
            if (NewAppraiseAttrs != null && NewAppraiseAttrs.ContainsKey(id))
            {
                NewAppraiseAttrs.Remove(id);
            }
            DataUpdateWithParam(UPDATE_IDENTIFY_SUCC, id);
            DataUpdate(UPDATE_APPRAISE_INFO);
        }
    }
}

static class IdentifyPGoods
{
    /// <summary>
    /// 装备是否鉴定
    /// </summary>
    public static bool IsIdentify(this PCustomDataType.PGoods pGoods)
    {
        // Non-equipment and null both count as not appraised. Otherwise the item counts as
        // appraised only if the first equip entry has appraisal attributes.
        if (pGoods == null || !com.game.consts.GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        bool isIdentify = false;
        if (pGoods != null && pGoods.equip[0].appraiseAttr.Count > 0)
        {
            isIdentify = true;
        }
        return isIdentify;
    }

    /// <summary>
    /// 装备是否可以鉴定，注意，不包含是否鉴定过
    /// </summary>
    public static bool CanIdentify(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !com.game.consts.GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        // Appraisable means purple color or better and a non-empty appraise list in the equipment
        // data.
        var level = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)pGoods.goodsId);
        var attrs = com.game.utils.StringUtils.GetArrayStringToInt(level.appraise);
        return level.color >= (int)GoodsColorType.goods_color_purple && attrs != null && attrs.Length > 0;
    }


    public static bool CanIdentifyMore(this PCustomDataType.PGoods pGoods)
    {
        if (pGoods == null || !com.game.consts.GoodsConst.IsEquip(pGoods.goodsId))
        {
            return false;
        }
        var level = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)pGoods.goodsId);
        // True when the equipment's goods_price is 4 or more.
        return level.goods_price >= 4;
    }

    /// <summary>
    /// 装备可鉴定且未鉴定，注意！
    /// </summary>
    public static bool CanAndNotIdentify(this PCustomDataType.PGoods pGoods)
    {
        // Combines both checks: the item can be appraised and has not been yet.
        return pGoods.CanIdentify() && !pGoods.IsIdentify();
    }
}
