/*
 * Holds the client-side state of the free-for-all PVP mode that PVPLuanDouControl fills from
 * server replies. Its UPDATE_* and LUANDOU_EXIT constants are the same codes the control passes to
 * DataUpdate. It also answers time questions against ActOverDate using server time, and converts a
 * score into a fill fraction for a stepped progress bar.
 */
using com.game.module.Experience;
using com.game.module.SystemData;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouMode : BaseMode<PVPLuanDouMode>
    {
        public const int UPDATE_RANK_LIST = 1000;
        public const int UPDATE_SELF_INFO = 1002;
        public const int UPDATE_BATTLE_INFO = 1003;
        public const int UPDATE_TITLE = 1004;
        public const int LUANDOU_EXIT = 1005;

        public List<PCustomDataType.PPvpLdRank> rankList = new List<PCustomDataType.PPvpLdRank>();

        /// <summary>
        /// Set from each rank reply's sum; RankCurrPage stays 0 until the first page arrives.
        /// </summary>
        public int RankPageMax = 1;
        public int RankCurrPage;

        public PvpLdRealRecordMsg_59_5 battleInfo;

        public PvpLdSelfInfoMsg_59_3 selfInfo;

        public int MyTitle;

        /// <summary>
        /// Starts at the local clock time, so IsActivityTime is false until Func_59_1 sets a
        /// server-based end date.
        /// </summary>
        public DateTime ActOverDate = DateTime.Now;

        public PVPLuanDouMode() { }
        
        /// <summary>
        /// Builds a rank row from selfInfo and the player's name, so it needs selfInfo loaded
        /// first.
        /// </summary>
        public PCustomDataType.PPvpLdRank GetSelfRankInfo()
        {
            var vo = new PCustomDataType.PPvpLdRank();
            vo.pos = this.selfInfo.pos;
            vo.name = com.game.vo.MeVo.instance.Name;

            vo.score = this.selfInfo.score;
            vo.kill = this.selfInfo.kill;

            return vo;
        }

        /// <summary>
        /// Fill fractions reached at each threshold of GetSBBarRate's steps array; the bar is not
        /// linear between thresholds.
        /// </summary>
        private float[] stepRates = new float[] { 0.068f, 0.361f, 0.654f, 0.952f, 1.000f };

        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set
            {
                base.ShowTips = value;
                Singleton<ExperienceMode>.Instance.UpdateActBtn(99, this.ShowTips);
            }
        }

        public bool IsActivityTime
        {
            get
            {
                DateTime Today = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                return Today < ActOverDate;
            }
        }

        public string GetActTimeRemaining()
        {
            DateTime Today = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            var time = ActOverDate - Today;
            // Uses only the minutes and seconds parts with seconds zero-padded, e.g. 125 seconds
            // left gives "2:05".
            return time.Minutes + ":" + (time.Seconds < 10 ? "0" + time.Seconds : time.Seconds + "");
        }

        /// <summary>
        /// Finds the last threshold the value has passed, then interpolates within the next
        /// segment. Example with steps {10,20,30,40,50}, value 25: the last passed threshold is 20,
        /// so the result is 0.361 + (25-20)/10 * (0.654-0.361) ≈ 0.5075. Below the first threshold,
        /// start is the base, e.g. value 5 gives 0.5 * 0.068 = 0.034.
        /// </summary>
        public float GetSBBarRate(int[] steps, int value, int start = 0)
        {
            // At or past the final threshold the bar is full. This also keeps the loop below from
            // reaching steps[i + 1] beyond the last element.
            if (value >= steps[steps.Length - 1])
                return 1f;

            float LastRate = stepRates[0];
            float LastBar = 0;

            float boardStart = start;
            float boardHeight = steps[0] - start;

            float MiddleBarHeight = 0;

            for (int i = 0; i < steps.Length; i++)
            {
                if (value >= steps[i])
                {
                    LastBar = stepRates[i];
                    boardStart = steps[i];
                    boardHeight = steps[i + 1] - steps[i];

                    LastRate = stepRates[i + 1] - stepRates[i];
                }
            }

            MiddleBarHeight = (value - boardStart) / boardHeight;

            return LastBar + MiddleBarHeight * LastRate;
        }
    }
}
