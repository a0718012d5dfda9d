/*
 * Holds the client-side state of a guild battle event and tells listeners about changes through
 * the DataUpdate codes declared below. Server message handlers call the Update and On methods,
 * which copy message fields into properties and then raise the matching code. BattleStart and
 * BattleEnd toggle the static preliminary and final flags and swap between the preliminary and
 * promotion views. RealRecord keeps the last full record message, and UpdateRecord later patches
 * it field by field, so a full record must arrive before patches have any effect.
 */
using com.game.module.test;
using com.game.module.map;
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuildBattle
{
    public class GuildBattleMode : BaseMode<GuildBattleMode>
    {
        public static bool IsOnGuildBattle { get; private set; }
        public static bool IsPreBattleStart { get; private  set; }
        public static bool IsPromotionStart { get; private set; }
        public static bool IsReady { get; private set; }
        public byte GuildPos { get; private set; }
        public uint GuildScore { get; private set; }
        public uint GuildKill { get; private set; }
        public uint Score { get; private set; }
        public int PreBattleTitle { get; private set; }
        public byte Round { get; private set; }
        public GuildWarRealRecordMsg_55_8 RealRecord { get; private set; }
        public enum BattleType
        {
            Pre=1,
            Final=2,
        }
        /// <summary>
        /// Update codes passed to DataUpdate, which listeners switch on. Codes 1 to 5 are bytes and
        /// the rest are ints, but they share one numbering and each value must stay distinct.
        /// </summary>
        public const byte UPDATE_SELF_SCORE = 1;
        public const byte UPDATE_RANK_INFO = 2;
        public const byte UPDATE_REAL_RECORD = 3;
        public const byte UPDATE_PRE_BATTLE_END = 4;
        public const byte UPDATE_PRE_BATTLE_TITLE = 5;
        public const int UPDATE_WARROLERANK = 6;
        public const int UPDATE_WARTOTEMRANK = 7;
        public const int UPDATE_ENTERNUM = 8;
        public const int UPDATE_WARRANK = 9;
        public const int UPDATE_MESSAGE=10;
        public const int UPDATE_ROUND = 11;
        public const int UPDATE_PROMOTION_START = 12;
        public const int UPDATE_CAN_JOIN = 13;
        public const int UPDATE_IS_READY = 14;

        public int PreBattleEndTime { get; private set; }
        public int BattlePromotionEndTime { get; private set; }
        /// <summary>
        /// Reward ids the server reports as claimed. It stays null until the first self-info or
        /// reward message arrives.
        /// </summary>
        private List<ushort> listRewardGet;
        public byte PageCur;
        public byte PageSum { get; private set; }
        /// <summary>
        /// UpdateRankInfo appends each received page here, and nothing in this class clears the
        /// list, so it grows with every page that arrives.
        /// </summary>
        public List<PGuildWarScoreRank> ListRankInfo;
        public GuildBattleMode()
        {
            ListRankInfo = new List<PGuildWarScoreRank>();
        }
        public bool CanJoin { get; private set; }

        public override bool ShowTips { 
            get
            {
                // Needs the player to be allowed to join, the event to be running and feature 75
                // to be unlocked. OnGuildBattleChange reports this result for the same feature 75.
                return CanJoin && IsOnGuildBattle && OpenLevelLimitManager.CheckOpenState(75, false);
            }
        }

        internal void UpdateSelfInfo(GuildWarSelfInfoMsg_55_7 msg)
        {
            Score = msg.score;
            listRewardGet = msg.rewardState;
            DataUpdate(UPDATE_SELF_SCORE);
        }
        public void UpdateCanJoin(bool canJoin)
        {
            CanJoin = canJoin;
            DataUpdate(UPDATE_CAN_JOIN);
        }
        internal void UpdateRankInfo(GuildWarScoreRankMsg_55_6 msg)
        {
            GuildPos = msg.guildPos;
            GuildScore = msg.guildScore;
            GuildKill = msg.guildKill;
            PageCur = msg.page;
            PageSum = msg.sum;
            ListRankInfo.AddRange(msg.info);
            // The self-score event is raised as well because the guild position, score and kill
            // count change here too.
            DataUpdate(UPDATE_SELF_SCORE);
            DataUpdate(UPDATE_RANK_INFO);
        }

        internal bool IsGetReward(ushort id)
        {
            // Before any reward state has arrived, every id reports as claimed, so nothing can be
            // offered for claiming early.
            if (listRewardGet != null)
            {
                return listRewardGet.Contains(id);
            }

            return true;
        }

        internal void UpdateReward(List<ushort> id)
        {
            listRewardGet = id;
            DataUpdate(UPDATE_SELF_SCORE);
        }

        internal void UpdateRealRecord(GuildWarRealRecordMsg_55_8 msg)
        {
            RealRecord = msg;
            DataUpdate(UPDATE_REAL_RECORD);
        }

        internal void BattleEnd(byte type)
        {
            var battleType=(BattleType)type;
            // Only the preliminary end raises an update. The final end just clears its flag.
            if (battleType == BattleType.Pre)
            {
                IsPreBattleStart = false;
                DataUpdate(UPDATE_PRE_BATTLE_END);
                // If the player is still on the preliminary map, the preliminary view is reopened
                // through the callback that MapMode runs once the map change completes.
                if (MapParser.Instance.IsGuildPreBattleMap)
                {
                    Singleton<MapMode>.Instance.changeMapFunc = () =>
                    {
                        Singleton<GuildPreBattleView>.Instance.OpenView();
                    };
                }
            }
            else if (battleType == BattleType.Final)
            {
                IsPromotionStart = false;
            }
        }
        internal void UpdateRecord(List<PGuildWarRecordUpdate> list)
        {
            // Patches are dropped until a full record message has set RealRecord.
            if (RealRecord == null) return;
            foreach (var item in list)
            {
                var val=item.val;
                // Each entry names a field by its type code and carries the new value, narrowed to
                // that field's width. For example, type 1 with val 300 sets kill to 300. Type 5
                // sets the title instead of a record field and raises its own event. Unknown codes
                // are ignored.
                switch (item.type)
                {
                    case 1:
                        RealRecord.kill = (ushort)val;
                        break;
                    case 2:
                        RealRecord.assist = (ushort)val;
                        break;
                    case 3:
                        RealRecord.dead = (ushort)val;
                        break;
                    case 4:
                        RealRecord.roleNum = (byte)val;
                        break;
                    case 5:
                        PreBattleTitle = (int)val;
                        DataUpdate(UPDATE_PRE_BATTLE_TITLE);
                        break;
                    case 6:
                        RealRecord.score = (ushort)val;
                        break;
                    case 7:
                        RealRecord.hurtAdd = (ushort)val;
                        break;
                    case 8:
                        RealRecord.guildRank = (byte)val;
                        break;
                    case 9:
                        RealRecord.guildScore = val;
                        break;
                    default:
                        break;
                }
            }
            // A single record event is raised after all entries are applied, not one per entry.
            DataUpdate(UPDATE_REAL_RECORD);
        }

        public void BattleReady(bool isReady=true)
        {
            // Passing false clears the ready state, and listeners get the same update code either
            // way.
            IsReady = isReady;
            DataUpdate(UPDATE_IS_READY);
        }

        internal void BattleStart(byte type,ushort time)
        {
            var battleType = (BattleType)type;
            if (battleType == BattleType.Pre)
            {
                // time is a duration added to the current server timestamp, so 600 at timestamp
                // 1000 gives an end time of 1600, in the timestamp's units.
                PreBattleEndTime = time + SystemData.ServerTime.Instance.Timestamp;
                IsPreBattleStart = true;
            }
            else if (battleType == BattleType.Final)
            {
                BattlePromotionEndTime = time + SystemData.ServerTime.Instance.Timestamp;
                IsPromotionStart = true;
                DataUpdate(UPDATE_PROMOTION_START);
                // If the preliminary view is open when the final begins, it is closed and the
                // promotion view is opened in its place.
                if (Singleton<GuildPreBattleView>.Instance.IsOpened)
                {
                    Singleton<GuildPreBattleView>.Instance.CloseView();
                    Singleton<GuildBattlePromotionView>.Instance.OpenView();
                }
            }
        }

        public void OnGuildBattleChange(bool flag)
        {
            IsOnGuildBattle = flag;
            // Refreshes the activity button for feature 75 with the recomputed ShowTips value.
            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(75, ShowTips);
        }

        public void OnWarRoleRank(List<PGuildWarRoleRank> list)
        {
            // These handlers store nothing. The payload goes straight to listeners with its code.
            DataUpdateWithParam(UPDATE_WARROLERANK, list);
        }
        public void OnWarTotemRank(List<PGuildWarTotemRank> list)
        {
            DataUpdateWithParam(UPDATE_WARTOTEMRANK, list);
        }

        public void OnEnterNum(byte num)
        {
            DataUpdateWithParam(UPDATE_ENTERNUM, num);
        }

        public void OnWarRank(List<PGuildWarRank> list)
        {
            DataUpdateWithParam(UPDATE_WARRANK, list);
        }

        public void OnShowMessage(string msg)
        {
            DataUpdateWithParam(UPDATE_MESSAGE, msg);
        }

        internal void UpdateRound(byte round)
        {
            Round = round;
            DataUpdate(UPDATE_ROUND);
        }

        public string GetTurnTime(byte turn)
        {
            string[] times = new string[] { "21:35-21:55", "22:00-22:20", "22:25-22:45" };
            // turn is 1-based, so turn 1 returns the first slot and turn 3 the last.
            return times[turn - 1];
        }
    }
}
