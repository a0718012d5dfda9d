/*
 * Holds client state for the gift lucky roulette. This covers the id-sorted roulette list, a queue
 * of single-spin results, server logs per roulette, and a per-roulette display log capped at
 * LOG_NUM_MAX entries. The display log is filled with entries built from random names and random
 * rewards of the current roulette. Many members read currRouletteVO, so it must be set first.
 * rewardLogList also needs an entry created by GiftLuckyRouletteControl's info handler.
 * StartRandomLogInterval loads random-name data, tops up the log according to the time since the
 * last fill, then schedules UpdateRandomLog to repeat every RandomLogInterval seconds until
 * StopRandomLogInterval cancels it.
 */
using com.game.data;
using com.game.module.GiftLuckyRoulette;
using com.game.module.login.rolecreate;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GiftLuckyRoulette
{
    public class GiftLuckyRouletteMode: BaseMode<GiftLuckyRouletteMode>
    {
        public List<PCustomDataType.PLuckyRoulette> infoList;
        public Proto.GiftLuckyRouletteOpenMsg_29_36 currReward;
        /// <summary>
        /// Single-spin results kept in arrival order.
        /// </summary>
        public List<Proto.GiftLuckyRouletteOpenMsg_29_36> rewardList;
        /// <summary>
        /// Server-sent logs, keyed by roulette id.
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PLuckyRouletteLog>> dicLog;
        public PCustomDataType.PLuckyRoulette currRouletteVO;

        /// <summary>
        /// Event codes passed to DataUpdateWithParam. UPDATE_LOG and UPDATE_REWARD_GET are bytes 5
        /// and 6, apart from the 1001–1004 range.
        /// </summary>
        public const int INFO_LIST_UPDATE = 1001;
        public const int INFO_UPDATE = 1002;
        public const int ROULETTE_OPEN = 1003;
        public const int UPDATE_REWARD_LOG = 1004;
        public const byte UPDATE_LOG = 5;
        public const byte UPDATE_REWARD_GET = 6;

        /// <summary>
        /// Caps both the display log length and how many entries one catch-up adds.
        /// </summary>
        public const int LOG_NUM_MAX = 4;

        public const int Linshi_LUNPAN = 4;

        public bool IsJumpAnima = false;

        public Dictionary<uint, List<RouletteRewardLogVO>> rewardLogDic;
        /// <summary>
        /// Time.realtimeSinceStartup of the last display-log fill, keyed by roulette id.
        /// </summary>
        Dictionary<uint, float> randomLogTimeDic;

        public GiftLuckyRouletteMode()
        {
            infoList = new List<PCustomDataType.PLuckyRoulette>();
            rewardList = new List<Proto.GiftLuckyRouletteOpenMsg_29_36>();
            dicLog = new Dictionary<uint, List<PCustomDataType.PLuckyRouletteLog>>();
            rewardLogDic = new Dictionary<uint, List<RouletteRewardLogVO>>();
            randomLogTimeDic = new Dictionary<uint, float>();
        }

        public bool IsOpen
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(198, false);
            }
        }

        public int ActivityNum
        {
            get
            {
                if(infoList!=null)
                {
                    return infoList.Count;
                }
                return 0;
            }
        }

        public PCustomDataType.PLuckyRoulette GetRouletteVOByID (uint id)
        {
            foreach (PCustomDataType.PLuckyRoulette p in infoList)
            {
                if (p.id == id)
                {
                    return p;
                }
            }
            return null;
        }
        /// <summary>
        /// Dequeues the oldest result into currReward. On an empty queue it returns null and leaves
        /// currReward unchanged.
        /// </summary>
        public Proto.GiftLuckyRouletteOpenMsg_29_36 GetNextReward()
        {
            if (rewardList.Count > 0)
            {
                currReward = rewardList[0];
                rewardList.RemoveAt(0);
                return currReward;
            }
            return null;
        }

        /// <summary>
        /// Scans from the last reward to the first and returns the highest index matching both id
        /// and count, or -1 if none match.
        /// </summary>
        public int getRewardIndexById (PCustomDataType.PLuckyRoulette pvo, uint goodsid, uint num)
        {
            int index = pvo.reward.Count;
            while(--index > -1)
            {
                if(pvo.reward[index].id == goodsid && pvo.reward[index].count == num)
                {
                    return index;
                }
            }
            return -1;
        }

        public PCustomDataType.PGoodsSimple RandomReward ()
        {
            if(currRouletteVO!=null)
            {
                // The integer Random.Range excludes its maximum, so indexes run from 0 to Count -
                // 1.
                int ran = Random.Range(0, currRouletteVO.reward.Count);
                return currRouletteVO.reward[ran];
            }
            return null;
        }

        public List<RouletteRewardLogVO> rewardLogList
        {
            get
            {
                // Requires an rewardLogDic entry for currRouletteVO.id.
                return rewardLogDic[currRouletteVO.id];
            }
        }
        float RandomLogInterval
        {
            get
            {
                return DifferentManager.instance.GiftLuckyRouletteRandomTime();
            }
        }
        float lastRandomLogTime
        {
            get
            {
                // A result of 0 means this roulette was never filled, and StartRandomLogInterval
                // treats that as a first visit.
                if (randomLogTimeDic.ContainsKey(currRouletteVO.id))
                {
                    return randomLogTimeDic[currRouletteVO.id];
                }
                return 0;
            }
            set
            {
                randomLogTimeDic[currRouletteVO.id] = value;
            }
        }

        public override bool ShowTips
        {
            get
            {
                if (infoList == null)
                {
                    return false;
                }
                foreach (PCustomDataType.PLuckyRoulette p in infoList)
                {
                    if ((p.count > 0 && p.type != 4) || p.free > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void StartRandomLogInterval()
        {
            // Cancels first so that repeated starts do not stack timers.
            StopRandomLogInterval();
            Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(() =>
            {
                if (lastRandomLogTime == 0)
                {
                    AddRandomLog(LOG_NUM_MAX);
                }
                else
                {
                    // For example, 25 seconds since the last fill with a 10-second interval gives
                    // num = 2. Larger gaps are capped at LOG_NUM_MAX.
                    int num = (int)((Time.realtimeSinceStartup - lastRandomLogTime) / RandomLogInterval);
                    if (num > 0)
                    {
                        num = Mathf.Min(num, LOG_NUM_MAX);
                        AddRandomLog(num);
                    }
                    else
                    {
                        // No entry is due, so listeners are only told to redraw the existing log.
                        DataUpdateWithParam(UPDATE_REWARD_LOG, null);
                    }
                }

                vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
            });
            
        }

        /// <summary>
        /// Adds one entry and reschedules itself, so it repeats until cancelled.
        /// </summary>
        void UpdateRandomLog()
        {
            AddRandomLog(1);
            vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
        }

        public void StopRandomLogInterval()
        {
            // Cancels pending timer events registered with the name UpdateRandomLog.
            vp_Timer.CancelAll("UpdateRandomLog");
        }

        void AddRandomLog(int num = 1)
        {
            // Pre-decrement runs the body num times, e.g. num = 2 gives i = 1, then 0.
            for (int i = num; --i > -1;)
            {
                string name = Singleton<RoleRandomNameMode>.Instance.getRandomName(Random.Range(1, 3), 0);
                string str = string.Empty;
                // The bound is redrawn on each check, so the number of stars varies.
                for (int j = 0; j < Random.Range(1, 4); j++)
                {
                    str += " *";
                }
                str += " ";
                // Keeps only the first and last characters around the stars, e.g. "Alex" becomes
                // "A * * x".
                string showName = name.Substring(0, 1) + str + name.Substring(name.Length - 1, 1);
                PCustomDataType.PGoodsSimple goods = RandomReward();
                AddLog(showName, goods.id, goods.count);
            }
            // Recording the time makes the next catch-up count from this fill.
            lastRandomLogTime = Time.realtimeSinceStartup;
            DataUpdateWithParam(UPDATE_REWARD_LOG, null);
        }

        public void AddLog(string playerName, uint goodsID, uint num)
        {
            // Trims the oldest entries so that the count equals LOG_NUM_MAX after the Add, e.g. 4
            // entries lose 1 and then gain 1.
            if (rewardLogList.Count >= LOG_NUM_MAX)
            {
                rewardLogList.RemoveRange(0, rewardLogList.Count - LOG_NUM_MAX + 1);
            }
            RouletteRewardLogVO vo = new RouletteRewardLogVO();
            vo.playerName = playerName;
            vo.goodsID = goodsID;
            vo.num = num;
            rewardLogList.Add(vo);
        }

        /// <summary>
        /// Replaces the whole list for that id rather than merging.
        /// </summary>
        internal void UpdateLog(uint id, List<PCustomDataType.PLuckyRouletteLog> list)
        {
            dicLog[id] = list;
            DataUpdateWithParam(UPDATE_LOG, null);
        }
    }
}
