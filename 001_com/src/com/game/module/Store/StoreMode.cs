/*
 * Caches each shop type's item list, refresh cost and next refresh timestamp, and keeps the lists
 * in step with server replies and purchases. CheckAndGetStoreItems asks StoreControl for shop data
 * only when the current shop has no cached list or its refresh time has passed. The reply comes
 * back through UpdateStoreItems, which sorts the items, stores them with a newly computed refresh
 * time and raises UPDATE_GOODS. The shopType field picks the shop that the parameterless getters
 * read. InitSayContent must run before GetRandomContent, which indexes its dictionary directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random=UnityEngine.Random;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.utils;
using com.game.manager;
using com.game.module.SystemData;
using com.game.vo;

namespace com.game.module.Store
{
    public class StoreMode : BaseMode<StoreMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; only UPDATE_GOODS and UPDATE_BUYGOODS are raised in this
        /// class.
        /// </summary>
        public readonly int UPDATE_LIMITED = 1;//限时礼包
        public readonly int UPDATE_GOODS = 2;//道具购买
        public readonly int UPDATE_GOLDGOODS = 3;//元宝道具产新
        public readonly int UPDATE_REFRESH = 4;//刷新物品
        public readonly int UPDATE_BUYGOODS = 5;//购买物品

        /// <summary>
        /// One-based position, since UpdateBuy reads items[pos-1].
        /// </summary>
        public byte buyPos; //购买第几个商品
        /// <summary>
        /// Shop on display; read by CheckAndGetStoreItems, GetGridNum, GetRefreshInfo(),
        /// GetRandomContent and the notify check in UpdateBuy.
        /// </summary>
        public StoreShopConst.StoreType shopType;//商店类型

        public Dictionary<StoreShopConst.StoreType, RefreshVo> refreshInfos = new Dictionary<StoreShopConst.StoreType, RefreshVo>();
        public Dictionary<StoreShopConst.StoreType,List<PCustomDataType.PShopItem>> storeItems = new Dictionary<StoreShopConst.StoreType,List<PCustomDataType.PShopItem>>();
        public Dictionary<StoreShopConst.StoreType, List<string>> sayContents = new Dictionary<StoreShopConst.StoreType, List<string>>();//系统大喊的话
        /// <summary>
        /// Compared against ServerTime.Instance.Timestamp to decide whether the cached list is
        /// stale.
        /// </summary>
        public Dictionary<StoreShopConst.StoreType, uint> nextRefreshTimes = new Dictionary<StoreShopConst.StoreType, uint>();

        public List<PCustomDataType.PShopItem> GetStoreItems(StoreShopConst.StoreType shopType)
        {
            if (storeItems.ContainsKey(shopType)) return storeItems[shopType];
            return null;
        }

        /// <summary>
        /// Sorts ascending by pos, which lines each list index up with pos-1.
        /// </summary>
        static Comparison<PCustomDataType.PShopItem> posComparison = (right, left) =>
        { return right.pos.CompareTo(left.pos); };
        public void CheckAndGetStoreItems()
        {
            if (storeItems.ContainsKey(shopType))
            {
                // Safe to index because UpdateStoreItems adds storeItems and nextRefreshTimes
                // entries together.
                uint nextRefreshTime = nextRefreshTimes[shopType];
                if (nextRefreshTime < ServerTime.Instance.Timestamp)
                {
                    Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
                }
            }
            else
            {
                Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
            }
        }


        public void UpdateStoreItems(StoreShopConst.StoreType shopType,
            List<PCustomDataType.PShopItem> items, byte refreshType, uint refreshMoney, ushort num)
        {
            // Sorts the caller's list in place, and that same list object is the one that gets
            // cached.
            items.Sort(posComparison);
            uint nextRefreshTime = GetNextRefreshTime();
            if (!storeItems.ContainsKey(shopType))
            {
                storeItems.Add(shopType, items);
                nextRefreshTimes.Add(shopType, nextRefreshTime);
                RefreshVo refreshVo = new RefreshVo();
                refreshVo.moneyType = refreshType;
                refreshVo.money = refreshMoney;
                refreshVo.num = num;
                refreshInfos.Add(shopType, refreshVo);
            }
            else
            {
                storeItems[shopType] = items;
                nextRefreshTimes[shopType] = nextRefreshTime;
                // Mutates the existing RefreshVo, so any reference already returned by
                // GetRefreshInfo sees the new values.
                refreshInfos[shopType].moneyType = refreshType;
                refreshInfos[shopType].money = refreshMoney;
                refreshInfos[shopType].num = num;
            }
            // Raised for any shop type, unlike UpdateBuy, which notifies only for the shop on
            // display.
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateBuy(StoreShopConst.StoreType shopType, byte pos)
        {
            buyPos = pos;
            var items = storeItems[shopType];
            PCustomDataType.PShopItem item = items[pos-1];
            // Lowers the cached stock by one per confirmed purchase, so the view can show the new
            // remaining count.
            item.count--;
            uint goodsId = item.goodsId;
            long num = item.num;
            string name;
            // Equipment and ordinary goods live in separate config tables, so the display name is
            // looked up in the matching one.
            if (GoodsConst.IsEquip(goodsId))
            {
                name = BaseDataMgr.instance.getEquipVo(goodsId).name;
            }
            else
            {
                name = BaseDataMgr.instance.getGoodsVo(goodsId).name;
            }
            Public.Message.MessageManager.Show(LanguageManager.GetWord("StoreMode_200") + name + "[09C600]X" + num, Public.Message.MessageManager.ShowType.NORMAL);
            if (this.shopType == shopType) DataUpdate(UPDATE_BUYGOODS);
        }
        /// <summary>
        /// 格子数量
        /// </summary>
        public int GetGridNum()
        {
            // Stays 1 when no config row's lvl is at or below the player's level.
            int level = 1;
            List<SysStoresVo> contents = BaseDataMgr.instance.GetDataListByType<SysStoresVo>().FindAll(o => o.type == (byte)shopType);  
            // Keeps the lvl of the last matching row in list order; with rows at 1, 20 and 40 and
            // player level 30 (in that order), level ends at 20.
            for (int i=0;i<contents.Count;i++)
            {
                if(MeVo.instance.Level >= contents[i].lvl)
                {
                    level = contents[i].lvl;
                }
            }
            SysStoresVo storesVo = BaseDataMgr.instance.GetStoreVo((byte)shopType, (uint)level);
            return storesVo.cell_number;
        }

        public RefreshVo GetRefreshInfo()
        {
            if (refreshInfos.ContainsKey(shopType))
            {
                return refreshInfos[shopType];
            }
            return null;
        }

        public RefreshVo GetRefreshInfo(StoreShopConst.StoreType type)
        {
            if (refreshInfos.ContainsKey(type))
            {
                return refreshInfos[type];
            }
            return null;
        }


        public void InitSayContent()
        {
            // Groups every config row's talk line under its shop type; calling this twice appends
            // each line again.
            Dictionary<uint, object>.ValueCollection coll = BaseDataMgr.instance.GetDicByType<SysStoresVo>().Values;
            foreach (SysStoresVo storeVo in coll)
            {
                string content = storeVo.talk;
               StoreShopConst.StoreType type = (StoreShopConst.StoreType)(byte)storeVo.type;

                List<string> contents = null;
                if (sayContents.ContainsKey(type))
                {
                    contents = sayContents[type];
                }
                else
                {
                    contents = new List<string>();
                    sayContents[type] = contents;
                }

                contents.Add(content);
            }
        }

        public string GetRandomContent()
        {
            List<string> contents = sayContents[shopType];
            // The int overload of Random.Range excludes its max, so the index runs from 0 to
            // Count-1; an empty list would fail here.
            int rand = Random.Range(0, contents.Count);
            return contents[rand];
        }

        /// <summary>
        /// Refresh slots fall at 9, 12, 18 and 21 server time, and the result is the next one. Each
        /// branch is an offset from today's 9:00: at 13:30 it adds 9 hours, giving 18:00 today; at
        /// 22:00 it adds 24, giving 9:00 tomorrow; before 9:00 the base itself is used.
        /// </summary>
        public uint GetNextRefreshTime()
        {
            DateTime now = TimeUtil.GetServerDateTime();
            DateTime dateTime = new DateTime(now.Year, now.Month, now.Day, 9, 0, 0);
            DateTime nextTime = dateTime;
            if (now.Hour >= 21)
            {
                nextTime = nextTime.AddHours(24);
            }
            else if (now.Hour >= 18)
            {
                nextTime = nextTime.AddHours(12);
            }
            else if (now.Hour >= 12)
            {
                nextTime = nextTime.AddHours(9);
            }
            else if (now.Hour >= 9)
            {
                nextTime = nextTime.AddHours(3);
            }
            return TimeUtil.ConvertDateTimeInt(nextTime);
        }
        /// <summary>
        /// Uses the same hour thresholds as GetNextRefreshTime, so the two must change together.
        /// </summary>
        public string GetNexRefreshTimeStr()
        {
            DateTime now = TimeUtil.GetServerDateTime();
            string refreshstr = LanguageManager.GetWord("StoreShopView.today9Hour");
            if (now.Hour >= 21)
            {
                refreshstr = LanguageManager.GetWord("StoreShopView.tomorrow9Hour");
            }
            else if (now.Hour >= 18)
            {
                refreshstr = LanguageManager.GetWord("StoreShopView.today21Hour");
            }
            else if (now.Hour >= 12)
            {
                refreshstr = LanguageManager.GetWord("StoreShopView.today18Hour");
            }
            else if (now.Hour >= 9)
            {
                refreshstr = LanguageManager.GetWord("StoreShopView.today12Hour");
            }
            return refreshstr;
        }
    }
}
