/*
 *==============================================================================
 *FileName :   ResourceDomainMode.cs
 *Description: 资源位数据
 *==============================================================================
*/

namespace com.game.module.ResourceDomain
{
    using com.game;
    using com.game.manager;
    using System.Collections.Generic;
    using Proto;
    using System.Linq;
    using com.game.module.test;
    using com.game.data;
    using com.game.consts;

    using System;
    using UnityEngine;


    class ResourceDomainMode : BaseMode<ResourceDomainMode>
    {
        #region Data


        /// <summary>
        /// Codes passed to DataUpdate to tell listeners what changed. UpdateInfo sends UPDATE_INFO,
        /// UpdateWorkerInfo sends UPDATE_WORKER, both level-reward updates send
        /// UPDATE_GET_LV_REWARD, and each timer tick sends UPDATE_TIME.
        /// </summary>
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_WORKER = 3;
        public const byte UPDATE_GET_LV_REWARD = 8;
        public const byte UPDATE_TIME = 10;


        public bool LvRewardTips = false;
        public bool RewardTips = false;
        /// <summary>
        /// Resource entries from the server, sorted by resId after every UpdateInfo. Only
        /// UpdateInfo assigns it, and it is null until then, so the first UpdateInfo call should
        /// pass isUpdate false rather than merge.
        /// </summary>
        public List<PCustomDataType.PResource> list;
        /// <summary>
        /// checkRewardTips compares this with totalWorkerNum. Any gap (for example 2 of 3) raises
        /// RewardTips.
        /// </summary>
        public byte workerNum;
        public byte totalWorkerNum;
        public List<ushort> getedLvRewardList = new List<ushort>();
        /// <summary>
        /// Sum of lvl over every entry in list, recomputed from zero on each UpdateInfo.
        /// </summary>
        public uint TotalLv = 0;



        #endregion
        public  List<DomainInfo> DomainInfoList = new List<DomainInfo>();



        public override bool ShowTips
        {
            get {return LvRewardTips || RewardTips; }
        }


        public int SysDomainCount
        {
            get
            {
                return DomainInfoList.Count;
            }
        }


        public  void InitConfig()
        {
        }
        
         /// <summary>
         /// 根据ID取得相应的资源位信息
         /// </summary>
         /// <param name="id"></param>
         /// <returns></returns>
        public DomainInfo GetDomainInfo(uint id)
        {
            // Returns the first entry whose index equals id, or the default value when none
            // matches.
            return DomainInfoList.Find(j => j.index == id);
        } 
		

        /// <summary>
        /// 根据一个资源位的ID取得服务器发上来的协议信息
        /// </summary>
        /// <param name="id">资源位ID</param>
        /// <returns>协议信息</returns>
        public PCustomDataType.PResource GetPResource(uint id)
        {
            return list.Find(j => j.resId == id);
        }


        internal void UpdateInfo(List<PCustomDataType.PResource> _list, bool isUpdate)
        {

            // A full update replaces the whole list. A partial update merges into it.
            if (!isUpdate)
            {
                list = _list;
            }
            else
            {

                // Each incoming entry first removes the stored entry with the same resId. All
                // incoming entries are then appended, so they win. For example, stored {1,2,3}
                // plus incoming {2,4} gives {1,3,2,4} before sorting.
                foreach (var item in  _list)
                {
                    var temp = list.Find(i => i.resId == item.resId);

                    if (temp != null)
                    {
                        list.Remove(temp);
                    }
                }
                list.AddRange(_list);
                
            }

            // Sorts ascending by resId so that entry order does not depend on the order of
            // arrival.
            list.Sort((a, b) => { return a.resId - b.resId; });


            // Finds the largest restTime, which sets how many one-second ticks the countdown
            // needs.
            uint time = 0;
            TotalLv = 0;
            foreach (var value in list)
            {
                time = Math.Max(value.restTime, time);
                TotalLv += value.lvl;
            }

            checkRewardTips();
            checkLvRewardTips();
            DataUpdate(UPDATE_INFO);

            

            // Cancels any running TimeFunc timer so that repeated updates don't stack countdowns.
            // Then it ticks once a second, repeating as many times as the largest restTime. A
            // maximum of 90 gives 90 ticks.
            if (time > 0)
            {
                vp_Timer.CancelAll("TimeFunc");
                vp_Timer.In(1, TimeFunc, (int)time);
            }
        }

        public void UpdateWorkerInfo(ResourceDomainWorkerInfoMsg_90_2 msg)
        {
            // Stores the worker counts before checkRewardTips, because that check reads them.
            workerNum = msg.workN;
            totalWorkerNum = msg.totalN; 
            checkRewardTips();
            DataUpdate(UPDATE_WORKER);

        }


        internal void UpdateGetedLvReward(List<ushort> list)
        {
            // Replaces the claimed-level list outright, unlike UpdateGetedReward2, which appends
            // one level.
            getedLvRewardList = list; 
            checkLvRewardTips();
            DataUpdate(UPDATE_GET_LV_REWARD);
        }


        internal void UpdateGetedReward2(ushort lvl)
        {
            // Appends without a duplicate check. The claimed level is passed to listeners along
            // with the update code.
            getedLvRewardList.Add(lvl);
            checkLvRewardTips(); 
            DataUpdateWithParam(UPDATE_GET_LV_REWARD, lvl);
        }


        public void OnReConnect()
        {
        }



        /// <summary>
        /// 解析附近情况
        /// </summary>
        /// <param name="arg"> 服务器发上来的数据</param>
        /// <param name="lv">等级</param>
        /// <param name="star">星级</param>
        /// <returns></returns>
        public uint[] ParseAward(uint[] arg, ushort lv, byte star)
        {

            // Looks up the star row by the star value. Its add field is added to the third value.
            var starInfo = BaseDataMgr.instance.GetDataById<SysResourceDomainRefreshVo>(star);
            uint baseIndex = 0;

            uint id = arg[0];
            // arg is either {base, perLevel, extra} or, with more than three values, {id, base,
            // perLevel, extra}. For {10,2,5}, lv 3 and add 4, the result is {10+2*3, 5+4} =
            // {16,9}. For {7,10,2,5} it is {7,16,9}.
            if (arg.Length > 3) baseIndex = 1;

            uint restult1 = arg[baseIndex];
            restult1 = restult1 + (arg[baseIndex + 1] * lv);
            uint restult2 = arg[baseIndex + 2] + starInfo.add;

            if (arg.Length > 3)
            {
                return new uint[] { id, restult1, restult2 };
            }

            return new uint[] {restult1, restult2 };
        } 


        void TimeFunc()
        {
            foreach (var value in list)
            {
                // Each tick lowers every positive restTime by one and stops at zero. This keeps
                // the values in sync with the timer scheduled in UpdateInfo.
                if (value.restTime > 0)
                    value.restTime--;
            }
            DataUpdate(UPDATE_TIME);
        }

        public void checkLvRewardTips()
        {

        }

        public void checkRewardTips()
        {
            // Starts false, and only one of two cases sets it. Either a worker is free, which
            // returns at once, or an entry has state 2.
            RewardTips = false;

            if (workerNum < totalWorkerNum)
            {
                RewardTips = true;
                return;
            }

            foreach (var value in list)
            {
                if (value.state == 2)
                {
                    RewardTips = true;
                    break;
                }
            }
             
        }

        public Color GetColorByStar(uint star = 1)
        {
            // Stars 2, 3 and 4 get their own colors. Every other value, including the default 1,
            // falls back to Color1_color.
            switch (star)
            {
                case 2:
                    return ColorConst.GREEN_COLOR;
                case 3:
                    return ColorConst.BLUE_COLOR;
                case 4:
                    return ColorConst.PURPLE_COLOR;
                default:
                    return ColorConst.Color1_color;

            }
        }
    }
}
