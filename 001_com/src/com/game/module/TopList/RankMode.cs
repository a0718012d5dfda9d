/*
 * Holds ranking data and the server's ranking activities, then raises a DataUpdate notification
 * after each change. Rank results sit in a 100-slot array indexed by type minus one. Activities
 * are split into a regular dictionary and a special dictionary, both keyed by rankType.
 * OpenServerActivity rebuilds both dictionaries, and the goal-state handlers only change entries
 * already in them. Every activity change sets NeedRankCheckTips, so ShowRankTips recomputes its
 * cached result on the next read.
 */
using Com.Game.Utils;
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.TopList
{
	class RankMode : BaseMode<RankMode>
	{
		public const int LEVEL = 1; // 等级
		public const int FIGHT = 2; // 战力
		public const int GOLD = 3; // 金币
		public const int BATTLE = 4; // 装备
		public const int CHARM = 5; // 魅力
		public const int COPY = 6; // 副本
		public const int WIND = 22; // 翅膀
		public const int MOUNT = 23; // 坐骑
		public const int SPRITES = 24;  //精灵
		public const int SHENBING = 25;     // 神兵
		public const int DANCER = 26;       // 舞者
		public const int SPELLBOOK = 27; // 魂武
        public const int HUANLING = 28; // 幻灵
        public const int PET = 21; // 宠物

        public const int GUILD = 31; //工
		public const int LOVER = 32; // 伴侣

		public const int FLOWER_SEND = 81;     //送花排行榜
		public const int FLOWER_RECEIVE = 82;      //收花排行榜
		public const int REDPACKET = 83;          //红包排行榜
        public const int ROTTENEGGS = 84;          //烂蛋榜

        public const int UPDATE_SERVER_ACTIVITY = 110;      //运营活动列表数据更新
        public const int UPDATE_SERVER_ACTIVITY_GOAL = 111;     //运营活动达成类型更新


        /// <summary>
        /// Slot is type minus one, so types 1 to 100 fit; FIGHT (2) goes to slot 1 and HUANLING
        /// (28) to slot 27, while 0 or 101 throws IndexOutOfRangeException.
        /// </summary>
        RankInfoMsg_20_1[] rankInfoList = new RankInfoMsg_20_1[100];

        public float GetTime { get; private set; }
        public void SetRankInfo(int type, RankInfoMsg_20_1 rankInfo)
		{
			rankInfoList[type - 1] = rankInfo;
			DataUpdate(type);
		}

        public bool m_IsShowActivity { get; set; }          //标识是否显示排行榜标签（默认关闭）
        public bool m_IsShowTopMarryActivity { get; set; }          //标识是否显示排行榜情侣榜
        public bool m_IsShowHHHD = true;                       //表示是否显示合伙寒冬活动
        public void OpenServerActivity(Proto.RankOpenActivityMsg_20_2 msg)
        {
            // Records when the activity list was last replaced; both dictionaries are cleared so
            // the message fully replaces the old state.
            GetTime = Time.realtimeSinceStartup;
            m_AcitivitysDic.Clear();
            m_AcitivitysDicSpecial.Clear();
            foreach (PCustomDataType.PRankActivity item in msg.list)
            {
                // Type 20032 is stored only in LoverTopList and never enters either dictionary.
                if (item.rankType == 20032u)
                    LoverTopList = item;
                // A type in specialArr goes to the special dictionary. A repeat of a regular type
                // already stored also falls through to the special dictionary, and any later
                // repeat is dropped, so the first entry wins.
                if (!m_AcitivitysDic.ContainsKey(item.rankType) && item.rankType != 20032u && !specialArr.Contains(item.rankType))
                    m_AcitivitysDic[item.rankType] = item;
                else if (item.rankType != 20032u && !m_AcitivitysDicSpecial.ContainsKey(item.rankType))
                    m_AcitivitysDicSpecial[item.rankType] = item;

            }
            // Only regular activities turn the tab on; a list holding only special types leaves it
            // false.
            m_IsShowActivity = m_AcitivitysDic.Count > 0;
            // Find returns the first 20032 entry, so that entry's state must be 1 for the lover
            // board to show.
            m_IsShowTopMarryActivity = msg.list.Find(o => o.rankType == 20032u) != null && msg.list.Find(o => o.rankType == 20032u).state == 1;
            NeedRankCheckTips = true;
            DataUpdate(RankMode.UPDATE_SERVER_ACTIVITY);
        }

        public Dictionary<uint, PCustomDataType.PRankActivity> m_AcitivitysDic = new Dictionary<uint, PCustomDataType.PRankActivity>();
        public Dictionary<uint, PCustomDataType.PRankActivity> m_AcitivitysDicSpecial = new Dictionary<uint, PCustomDataType.PRankActivity>();
        public List<uint> specialArr = new List<uint>() { 
            20024,
            20026,
            20025,
            20022,
            20023,
            20021,
            20028,
        };
        public PCustomDataType.PRankActivity LoverTopList = new PCustomDataType.PRankActivity();

        /// <summary>
        /// Unknown rank types are ignored without marking the tip stale. Regular entries raise only
        /// the parameterised update, while special entries raise both the plain and the
        /// parameterised one.
        /// </summary>
        public void TopListActivitiesRewardState(Proto.RankUpdateGoalStateMsg_20_3 msg)
        {
            if (m_AcitivitysDic.ContainsKey(msg.rankType))
            {
                m_AcitivitysDic[msg.rankType].goalState = msg.goalState;
                NeedRankCheckTips = true;
                DataUpdateWithParam(RankMode.UPDATE_SERVER_ACTIVITY_GOAL, msg.rankType);
            }
            else if(m_AcitivitysDicSpecial.ContainsKey(msg.rankType))
            {
                m_AcitivitysDicSpecial[msg.rankType].goalState = msg.goalState;
                NeedRankCheckTips = true;
                DataUpdate(RankMode.UPDATE_SERVER_ACTIVITY_GOAL);
                DataUpdateWithParam(RankMode.UPDATE_SERVER_ACTIVITY_GOAL, msg.rankType);
            }
        }

        /// <summary>
        /// Sets goalState to 2 for the matched entry, which takes it out of the goalState == 1
        /// check in ShowRankTips.
        /// </summary>
        public void TopListActivitiesRewardState(Proto.RankGetGoalRewardMsg_20_4 msg)
        {
            if (m_AcitivitysDic.ContainsKey(msg.rankType))
            {
                m_AcitivitysDic[msg.rankType].goalState = 2;
                NeedRankCheckTips = true;
                DataUpdateWithParam(RankMode.UPDATE_SERVER_ACTIVITY_GOAL, msg.rankType);
            }
            else if(m_AcitivitysDicSpecial.ContainsKey(msg.rankType))
            {
                m_AcitivitysDicSpecial[msg.rankType].goalState = 2;
                NeedRankCheckTips = true;
                DataUpdate(RankMode.UPDATE_SERVER_ACTIVITY_GOAL);
                DataUpdateWithParam(RankMode.UPDATE_SERVER_ACTIVITY_GOAL, msg.rankType);
            }
        }

        public RankInfoMsg_20_1 GetRankInfo(ushort type)
        {
            // Uses the same type-minus-one slot as SetRankInfo; a type that was never set returns
            // null.
            return rankInfoList[type - 1];
        }
        /// <summary>
        /// Starts true so the first read of ShowRankTips computes a result.
        /// </summary>
        public bool NeedRankCheckTips = true;
        private bool _ShowRankTip;
        public bool ShowRankTips
        {
            get
            {
                // Only regular activities are scanned, and the first one with both state and
                // goalState equal to 1 turns the tip on; special activities never count.
                if (NeedRankCheckTips)
                {
                    NeedRankCheckTips = false;
                    _ShowRankTip = false;
                    foreach (var item in m_AcitivitysDic)
                    {
                        if (item.Value.state == 1 && item.Value.goalState == 1)
                        {
                            _ShowRankTip = true;
                            break;
                        }
                    }
                }
                return _ShowRankTip;
            }
        }
    }
}
