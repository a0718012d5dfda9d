/*
 * Keeps the client-side state for daily goals, growth tasks and experience find-back, plus the
 * red-dot flags derived from them. Request methods send packets, and the replies come back through
 * DailyGoalControl into the Update methods. Those methods merge by id into the cached lists,
 * recompute the tip flags, then raise DataUpdate with a code so views know which part changed.
 * Fetch requests null the cached list first, and the control uses that to turn early partial
 * updates into refetches. ShowTips combines the daily, growth and find-back flags and recomputes
 * the daily one at most every three seconds.
 */
namespace com.game.module.DailyGoal
{
	using com.game.data;
	using com.game.manager;
	using PCustomDataType;
	using Proto;
	using System.Collections.Generic;
	using System.IO;
	using UnityEngine;
	using System;
	using com.game.utils;
	using com.game.module.test;
	using Object = UnityEngine.Object;
	using com.game.module.SystemData;
	using Com.Game.Module.Waiting;
	using com.game.Public.LevelUpEffect;
	using Com.Game.Module.CommonNewItemsAlert;
	using com.game.module.InvestPlan;

	public class DailyGoalMode : BaseMode<DailyGoalMode>
    {
        public bool ShowTipsDaily = false;
        bool _ShowTipsGrow = false;
        public bool showExpTips;
        float updateTime;

        /// <summary>
        /// updateTime starts at zero, so the first read always recomputes. Reads within the next
        /// three seconds return the cached flags, so a time-window change can show up to three
        /// seconds late.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (UnityEngine.Time.time > updateTime)
                {
                    UpdateTips();
                    updateTime = UnityEngine.Time.time + 3;
                }
                return ShowTipsDaily || _ShowTipsGrow || showExpTips;
            }
        }

        #region 日常目标


        /// <summary>
        /// These codes are passed to DataUpdate so listeners can tell which part changed.
        /// </summary>
        public const byte UPDATE_INFO = 1;

        public const byte UPDATE_DG = 2;

        public const byte UPDATE_GROW_INFO = 3;

        public const byte UPDATE_GROW_REWARD = 4;
        /// <summary>
        /// 领取经验
        /// </summary>
        public const byte UPDATE_GETEXP = 5;

        /// <summary>
        /// 月卡购买
        /// </summary>
		public const byte UPDATE_MOUTHCARD = 114;


        /// <summary>
        /// 日常目标
        /// </summary>
        List<PDailyGoal> _dailyGoalList;
        public List<PDailyGoal> dailyGoalList
        {
            get { return _dailyGoalList; }
            private set { _dailyGoalList = value; }
        }

        class DGTime
        {
            public int id;
            public float startTime;
            public float endTime;
        }

        Dictionary<int, DGTime> _DGTimes;
        /// <summary>
        /// The dictionary is built lazily from config on first use. Only entries whose start_time
        /// text is longer than two characters get a window; the others are absent, and UpdateTips
        /// leaves their state alone. The first two numbers of each string become an HHMM value, so
        /// arr = {20, 30} gives 2030, which matches the output of GetSeverTime. Add throws if two
        /// config entries share an id.
        /// </summary>
        Dictionary<int, DGTime> DGTimes
        {
            get
            {
                if (_DGTimes == null)
                {
                    _DGTimes = new Dictionary<int, DGTime>();
                    List<SysDailyGoalVo> list = BaseDataMgr.instance.GetDailyGoalVoList();
                    foreach (var vo in list)
                    {
                        if (vo.start_time.Length > 2)
                        {
                            DGTime time = new DGTime();
                            int[] arr = StringUtils.GetArrayStringToInt(vo.start_time);
                            time.startTime = arr[0] * 100 + arr[1];
                            arr = StringUtils.GetArrayStringToInt(vo.end_time);
                            time.endTime = arr[0] * 100 + arr[1];
                            _DGTimes.Add(vo.id, time);
                        }
                    }
                }
                return _DGTimes;
            }
        }
        /// <summary>
        /// 领取的奖励id
        /// </summary>
        byte _rewardId;
        public byte RewardId
        {
            get { return _rewardId; }
            private set { _rewardId = value; }
        }

        /// <summary>
        /// 新手目标
        /// </summary>
        List<PGrowTask> _growTaskList;
        public List<PGrowTask> growTaskList
        {
            get { return _growTaskList; }
            private set { _growTaskList = value; }
        }

        uint _growRewardId;
        public uint GrowRewardId
        {
            get { return _growRewardId; }
            private set { _growRewardId = value; }
        }

        /// <summary>
        /// 请求日常目标信息
        /// </summary>
        public void GetInfoFromSever()
        {
            // Clearing the list marks a fetch as pending, so partial 44_2 updates that arrive
            // meanwhile trigger a full fetch instead of being adopted.
            dailyGoalList = null;
            MemoryStream msms = Module_44.write_44_1();
            AppNet.gameNet.send(msms);
        }

        /// <summary>
        /// 领取日常进度奖励
        /// </summary>
        /// <param name="id"></param>
        public void GetReward(byte id)
        {
            MemoryStream msms = Module_44.write_44_3(id);
            AppNet.gameNet.send(msms);
        }

        /// <summary>
        /// 更新日常任务进视图
        /// </summary>
        /// <param name="DgList"></param>
        public void UpdateInfo(List<PDailyGoal> DgList)
        {
            // The first reply's list is adopted as-is, not copied. Later lists merge by id:
            // matching goals get their state and value overwritten, and unknown ids are appended.
            // A null argument while the cache is empty leaves the cache null.
            if (dailyGoalList == null)
            {
                dailyGoalList = DgList;
            }
            else if (DgList != null)
            {
                foreach (var pd in DgList)
                {
                    bool flag = true;

                    foreach (var dg in dailyGoalList)
                    {
                        if (pd.id == dg.id)
                        {
                            dg.state = pd.state;
                            dg.value = pd.value;
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        dailyGoalList.Add(pd);
                    }
                }
            }

            // Tips are recomputed before the notification so listeners reading ShowTips see the
            // new state. The month-card tip in InvestPlanMode is rechecked on every info update.
            UpdateTips();
            DataUpdate(UPDATE_INFO);
            Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        /// <summary>
        /// 检擦是否显示红点
        /// </summary>
        void UpdateTips()
        {
            // Without a loaded list, the previous ShowTipsDaily value is kept.
            if (dailyGoalList == null)
                return;
            ShowTipsDaily = false;
            float timer = GetSeverTime(ServerTime.Instance.Timestamp);
            foreach (var dg in dailyGoalList)
            {//商人和阵营战排除
                if (dg.id == 17 || dg.id == 18)
                {
                    continue;
                }
                // Goals with a window are forced between state 0 and 1 by the current server
                // clock, with both ends inclusive. With a window of 1200 to 1400, state 0 becomes
                // 1 at 1330, and state 1 drops back to 0 at 1401. State 2 is never changed here,
                // and any goal left in state 1 raises the daily tip.
                if (DGTimes.ContainsKey(dg.id))
                {
                    DGTime time = DGTimes[dg.id];
                    if (time.startTime <= timer && time.endTime >= timer)
                    {
                        if (dg.state == 0)
                        {
                            dg.state = 1;
                        }
                    }
                    else
                    {
                        if (dg.state == 1)
                        {
                            dg.state = 0;
                        }
                    }
                }
                if (dg.state == 1)
                {
                    ShowTipsDaily = true;
                }
            }
        }

        
        public int GetSeverTime(int t)
        {
            // The timestamp is converted with TimeUtil and only the hour and minute are kept, so
            // 09:05 gives 905, which compares directly with the HHMM values in DGTimes.
            DateTime ti = TimeUtil.GetTime(t);
            int hour = int.Parse(string.Format("{0:HH}", ti));
            int min = int.Parse(string.Format("{0:mm}", ti));
            return hour * 100 + min;
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="id"></param>
        public void UpdateReward(byte id)
        {
            // RewardId is recorded even if no goal matches. In that case no DataUpdate is raised,
            // but the month-card tip is still rechecked. A matched goal moves to state 2, which
            // UpdateTips never reverts.
            RewardId = id;
            PDailyGoal vo = GetPDailyGoal(RewardId);
            if (vo != null)
            {
                vo.state = 2;
                UpdateTips();
                DataUpdate(UPDATE_DG);
            }

           Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        public PDailyGoal GetPDailyGoal(byte id)
        {
            // This is a linear search that returns null both when the list is not loaded and when
            // no id matches.
            if (dailyGoalList == null)
                return null;
            foreach (var dg in dailyGoalList)
            {
                if (id == dg.id)
                {
                    return dg;
                }
            }
            return null;
        }

        #endregion


        #region 新手目标

        public void GetGrowInfoFromSever()
        {
            // When the feature is not open, nothing is sent and the current list is kept.
            if (!OpenLevelLimitManager.CheckOpenState(24, false))
                return;
            growTaskList = null;
            MemoryStream msms = Module_48.write_48_1();
            AppNet.gameNet.send(msms);
        }

        public void GetGrowReward(uint id)
        {
            MemoryStream msms = Module_48.write_48_3(id);
            AppNet.gameNet.send(msms);
        }

        #endregion

        /// <summary>
        /// 一键领取经验
        /// </summary>
        public void GetExp(byte type)
        {
            // The waiting overlay opened here is closed by the 44_5 reply handler on both success
            // and error.
            WaitingView.Instance.OpenView(true, null);
            MemoryStream msms = Module_44.write_44_5(type);
            AppNet.gameNet.send(msms);
        }

        /// <summary>
        /// These values are filled from the 44_4 find-back reply.
        /// </summary>
        public uint GetExp_Exp
        {
            get;
            set;
        }

        public uint GetExp_Coin
        {
            get;
            set;
        }
        public uint GetExp_Diam
        {
            get;
            set;
        }

        public void OnGetExp(byte type, uint cost, uint exp)
        {
            // The item alert is skipped while the level-up effect is open, but the reset and
            // notification below still run.
            if (!Singleton<LevelUpEffect>.Instance.IsOpened)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900000, exp, 0, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
            // Only the exp amount is reset; the coin and diamond values keep their last find-back
            // figures.
            GetExp_Exp = 0; //服务器处理完毕
            DataUpdate(UPDATE_GETEXP);
        }
        /// <summary>
        /// 更新新人任务显示
        /// </summary> 
        public void UpdateGrowInfo(List<PGrowTask> growList)
        {
            // This follows the same merge rule as UpdateInfo, copying state, n and sum for
            // matching ids and appending new ones.
            if (growTaskList == null)
            {
                growTaskList = growList;
            }
            else if (growList != null)
            {
                foreach (var pd in growList)
                {
                    bool flag = true;
                    foreach (var dg in growTaskList)
                    {
                        if (pd.id == dg.id)
                        {
                            dg.state = pd.state;
                            dg.n = pd.n;
                            dg.sum = pd.sum;
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        growTaskList.Add(pd);
                    }
                }
            }
            UpdateGrowTips();
            DataUpdate(UPDATE_GROW_INFO);
        }

        private void UpdateGrowTips()
        {
            // The flag becomes true as soon as any task is in state 1, and stays false when the
            // list is null or empty.
            _ShowTipsGrow = false;
            for (int i = 0; growTaskList != null && i < growTaskList.Count; i++)
            {
                if (growTaskList[i].state == 1)
                {
                    _ShowTipsGrow = true;
                    break;
                }
            }
        }

        public void UpdateGrowReward(uint id)
        {
            GrowRewardId = id;
            // Unlike daily goals, a claimed growth task is removed from the list. Only the first
            // matching entry is removed, and GrowRewardId is set even when nothing matches.
            for (int i = 0; growTaskList != null && i < growTaskList.Count; i++)
            {
                if (growTaskList[i].id == id)
                {
                    growTaskList.RemoveAt(i);
                    break;
                }
            }
            UpdateGrowTips();
            DataUpdate(UPDATE_GROW_REWARD);
        }

        /// <summary>
        /// 月卡购买成功
        /// </summary>
        public void OnMouthCard()
        {
            // This raises the month-card code so listening views can refresh; the mode keeps
            // nothing about the purchase.
            DataUpdate(UPDATE_MOUTHCARD);
        }
    }
}
