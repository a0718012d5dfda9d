/*
 * AlchemyMode works out the red-dot hints for the alchemy screens. ShowTips combines its own
 * strengthen and refine checks with the flags of the rune, polish and soul modes. The strengthen,
 * refine and bubble results are cached behind flags (NeedStrenCheckTips, RefineShowTipOpened,
 * NeedReCheckRefine). Other code must set a flag to true to force a rescan, or the last result
 * comes back. Each check for one equipment slot compares the player's gold, level and bag item
 * counts against costs from StrengthenMode, RefineMode and the purify tables.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class AlchemyMode : BaseMode<AlchemyMode>
    {
        /// <summary>
        /// StrenShowTip multiplies this by 10000, so the strengthen dot also needs at least 500000
        /// gold.
        /// </summary>
        public const int StrenGoodsCount_Tips = 50;//强化令tips提示数量

        /// <summary>
        /// When true, the next read of StrenShowTip rescans the equipment and sets this back to
        /// false. _StrenShowTip keeps the result between rescans.
        /// </summary>
        public bool NeedStrenCheckTips = true;
        private bool _StrenShowTip;
        /// <summary>
        /// Read once in the constructor from the purify table. Refine checks return false for any
        /// slot whose refine level is at or above it.
        /// </summary>
        private readonly int maxRefineLv;

        /// <summary>
        /// Rescan flag for CheckRefineShowTip, which clears it. RefineShowTip holds the cached
        /// result.
        /// </summary>
        public bool RefineShowTipOpened = true;
        public bool RefineShowTip;
        private float lastCheckRefine;

        /// <summary>
        /// Cached result of checkRefineQiPqoTips, rebuilt only while NeedReCheckRefine is true.
        /// </summary>
        private bool _isShowRefineQiPao;

        public AlchemyMode()
        {
            maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();
        }

        public override bool ShowTips
        {
            get 
            { 
                // || stops at the first true term. StrenShowTip always runs, but when it is true
                // CheckRefineShowTip is not called, so a pending refine rescan waits for a later
                // read.
                return StrenShowTip || Singleton<RuneMode>.Instance.ShowTips || CheckRefineShowTip() ||Singleton<PolishMode>.Instance.ShowTips || Singleton<SoulMode>.Instance.ShowSoulTips;
            }
        }

        /// <summary>
        /// 强化炼成红点检测
        /// </summary>
        public bool StrenShowTip
        {
            get
            {
                if (NeedStrenCheckTips)
                {
                    // The flag is cleared before the scan, so later reads reuse _StrenShowTip
                    // until someone sets the flag again.
                    NeedStrenCheckTips = false;
                    _StrenShowTip = false;
                    //强化等级
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<StrengthenView>.Instance.panelID, false))
                    {
                        // With the stone buff, checkEquipCanStrenOrUp checks gold only and skips
                        // item counts. The loop stops at the first equipment that qualifies.
                        if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
                        {
                            List<PGoods> equipList = Singleton<RoleMode>.Instance.getCommonEquipList();
                            foreach (PGoods pgoods in equipList)
                            {
                                var equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pgoods.pos);
                                if (checkEquipCanStrenOrUp(pgoods, equipPos))
                                {
                                    _StrenShowTip = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without the buff the same rules run inline. A slot with no position
                            // or no equipment config is skipped and leaves the result unchanged.
                            List<PGoods> equipList = Singleton<RoleMode>.Instance.getCommonEquipList();
                            foreach (PGoods pgoods in equipList)
                            {
                                var equipPos = Singleton<RoleMode>.Instance.GetEquipPos(pgoods.pos);
                                var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
                                if (equipPos != null && vo != null)
                                {
                                    if (Singleton<StrengthenMode>.Instance.IsUp(equipPos))
                                    {
                                        var upcost = Singleton<StrengthenMode>.Instance.GetUpCost(equipPos);
                                        // An upgrade needs the upgrade cost in hand, stren below
                                        // both the item's max and the global max, and player level
                                        // strictly above stren. For example, level 40 with stren
                                        // 40 gives false.
                                        _StrenShowTip = GoodsConst.IsEnough(upcost) && !Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren, vo.max_stren) && !Singleton<StrengthenMode>.Instance.IsStrenMax(equipPos.stren) && MeVo.instance.Level > equipPos.stren;
                                    }
                                    else if (Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren,vo.max_stren))
                                    {
                                        _StrenShowTip = false;
                                    }
                                    else
                                    {
                                        var costGold = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(pgoods, equipPos);
                                        // The stone type depends on the current stren level. The
                                        // bag count is cast to ulong to compare with the item
                                        // cost.
                                        uint useId = (uint) Singleton<StrengthenMode>.Instance.getUseId(equipPos.stren);
                                        var bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(useId);
                                        _StrenShowTip = MeVo.instance.gold >= costGold && (ulong)bagCount >= Singleton<StrengthenMode>.Instance.GetStrenItemCost(pgoods, equipPos);
                                    }
                                    // Each slot overwrites _StrenShowTip, so the loop must break
                                    // on true to keep a positive result.
                                    if (_StrenShowTip)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Called after every rescan, whatever the outcome.
                    Singleton<StrengthenMode>.Instance.DataUpdateWithParam(10000);
                }
                // This gold gate is checked on every read, not cached. A cached true is hidden
                // while gold is below 500000.
                return _StrenShowTip && MeVo.instance.gold >= StrenGoodsCount_Tips*10000;
            }
        }

        /// <summary>
        /// 是否显示游戏内购买TIPS
        /// </summary>
        /// <returns></returns>
        private bool isTipsShow(uint goodsid,int itemNum)
        {
            // Maps three goods ids to count thresholds, and any other id gives false. For example,
            // 100002 with 6 gives true and with 5 gives false.
            var isTipShow = false;
            switch (goodsid)
            {
                case 100001:
                    isTipShow = itemNum>20;
                    break;
                case 100002:
                    isTipShow = itemNum > 5;
                    break;
                case 100003:
                    isTipShow = itemNum > 5;
                    break;
            }
            return isTipShow;
        }

        //检查装备能否强化或升阶
        //vo是装备,equipPos是装备土的信息
        public bool checkEquipCanStrenOrUp(PGoods vo, PEquipPos equipPos)
        {
            bool showTip = false;
            // A missing item or slot is never reported as upgradable.
            if (vo == null || equipPos == null)
            {
                return false;
            }
            // Config lookup that supplies max_stren for the two stren-limit checks below.
            var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);
            //是否可以升阶
            if (Singleton<StrengthenMode>.Instance.IsUp(equipPos))
            {
                var upcost = Singleton<StrengthenMode>.Instance.GetUpCost(equipPos);
                showTip = GoodsConst.IsEnough(upcost) && !Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren, equipVo.max_stren) && !Singleton<StrengthenMode>.Instance.IsStrenMax(equipPos.stren) && MeVo.instance.Level > equipPos.stren;
            }
            else if (Singleton<StrengthenMode>.Instance.isCurStrenMax(equipPos.stren, equipVo.max_stren))
            {
                showTip = false;
            }
            else
            {
                var costGold = Singleton<StrengthenMode>.Instance.GetStrenGoldCost(vo, equipPos);
                //强化石换成飞升石
                if (Singleton<GlobalBuffMode>.Instance.HavStrengStoneBuff())
                {
                    showTip = MeVo.instance.gold >= costGold;
                }
                else
                {
                    int useId = Singleton<StrengthenMode>.Instance.getUseId(equipPos.stren);
                    int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)useId);
                    showTip = MeVo.instance.gold >= costGold && (ulong)bagCount >= Singleton<StrengthenMode>.Instance.GetStrenItemCost(vo, equipPos);
                }
            }
            return showTip;
        }

        //检查装备部位是否能合成
        public bool GetPartsUpTipShow(PGoods parts, PEquipPos equipPos)
        {
            if (parts == null) return false;
            // The alchemy view's active tab chooses which per-slot check runs. A tab not listed
            // here gives false.
            switch (Singleton<AlchemyView>.Instance.currentClickNavID)
            {
                case AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY:
                    return checkEquipCanStrenOrUp(parts, equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_Gem:
                    return Singleton<RuneMode>.Instance.CheckEquiptGemShowTip(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_POLISH:
                    return Singleton<PolishMode>.Instance.checkEquipIsCanPolish(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_REFINE:
                    return CheckEquiptRefineShowTip(equipPos);
                case AlchemyView.NAVIGATION_TYPE.NAV_SOUL:
                    return Singleton<SoulMode>.Instance.CheckSoulShowTip(equipPos);
            }
            return false;
        }

        /// <summary>
        /// need reset RefineTips when:
        /// 0.enter game
        /// 1.goto Alchemy(CommonEquipt Refine)
        /// 2.refine Compele
        /// 3.Crystal changed
        /// 4.ItemChanged
        /// 5.RolePanel show
        /// </summary>
        public bool NeedReCheckRefine { get; set; }
        /// <summary>
        /// Checked before the cache, so while feature 124 is locked this returns false and leaves
        /// NeedReCheckRefine pending.
        /// </summary>
        public bool checkRefineQiPqoTips()
        {
            if (!OpenLevelLimitManager.CheckOpenState(124, false)) return false;
            if (NeedReCheckRefine)
            {
                _isShowRefineQiPao = false;
                var equipList = Singleton<RoleMode>.Instance.equipPos;
                // Stops at the first slot that can refine.
                foreach (var pGoods in equipList)
                {
                    if (CheckEquiptRefineShowQiPao(pGoods))
                    {
                        _isShowRefineQiPao = true;
                        break;
                    }
                }
                NeedReCheckRefine = false;
            }
            return _isShowRefineQiPao;
        }

        /// <summary>
        /// Stricter than CheckEquiptRefineShowTip. It never reports a pending grade step, and it
        /// reports only when refine % 12 is below 5. Refine 13 checks the costs for 14. Refine 7
        /// gives false. Refine 24 with grade 2 checks the costs for 25. Refine 24 with grade 1
        /// gives false.
        /// </summary>
        private bool CheckEquiptRefineShowQiPao(PEquipPos equipPos)
        {
            var nextLevel = equipPos.refine + 1u;
            if (equipPos.refine < maxRefineLv)
            {
                if (equipPos.refine % 12 == 0)//精炼大阶段,精炼下一星,需要等级,金钱(大洗练石,精炼石?)
                {
                    if (equipPos.refineGrade * 12 < equipPos.refine)//现在是12倍数,判断之前是否是精炼大阶0,等级6(3/精炼珠 3/精炼石)
                    {
                        return false;
                    } //else检查精炼大阶阶1(4/精炼珠)
                }
                if(equipPos.refine % 12 < 5)//精炼小阶段,精炼下一星,需要精炼珠
                {
                    // Each row is {goodsId, count}. A null table means no cost data, which gives
                    // false.
                    uint[][] item = Singleton<RefineMode>.Instance.GetItemCost(nextLevel);
                    if (item == null) return false;
                    ulong costMoney = (ulong)Singleton<RefineMode>.Instance.GetCostMoney(nextLevel);
                    ulong playerMoney = MeVo.instance.gold;
                    if (playerMoney < costMoney) return false;
                    foreach (uint[] t in item)
                    {
                        int tGoodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(t[0]);
                        // Any shortage fails at once. An empty cost list passes once gold is
                        // enough.
                        if (tGoodsCount < t[1]) return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans every slot with no early break. The result is true if any slot can refine.
        /// </summary>
        public bool CheckRefineShowTip(bool skip = false)
        {
            if (!OpenLevelLimitManager.CheckOpenState(124, false)) return false;
            if (RefineShowTipOpened)
            {
                // Cleared before the scan, so the cached value lasts until RefineShowTipOpened is
                // set true again.
                RefineShowTipOpened = false;
                RefineShowTip = false;
                foreach (var equipPos in Singleton<RoleMode>.Instance.equipPos)
                {
                    if (CheckEquiptRefineShowTip(equipPos))
                    {
                        RefineShowTip = true;
                    }
                }
            }
            return RefineShowTip;
        }

        //精炼炼成检查装备部位是否能选择
        public bool CheckEquiptRefineShowTip(PEquipPos equipPos)
        {
            var nextLevel = equipPos.refine + 1u;
            if (equipPos.refine < maxRefineLv)
            {
                // Grade step: refine is a multiple of 12 and refineGrade*12 is behind it. The
                // required level comes from the next star's row. Money is goods_tu[0][1] of the
                // current star's row, and rows from index 1 list items. For example, refine 12
                // with grade 0 uses star 13's level and star 12's costs.
                if (equipPos.refine % 12 == 0 && equipPos.refineGrade * 12 < equipPos.refine)//精炼大阶段,精炼下一星,需要等级,金钱(大洗练石,精炼石?)
                {
                    var leveldata = BaseDataMgr.instance.GetSysPurifyVoByStar(nextLevel);
                    if (MeVo.instance.Level < leveldata.level) return false;
                    SysPurify item = BaseDataMgr.instance.GetSysPurifyVoByStar(equipPos.refine);
                    var costMoney = item.goods_tu[0][1];
                    ulong playerMoney = MeVo.instance.gold;
                    if (playerMoney < costMoney) return false;
                    for (int i = 1; i < item.goods_tu.Length; i++)
                    {
                        int tGoodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.goods_tu[i][0]);
                        if (tGoodsCount < item.goods_tu[i][1]) return false;
                    }
                }
                else//精炼小阶段,精炼下一星,需要精炼珠
                {
                    // Every other state uses RefineMode's costs for the next level. Unlike the
                    // bubble check, it has no limit on refine % 12.
                    uint[][] item = Singleton<RefineMode>.Instance.GetItemCost(nextLevel);
                    if (item == null) return false;
                    ulong costMoney = (ulong)Singleton<RefineMode>.Instance.GetCostMoney(nextLevel);
                    ulong playerMoney = MeVo.instance.gold;
                    if (playerMoney < costMoney) return false;
                    foreach (uint[] t in item)
                    {
                        int tGoodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(t[0]);
                        if (tGoodsCount < t[1]) return false;
                    }
                }
            }
            else
            {
                // At or beyond maxRefineLv nothing can be refined.
                return false;
            }
            // Reached only when the level, gold and item requirements for the chosen branch have
            // all passed.
            return true;
        }
    }
}
