using System.Collections.Generic;
using com.game.module.SystemData;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The guild slay event (module 98) as GuildSlayControl hands it on. Views hear it through
    /// dataUpdatedWithParam: 1 state, 2 info, 3 boss hp, 4 own rank, 5 battle info, 6 guild rank
    /// page, 7 personal rank page, 8 a hit, 9 the battle started; the reply goes as the param.
    /// </summary>
    public class GuildSlayMode : BaseMode<GuildSlayMode>
    {
        public const int UPDATE_STATE = 1;
        public const int UPDATE_INFO = 2;
        public const int UPDATE_BOSS_HP = 3;
        public const int UPDATE_MY_RANK = 4;
        public const int UPDATE_BATTLE_INFO = 5;
        public const int UPDATE_RANK = 6;
        public const int UPDATE_PERSONAL_RANK = 7;
        public const int UPDATE_HURT = 8;
        public const int UPDATE_START = 9;

        public GuildSlayInfoMsg_98_2 GuildSlayInfoMsg = new GuildSlayInfoMsg_98_2();
        public GuildSlayMyRankInfoMsg_98_3 MyRankInfo;
        public List<PGuildSlayRank> RankList = new List<PGuildSlayRank>();
        public List<PGuildSlayPersonalRank> PersonalRankList = new List<PGuildSlayPersonalRank>();
        public int Page;
        public int PageSum;
        public int Personal_Page;
        public int Personal_PageSum;
        /// <summary>Strengthen (cheer) times bought in this battle; each adds a tenth to the damage.</summary>
        public int GuwuCount;
        public int BuyRoundTimes;
        public bool BossIsLive;
        public bool IsStart;
        /// <summary>Server time (seconds) when the event ends.</summary>
        public int CountdownTime;
        /// <summary>Time.realtimeSinceStartup when the event ends.</summary>
        public float RestTime;

        public void OnState(byte state, uint restTime)
        {
            IsStart = state != 0;
            CountdownTime = ServerTime.Instance.Timestamp + (int)restTime;
            RestTime = Time.realtimeSinceStartup + restTime;
            if (IsStart)
            {
                BossIsLive = true;
            }
            DataUpdateWithParam(UPDATE_STATE, state);
        }

        public void OnInfo(GuildSlayInfoMsg_98_2 msg)
        {
            GuildSlayInfoMsg = msg;
            DataUpdateWithParam(UPDATE_INFO, msg);
        }

        public void OnMyRank(GuildSlayMyRankInfoMsg_98_3 msg)
        {
            MyRankInfo = msg;
            DataUpdateWithParam(UPDATE_MY_RANK, msg);
        }

        public void OnBossHp(GuildSlayBossHpMsg_98_4 msg)
        {
            BossIsLive = msg.hp > 0;
            DataUpdateWithParam(UPDATE_BOSS_HP, msg);
        }

        public void OnBattleInfo(GuildSlayBattleInfoMsg_98_6 msg)
        {
            GuwuCount = msg.strenTimes;
            DataUpdateWithParam(UPDATE_BATTLE_INFO, msg);
        }

        public void OnHurt(GuildSlayAttackMsg_98_7 msg)
        {
            DataUpdateWithParam(UPDATE_HURT, msg);
        }

        /// <summary>Page 1 starts the list again, a later page is added to it.</summary>
        public void OnRank(GuildSlayRankMsg_98_9 msg)
        {
            if (msg.page <= 1) RankList.Clear();
            RankList.AddRange(msg.list);
            Page = msg.page;
            PageSum = msg.pageSum;
            DataUpdateWithParam(UPDATE_RANK, msg);
        }

        public void OnPersonalRank(GuildSlayPersonalRankMsg_98_12 msg)
        {
            if (msg.page <= 1) PersonalRankList.Clear();
            PersonalRankList.AddRange(msg.list);
            Personal_Page = msg.page;
            Personal_PageSum = msg.pageSum;
            DataUpdateWithParam(UPDATE_PERSONAL_RANK, msg);
        }

        public void OnStart()
        {
            DataUpdateWithParam(UPDATE_START, null);
        }

        /// <summary>Rank lists are read from the first page again when a rank view opens.</summary>
        public void ClearRank()
        {
            RankList.Clear();
            PersonalRankList.Clear();
            Page = PageSum = Personal_Page = Personal_PageSum = 0;
        }

        /// <summary>A guild's badge (0 for none) on the badge object's sprite.</summary>
        public void SetGuildBadge(GameObject badge, byte value)
        {
            NGUITools.SetActive(badge, value > 0);
            UISprite sprite = badge == null ? null : badge.GetComponent<UISprite>();
            if (sprite != null && value > 0)
            {
                sprite.spriteName = "badge" + value;
            }
        }
    }
}
