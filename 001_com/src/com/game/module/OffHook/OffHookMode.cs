/*
 * Keeps the latest off-hook info message and derives from it how many items can still be used, the
 * remaining time of each bonus, the experience rate per minute and a tip flag. UpdateInfo replaces
 * the whole message, while UpdateHook patches one key/value pair: key 0 sets remainTime and any
 * other key sets an entry in expAdd. Both then raise UPDATE_INFO through DataUpdate and recompute
 * the tip flag, and DeleteGoods clears the goods and raises UPDATE_GOODS. Rates are expBase scaled
 * by a VIP factor in ten-thousandths, then raised by the sum of item bonuses, also in
 * ten-thousandths. While no info has arrived, the queries return 0, null or an empty string.
 */
using System.Collections;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using System;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.module.map;
using Com.Game.Module.Role;

namespace Com.Game.Module.OffHook
{
    public class OffHookMode : BaseMode<OffHookMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_GOODS = 2;
        /// <summary>
        /// Upper bound that remainTime plus time added by item 100242 may reach in
        /// GetCanMaxUseCount.
        /// </summary>
        public const uint MAX_TIME = 72000;

        public RoleOffHookInfoMsg_3_57 info { get; private set; }

        /// <summary>
        /// The getter returns _showTips as computed by CheckTips, and the setter only forwards to
        /// the base, so assigning a value does not change what this getter returns.
        /// </summary>
        public override bool ShowTips
        {
            get { return _showTips; }
            set { base.ShowTips = value; }
        }

        /// <summary>
        /// Takes the smaller of the bag count and the remaining capacity; with 5 in the bag and
        /// room for 3, the result is 3.
        /// </summary>
        public uint GetMaxUseCount()
        {

            uint count = (uint)GoodsMode.Instance.getGoodsCountInBag(100242, -1);
            uint canCount = GetCanMaxUseCount();
            return System.Math.Min(count, canCount);
        }

        public uint GetCanMaxUseCount()
        {
            uint time = uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(100242).value);
            uint usedTime = 0;
            if (info != null)
            {
                usedTime = info.remainTime;
            }
            // Integer division floors: with value 7200 and remainTime 36000, (72000 - 36000) /
            // 7200 gives 5 uses.
            uint count = (MAX_TIME - usedTime) / time;
            return count;

        }

        /// <summary>
        /// Counts how many more uses of bonus item id fit into the remaining hook time; with
        /// remainTime 3600, 1200 already stored and value 600, it gives (3600 - 1200) / 600 = 4.
        /// </summary>
        public uint GetMaxAddUseCount(uint id)
        {
            if (info == null)
            {
                return 0;
            }
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            int time = int.Parse(itemVo.value);
            uint fid = id;
            // Item 101001 is stored under key 1 in expAdd, so lookups for it use that key.
            if (id == 101001)
            {
                fid = 1;
            }
            PCustomDataType.PKeyValue kv = FindExpAddItem(fid);
            uint usedTime = kv== null?0:kv.val;
            if (usedTime >= info.remainTime)
            {
                return 0;
            }
            uint count = (uint)((info.remainTime - usedTime) / time);
            return count;
        }


        public uint GetItemAddRemainTime(uint id)
        {
            if (info == null)
            {
                return 0;
            }
            uint fid = id;
            if (id == 101001)
            {
                fid = 1;
            }
            PCustomDataType.PKeyValue kv = FindExpAddItem(fid);
           return kv == null ? 0 : kv.val;
        }

        /// <summary>
        /// Scans the config rows from the end and takes the first one whose lvl the player has
        /// reached, then picks that row's display by job - 1; it returns null if no row qualifies.
        /// </summary>
        public uint[] GetAwardDisplay()
        {
            List<SysOffHookVo> list = BaseDataMgr.instance.GetDataListByType<SysOffHookVo>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (MeVo.instance.Level >= list[i].lvl)
                {
                    return list[i].display[MeVo.instance.job - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search that returns the first expAdd entry with the key.
        /// </summary>
        PCustomDataType.PKeyValue FindExpAddItem(uint id)
        {
            if (info == null || info.expAdd == null)
            {
                return null;
            }
            foreach (var kv in info.expAdd)
            {
                if (kv.key == id)
                {
                    return kv;
                }
            }
            return null;
        }


        public void UpdateHook(PCustomDataType.PKeyValue kv)
        {
            if (info == null)
            {
                return;
            }
            // Key 0 carries the new remainTime rather than a bonus entry.
            if (kv.key == 0)
            {
                info.remainTime = kv.val;
            }
            else
            {
                if (info.expAdd == null)
                {
                    info.expAdd = new List<PCustomDataType.PKeyValue>();
                }
                bool has = false;
                // Overwrites every entry with the same key, and appends kv only if none matched.
                foreach (var k1 in info.expAdd)
                {
                    if (k1.key == kv.key)
                    {
                        k1.val = kv.val;
                        has = true;
                    }
                }
                if (has == false)
                {
                    info.expAdd.Add(kv);
                }
            }
            DataUpdate(UPDATE_INFO);
            CheckTips();
        }

        public void UpdateInfo(RoleOffHookInfoMsg_3_57 msg)
        {
            info = msg;
            DataUpdate(UPDATE_INFO);
            // When hookTime is over 1800 and goods are waiting, the summary popup is scheduled
            // through HookTip.
            if (info.hookTime > 1800 && info.goods.Count > 0)
            {
                CoroutineManager.StartCoroutine(HookTip(), true);
            }
            CheckTips();
        }

        private bool _showTips;
        public void CheckTips()
        {
            if (info != null)
            {
                _showTips = ChectTipsHOOKItme() || ChectTipsHOOKTime();
            }
        }

        /// <summary>
        /// True when remainTime is under 1800 and the bag holds at least one item 100242.
        /// </summary>
        public bool ChectTipsHOOKItme()
        {
            if (info != null)
            {
                return info.remainTime < 1800 && GoodsMode.Instance.getGoodsCountInBag(100242, -1) > 0;
            }
            return false;
        }

        public bool ChectTipsHOOKTime()
        {
            // The tip applies only while the summed bonus time in expAdd is still below remainTime
            // and the bag holds item 101002 or 101003.
            if (info != null && info.remainTime > 0)
            {
                uint t1 = 0;
                foreach (var kv in info.expAdd ?? new List<PCustomDataType.PKeyValue>())
                {
                    t1 += kv.val;
                }
                //已达上限 完成提示
                if (t1 >= info.remainTime)
                {
                    return false;
                }
                int ilim1 = GoodsMode.Instance.getGoodsCountInBag(101002, -1);
                int ilim2 = GoodsMode.Instance.getGoodsCountInBag(101003, -1);
                return (ilim1 + ilim2) > 0;
            }
            return false;
        }
        /// <summary>
        /// Waits frame by frame while IsFirstInToScene is set, then waits 5 more seconds before
        /// opening the popup.
        /// </summary>
        IEnumerator HookTip()
        {
            while (MapMode.Instance.IsFirstInToScene)
            {
                yield return 0;
            }
            yield return new WaitForSeconds(5);
            OffHookTip.Instance.OpenView();
        }
        /// <summary>
        /// VIP value for the current vip level; the rate methods divide it by 10000 to get a
        /// multiplier.
        /// </summary>
        public uint GetVipAdd()
        {
            SysVipDroitVo vo = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 13);
            return uint.Parse(vo.value);
        }

        public void DeleteGoods()
        {
            if (info != null)
            {
                info.goods.Clear();
                DataUpdate(UPDATE_GOODS);
                CheckTips();
            }
        }




        /// <summary>
        /// Builds one line per rate segment by chaining GetHookRate from each segment's end. With
        /// bonus entries of 600 and 1800 and remainTime 3600, the segments are 0-600, 600-1800 and
        /// 1800-3600, shown as 0-10, 10-30 and 30-60. The call at 3600 returns end 3600, which does
        /// not advance, so the loop stops.
        /// </summary>
        public string GetHookRateDesc()
        {
            string rateDesc = string.Empty;
            if (info == null)
            {
                return rateDesc;
            }
            uint[] rateArray = GetHookRate(0);
            uint oldtime = 0;
            while (rateArray != null)
            {
                uint curtime = rateArray[1];
                if (curtime <= oldtime)
                {
                    break;
                }
                rateDesc = rateDesc + ColorConst.Color4Text(rateArray[0] / 60 + "-" + curtime / 60 + LanguageManager.GetWord("OffHookMode_200")) + ColorConst.Color1Text(rateArray[2] + "/min\n");
                oldtime = curtime;
                rateArray = GetHookRate(curtime);
            }
            // If no segment was written, for example when the first end is 0, only the bare rate
            // is shown.
            if (rateDesc == string.Empty && rateArray != null)
            {
                rateDesc = ColorConst.Color1Text(rateArray[2] + "/min");
            }
            return rateDesc;
        }

        /// <summary>
        /// Returns {time, end, rate}, where end is the smallest bonus value above time, or
        /// remainTime if there is none. Only bonuses whose value exceeds time count toward the
        /// rate, and key 1 can end a segment but adds no percentage.
        /// </summary>
        public uint[] GetHookRate(uint time)
        {
            if (info == null)
            {
                return null;
            }
            // With expBase 100 and a VIP value of 12000, exp is 120; a bonus sum of 5000 then
            // gives 180.
            uint exp = (uint)(info.expBase *( GetVipAdd()/ (1.0f * 10000)));
            List<PCustomDataType.PKeyValue> datas = info.expAdd;
            if (datas == null || datas.Count == 0)
            {
                return new uint[] { time, info.remainTime, exp };
            }
            var a = exp;
            uint per = 0;
            uint endtime = 0;
            foreach (var kk in datas)
            {
                if (kk.val > time)
                {
                    if (endtime == 0)
                    {
                        endtime = kk.val;
                    }
                    else if (kk.val < endtime)
                    {
                        endtime = kk.val;
                    }
                    if (kk.key == 1)
                    {
                        continue;
                    }
                    uint itemID = kk.key;
                    per += GetItemAdd(itemID);
                }
            }
            if (endtime == 0)
            {
                endtime = info.remainTime;
            }
            a = (uint)(exp * (1.0f + per * 1.0f / 10000));
            return new uint[] { time, endtime, a };
        }

        /// <summary>
        /// The config's other field is parsed as the item's bonus in ten-thousandths.
        /// </summary>
        public uint GetItemAdd(uint itemId)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            return uint.Parse(itemVo.other);
        }

        /// <summary>
        /// Current rate: counts every bonus entry whose value is above 0 and skips key 1, without
        /// splitting into time segments.
        /// </summary>
        public uint GetHookRate()
        {
            if (info == null)
            {
                return 0;
            }
            uint baseExp = (uint)(info.expBase * (GetVipAdd() / (1.0f * 10000)));
            List<PCustomDataType.PKeyValue> datas = info.expAdd;
            if (datas == null || datas.Count == 0)
            {
                return baseExp;
            }
            uint r1 = baseExp;
            uint per = 0;
            foreach (var kv in datas)
            {
                if (kv.val <= 0)
                {
                    continue;
                }
                if (kv.key == 1)
                {
                
                }
                else
                {
                    uint id = kv.key;
                    per += GetItemAdd(id);
                }
            }
            r1 = (uint)(baseExp * (1.0f + per * 1.0f / 10000));
            return r1;
        }
    }
}
