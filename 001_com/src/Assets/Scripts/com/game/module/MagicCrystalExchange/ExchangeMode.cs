/*
 * Caches the daily exchange lists for each type and raises data-update events for views.
 * UpdateExchangeInfo replaces a type's list and sorts it. UpdateExchangeCount lowers one item's
 * remaining count after a successful exchange and re-sorts the list only when that count reaches
 * zero. The exchange types themselves come from the configuration table, not from this cache.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.MagicCrystalExchange
{
    class ExchangeMode : global::com.game.module.test.BaseMode<ExchangeMode>
    {
        public const int UPDATE_EXCHANGE_INFO = 1;
        public const int UPDATE_EXCHANGE_ITEM = 2;


        /// <summary>
        /// The values are the messages' own list objects, so sorting after Add still sorts the
        /// stored list.
        /// </summary>
        private Dictionary<uint, List<PDailyExchange>> dic; 
        public ExchangeMode()
        {
            dic = new Dictionary<uint, List<PDailyExchange>>();
        }

        /// <summary>
        /// 类型属性取自配置表
        /// </summary>
        /// <returns></returns>
        public List<global::com.game.data.SysExchangeCrystalTypeVo> GetExchangeTypes()
        {
            var list=BaseDataMgr.instance.GetDataListByType<global::com.game.data.SysExchangeCrystalTypeVo>();
            return list;
        }

        public void UpdateExchangeInfo(DailyExchangeInfoMsg_17_1 msg)
        {
            // Removing and then adding replaces an existing entry, because Add alone throws on a
            // repeated key.
            if (dic.ContainsKey(msg.type))
                dic.Remove(msg.type);
            dic.Add(msg.type,msg.list);
            SortList(msg.list);
            DataUpdate(UPDATE_EXCHANGE_INFO);
        }

        private void SortList(List<PDailyExchange> list)
        {
            list.Sort(SortFun);
        }

        /// <summary>
        /// Used-up items (nonzero type and count 0) sort last, and each group is ordered by
        /// ascending id. Example: a {type 1, count 0, id 2} against b {type 0, id 5} gives flagA
        /// true and flagB false, so it returns 1 and a follows b.
        /// </summary>
        private int SortFun(PDailyExchange a, PDailyExchange b)
        {
            var flagA = a.type != 0 && a.count == 0;
            var flagB = b.type != 0 && b.count == 0;
            if (flagA == flagB)
            {
                if (a.id == b.id)
                    return 0;
                return a.id < b.id ? -1 : 1;
            }
            return flagA ? 1 : -1;
        }

        public void UpdateExchangeCount(DailyExchangeDoMsg_17_2 msg)
        {
            // Stops at the first item with a matching id in any cached list. Items with type 0
            // have no count to lower and raise no event.
            foreach (var list in dic.Values)
            {
                foreach (var item in list)
                {
                    if (item.id == msg.id)
                    {
                        if (item.type != 0)
                        {
                            // Doing the subtraction in int avoids ushort wraparound. Count 3 and
                            // num 5 give -2, which is clamped to 0 and moves the item to the end.
                            int c = item.count;
                            c -= msg.num;
                            if (c <= 0)
                            {
                                item.count = 0;
                                SortList(list);
                            }
                            else
                            {
                                item.count = (ushort)c;
                            }
                            DataUpdateWithParam(UPDATE_EXCHANGE_ITEM, item);
                        }
                        return;
                    }
                }
            }
        }

        public List<PDailyExchange> GetExchangeInfo(uint type)
        {
            if (dic.ContainsKey(type))
                return dic[type];
            // Returns null, not an empty list, before any info for the type has arrived or after
            // ClearCache.
            return null;
        }

        public void ClearCache()
        {
            dic.Clear();
        }
    }
}
