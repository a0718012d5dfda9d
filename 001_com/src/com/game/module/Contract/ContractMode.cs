/*
 * Holds the contract data received from the server and computes gem merge plans and the contract
 * red-point state from bag contents and item config. Item records carry a level in their value
 * string, and a formula string read as material id, amount of material per crafted item, and money
 * per crafted item. CalcCompMatNeed walks that chain downward from one target item, while
 * GetGemUpgradeList walks levels upward over the whole bag. CheckRedPoint runs CalcCompMatNeed for
 * each unfinished contract and fills redPointDic, and ShowTips caches its result until
 * IsNeedUpdateTips is set again.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Role;

namespace com.game.module.Contract
{
    using vo;
    using com.game.utils;

    public class ContractMode : BaseMode<ContractMode>
    {
        public const int UPDATE_CONTRACT_INFO = 1000;
        public const int VipLimit = 6;
        /// <summary>
        /// Contract type to level to the server record for that level; the record's n is compared
        /// with the configured number to tell whether a level is done.
        /// </summary>
        public Dictionary<ContractType, Dictionary<int, PContract>> dic = new Dictionary<ContractType, Dictionary<int, PContract>>();
        /// <summary>
        /// Per type, the level of the first contract that can be done now, or 0 when none; rebuilt
        /// by CheckRedPoint.
        /// </summary>
        public Dictionary<ContractType, uint> redPointDic = new Dictionary<ContractType, uint>();
        /// <summary>
        /// Groups goods by the level parsed from their item's value string and sums counts per
        /// goods id. For example, two stacks of id 101 holding 3 and 2, both level 1, give
        /// result[1][101].val = 5. int.Parse throws if the value is not numeric.
        /// </summary>
        public Dictionary<int, Dictionary<uint,PKeyValue>> GetGoodsLevelDic(List<PGoods> PGoodsList)
        {
            var dic = new Dictionary<int, Dictionary<uint, PKeyValue>>();
            for (int i = 0; i < PGoodsList.Count; i++)
            {
                var goods = PGoodsList[i];
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                var lvl = int.Parse(item.value);
                if (dic.ContainsKey(lvl))
                {
                    var itemDic = dic[lvl];
                    if (itemDic.ContainsKey(goods.goodsId))
                    {
                        itemDic[goods.goodsId].val += goods.count;
                    }
                    else
                    {
                        var keyValue = new PKeyValue()
                        {
                            key = goods.goodsId,
                            val = goods.count
                        };
                        itemDic.Add(goods.goodsId, keyValue);
                    }
                }
                else
                {
                    var itemDic = new Dictionary<uint, PKeyValue>();
                    var keyValue = new PKeyValue()
                    {
                        key = goods.goodsId,
                        val = goods.count
                    };
                    itemDic.Add(goods.goodsId, keyValue);
                    dic.Add(lvl, itemDic);
                }
            }
            return dic;
        }

        /// <summary>
        /// Plans a full upward merge by visiting levels in ascending order from 1 to maxLevel.
        /// Crafted gems are added into the dictionary at their own level, so a later pass can merge
        /// them again. Each entry crafts val / ratio of the next gem using integer division: 7 gems
        /// at ratio 3 give 2 gems, and money grows by 2 times the formula's money value.
        /// </summary>
        public static List<POneKeyGemUpgrade> GetGemUpgradeList(List<PGoods> PGoodsList, int maxLevel,ref ulong money)
        {
            var result = new List<POneKeyGemUpgrade>();
            if (PGoodsList.Count == 0)
                return result;
            var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
            var dic = Singleton<ContractMode>.Instance.GetGoodsLevelDic(PGoodsList);
            for (int i = 1; i <= maxLevel; i++)
            {
                var itemDic = dic.ContainsKey(i) ? dic[i] : null;
                if (itemDic == null)
                    continue;
                foreach (var item in itemDic.Values)
                {
                    SysItemVo nextGemVo = null;
                    if (!compositeRelations.ContainsKey(item.key))
                        continue;
                    nextGemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(compositeRelations[item.key]);

                    if (nextGemVo == null)
                        continue;
                    var param = StringUtils.GetArrayStringToInt(nextGemVo.formula);
                    var needNum = param[1];
                    if (item.val < needNum)
                        continue;
                    var upgradeParam = new POneKeyGemUpgrade();
                    var nextGem = new PKeyValue()
                    {
                        key = (uint)nextGemVo.id,
                        val = (uint)(item.val / needNum)
                    };
                    upgradeParam.gems.Add(nextGem);
                    result.Add(upgradeParam);
                    var dicLevel = int.Parse(nextGemVo.value);
                    if (dic.ContainsKey(dicLevel))
                    {
                        var divItemDic = dic[dicLevel];
                        if (divItemDic.ContainsKey(nextGem.key))
                        {
                            divItemDic[nextGem.key].val += nextGem.val;
                        }
                        else
                        {
                            // A copy is stored so later additions at this level do not change the
                            // entry already placed in the result.
                            var copyKV = nextGem.DeepCopy();
                            divItemDic.Add(copyKV.key, copyKV);
                        }
                    }
                    else
                    {
                        var copyKV = nextGem.DeepCopy();
                        var divItemDic = new Dictionary<uint, PKeyValue>();
                        divItemDic.Add(copyKV.key, copyKV);
                        dic.Add(dicLevel, divItemDic);
                    }
                    money += (ulong)param[2] * nextGem.val;
                }


            }
            return result;
        }

        //计算一键合成需要的合成划界和宝石
        public List<POneKeyGemUpgrade> CalcCompMatNeed(uint id,ref int needMatNum, ref ulong money)
        {
            // needMatNum ends as the count of the lowest reachable material still missing, or 0
            // when the bag covers the target; money is the total merge cost of the returned steps.
            var result = new List<POneKeyGemUpgrade>();
            needMatNum = 1;
            money = 0;
            if (GoodsMode.Instance.getGoodsCountInBag(id) >= needMatNum)
            {
                needMatNum = 0;
                return result;
            }
            var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            var oldNeedMatNum = needMatNum;
            do
            {
                var param = StringUtils.GetArrayStringToInt(itemVo.formula);
                if (param == null || param.Length == 0)
                    break;//合成素材id，消耗比例，金钱
                var lastid = (uint)param[0];
                var count = GoodsMode.Instance.getGoodsCountInBag(lastid);
                // The material needed is the count to craft times the ratio, minus what the bag
                // holds. Crafting 1 target at ratio 3 with 1 material in the bag leaves 2. If that
                // material needs 2 of the next one each and the bag has 5, then 2 * 2 - 5 is -1,
                // clamped to 0. The result is [craft 2 material, craft 1 target].
                needMatNum = needMatNum * param[1];
                needMatNum = needMatNum - count;
                var oneKey = new POneKeyGemUpgrade();
                var needItem = new PKeyValue()
                {
                    key = (uint)itemVo.id,
                    val = (uint)oldNeedMatNum
                };
                oneKey.gems.Add(needItem);
                // Inserting at the front orders the steps from the lowest tier up to the target.
                result.Insert(0,oneKey);
                money += (ulong)param[2] * needItem.val;
                oldNeedMatNum = needMatNum;
                if (needMatNum <= 0)
                {
                    needMatNum = 0;
                    break;
                }
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(lastid);
            } while (itemVo != null);
            return result;
        }

        private bool _ShowTips = false;
        public bool IsNeedUpdateTips = true;
        public override bool ShowTips
        {
            get
            {
                if (!GameConfig.isFuncOpen((int)FunctionOpenDef.FUNCTION_ID.FUNCTION_contract))
                    return false;

                if (!IsNeedUpdateTips)
                    return _ShowTips;
                IsNeedUpdateTips = false;
                _ShowTips = CheckRedPoint();
                return _ShowTips;
            }
        }


        /// <summary>
        /// For each configured type, walks its levels in config order and skips those whose server
        /// count already equals the configured number. It stops at the first level whose first
        /// goods can be fully merged from the bag with enough gold. Returns true if any type has
        /// such a level.
        /// </summary>
        public bool CheckRedPoint()
        {
            if (!OpenLevelLimitManager.CheckOpenState((int)FunctionOpenDef.FUNCTION_ID.FUNCTION_contract))
                return false;
            var contInfoDic = BaseDataMgr.instance.GetContractDic();
            bool result = false;
            foreach (var type in contInfoDic.Keys)
            {
                // Reset first so a type with no doable level shows no red point.
                redPointDic[type] = 0;
                var tmpList = contInfoDic[type];
                Dictionary<int, PContract> hadpc;
                dic.TryGetValue(type, out hadpc);
                for (int i = 0; i < tmpList.Count; i++)
                {
                    var above = tmpList[i];
                    var pc = (hadpc != null && hadpc.ContainsKey((int)above.lvl)) ? hadpc[(int)above.lvl] : null;
                    if (pc != null && pc.n == above.number)
                        continue;
                    var needMatNum = 0;
                    ulong moneyneeded = 0;
                    var param = CalcCompMatNeed(above.goods[0],ref needMatNum,ref moneyneeded);
                    if (needMatNum == 0 && MeVo.instance.gold >= moneyneeded)
                    {
                        redPointDic[type] = above.lvl;
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }


    }

}
