/*
 * Builds a grid of ActivityItem reward rows and keeps each row's claim status in step with
 * statusList. Rows come from one of three sources: the gift list that Init loads for type (through
 * InitItemList), a login-limit activity, or a return-landing activity. Each entry is packed into
 * an ItemInfo and queued on ItemAsynCreater, whose callback binds the created row and stores it in
 * itemDic under its byte index. setItemStatus and setItemResttime later update the stored state
 * and any row already created.
 */
using PCustomDataType;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Activity
{
    public class ActivityRewardView : SimpleView
    {
        public int type;

        public ItemAsynCreater itemCreater;
        public Dictionary<byte, ActivityItem> itemDic = new Dictionary<byte, ActivityItem>();

        public GameObject itemTemplete;

        public Dictionary<int, StatusReward> statusList = new Dictionary<int, StatusReward>();
        public List<SysGiftVo> giftList;

        /// <summary>
        /// Shared by InitItemList, SetLoginLimitTimeData and SetReturnLandingData: whichever runs
        /// first fills the grid, and every later call returns at once.
        /// </summary>
        private bool isInit;

        protected override void Init()
        {
            // The first child of grid serves only as the clone template, so it is hidden.
            itemTemplete = FindChild("grid/1");
            itemTemplete.SetActive(false);
            var obj = FindChild("grid");
            itemCreater = obj.AddMissingComponent<ItemAsynCreater>();
            itemCreater.interval = 5;
            itemCreater.parent = obj;
            itemCreater.itemTemplete = itemTemplete;

            // type must be set before Init runs, because it selects the gift list; every entry
            // starts as noGet under keys 0 to Count-1.
            giftList = BaseDataMgr.instance.GetGiftListByID(type);
            for (int i = 0; i < giftList.Count; i++)
            {
                statusList.Add(i, StatusReward.noGet);
            }

        }


        /// <summary>
        /// Needs giftList and statusList from Init. Entries marked hadGet are skipped, but kept
        /// entries keep their original position as index, so index i still matches statusList[i].
        /// </summary>
        public void InitItemList()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            var count = 0;
            for (int i = 0; i < giftList.Count; i++)
            {
                if (statusList[i] == StatusReward.hadGet)
                {
                    //  不显示已领取奖励
                    continue;
                }
                var item = new ItemInfo();
                item.giftVO = giftList[i];
                item.index = (byte) i;
                // The first three shown entries are created at once and the rest asynchronously;
                // with five entries, counts 1 to 3 use Add and 4 and 5 use AddAsyn.
                if (++count < 4)
                {
                    itemCreater.Add<ActivityItem>(OnItemCreateComplete, item);
                }
                else
                {
                    itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, item);
                }
            }
        }

        /// <summary>
        /// restTime is set before SetInfo. The status is read from statusList when the row is
        /// created, so a change made while the row was queued still applies. itemDic.Add throws if
        /// the same index arrives twice.
        /// </summary>
        private void OnItemCreateComplete(ActivityItem item, System.Object data)
        {
            var iteminfo = data as ItemInfo;
            item.restTime = iteminfo.restTime;
            item.SetInfo(iteminfo);
            item.status = statusList[iteminfo.index];
            itemDic.Add(iteminfo.index, item);
            itemCreater.Reposition();
        }

        /// <summary>
        /// A row that is not created yet picks up the new status in OnItemCreateComplete.
        /// </summary>
        public void setItemStatus(int i, StatusReward state)
        {
            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
        }

        /// <summary>
        /// Maps a day position to the paired index that SetReturnLandingData uses; for example, i=3
        /// gives 7 when type is 2 and 6 for any other type.
        /// </summary>
        public void setItemStatus(int i,int type, StatusReward state)
        {
            i *= 2;
            if (type == 2)
                i++;
            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
        }

        /// <summary>
        /// Only rows that already exist are changed; the time is not stored for rows still queued.
        /// </summary>
        public void setItemResttime(int i,float t)
        {
            if(itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].restTime = t;
            }
        }

        /// <summary>
        /// Replaces the statuses from Init with the server entries. Claimed entries are neither
        /// shown nor added to statusList, so its keys can have gaps.
        /// </summary>
        public void SetLoginLimitTimeData(PCustomDataType.PLoginActivity data)
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            statusList.Clear();
            itemDic.Clear();
            var count = 0;
            for (int i = 0; i < data.status.Count; i++)
            {
                var info = data.status[i]; //用GiftType表示几天
                StatusReward status = (StatusReward)info.state;
                if (status == StatusReward.hadGet)
                {
                    continue;
                }
                var item = new ItemInfo();
                item.giftVO = new SysGiftVo();
                item.type = data.type;
                item.restTime = (float)data.restTime;
                item.giftVO.id = (int)data.id;
                item.giftVO.type = info.day;
                item.index = (byte)i;
                item.reward = info.reward;
                // Recorded before queuing, so the creation callback can find the key.
                statusList.Add(i, status);
                if (++count < 4)
                {
                    itemCreater.Add<ActivityItem>(OnItemCreateComplete, item);
                }
                else
                {
                    itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, item);
                }
            }
        }

        /// <summary>
        /// Each day yields two rows under consecutive indices: a type-3 landing row at 2k and a
        /// type-4 pay row at 2k+1. Unlike the other setters, this one still shows claimed entries.
        /// </summary>
        public void SetReturnLandingData(PCustomDataType.PReturnLandingActivity data)
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            statusList.Clear();
            itemDic.Clear();
            var count = 0;
            for (int i = 0; i < data.list.Count; i++)
            {
                var info = data.list[i];
                StatusReward status = (StatusReward)info.landStatus; ;
                var item = new ItemInfo();
                item.giftVO = new SysGiftVo();

                var itemD = new ItemInfo();
                itemD.giftVO = new SysGiftVo();

                item.type = 3;
                item.restTime = (float)data.leaveTime;
                item.giftVO.id = (int)data.id;
                item.giftVO.type = info.day;
                item.index = (byte)count;
                item.reward = info.landingReward;
                statusList.Add(count, status);
                if(item!=null)
                {
                    if (++count < 4)
                    {
                        itemCreater.Add<ActivityItem>(OnItemCreateComplete, item);
                    }
                    else
                    {
                        itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, item);
                    }
                }
                status = (StatusReward)info.payStatus; ;
                itemD.type = 4;
                itemD.restTime = (float)data.leaveTime;
                itemD.giftVO.id = (int)data.id;
                itemD.giftVO.type = info.day;
                itemD.index = (byte)count;
                itemD.reward = info.payReward;
                statusList.Add(count, status);
                if (itemD != null)
                {
                    if (++count < 4)
                    {
                        itemCreater.Add<ActivityItem>(OnItemCreateComplete, itemD);
                    }
                    else
                    {
                        itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, itemD);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Carries one row's data from the setters to OnItemCreateComplete; InitItemList fills only
    /// giftVO and index.
    /// </summary>
    public class ItemInfo
    {
        public SysGiftVo giftVO;
        public byte index;
        public byte type;
        public float restTime;
        public List<PGoodsSimple> reward;
    }
}
