/*
 * Keeps the client's copy of King War activity data, built from server messages of the types
 * numbered 65_x. Each Update method either stores a full message in its public field or patches
 * fields it already holds. It then calls DataUpdate with the UPDATE_CODE that matches that
 * message, and views read the fields afterward. Ranking updates merge paged lists. The 65_15 and
 * 65_18 handlers change FightInfo and CheerInfo in place, so they act on whatever full 65_14 or
 * 65_17 message was stored before them. A final result also sets TopRole, and
 * GetKingWarResultTipsRole takes winners from its serverRoles queue one at a time.
 */
using System.Collections.Generic;
using com.game.module.Experience;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.KingWar
{
    internal class KingWarMode : BaseMode<KingWarMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate to say which part changed. Most match the message number of
        /// the handler that sends them (2 for 65_2, 12 for 65_12). Code 1 is the state change, 5 to
        /// 7 are match events and 21 is TopRole. Code 14 is sent both for a full 65_14 report and
        /// for a 65_15 patch.
        /// </summary>
        public const int UPDATE_CODE_1 = 1;
        public const int UPDATE_CODE_2 = 2;
        public const int UPDATE_CODE_3 = 3;
        public const int UPDATE_CODE_4 = 4;
        public const int UPDATE_CODE_5 = 5;
        public const int UPDATE_CODE_6 = 6;
        public const int UPDATE_CODE_7 = 7;
        public const int UPDATE_CODE_11 = 11;
        public const int UPDATE_CODE_12 = 12;
        public const int UPDATE_CODE_13 = 13;
        public const int UPDATE_CODE_14 = 14;
        public const int UPDATE_CODE_16 = 16;
        public const int UPDATE_CODE_17 = 17;
        public const int UPDATE_CODE_18 = 18;
        public const int UPDATE_CODE_19 = 19;
        public const int UPDATE_CODE_20 = 20;
        public const int UPDATE_CODE_21 = 21;

        //当前状态
        private KingWarState _state;

        //当前主赛季战绩
        public KingWarQualifyInfoMsg_65_2 MyPrimaryInfo = new KingWarQualifyInfoMsg_65_2();
        public KingWarQualifyRankMsg_65_3 PrimaryRankInfo = new KingWarQualifyRankMsg_65_3();
        public KingWarCrossQualifyRankMsg_65_4 CrossPrimaryRankInfo = new KingWarCrossQualifyRankMsg_65_4();
        //决赛阶段消息
        public KingWarPhaseChangeMsg_65_11 PhaseChangeInfo;
        //全部进阶信息 65_12
        public KingWarFinalInfoMsg_65_12 FinalsInfo = new KingWarFinalInfoMsg_65_12();
        //资格赛排位
        public KingWarFinalRankMsg_65_13 FinalsRankInfo = new KingWarFinalRankMsg_65_13();
        //真正战报
        public KingWarRealRecordMsg_65_14 FightInfo = new KingWarRealRecordMsg_65_14();
        public KingWarEncourageInfoMsg_65_17 CheerInfo = new KingWarEncourageInfoMsg_65_17();
        public KingWarFinalResultMsg_65_19 FinalsResult = new KingWarFinalResultMsg_65_19();
        public KingWarFinalTopMsg_65_20 FinalsTop3Info = new KingWarFinalTopMsg_65_20();
        public PKwFinalRole TopRole;

        //敌人职业
        private byte _enemyJob;

        //敌人名字
        private string _enemyName;

        //开启上下阶有时间限制，多加个标识
        private bool _needWaiting;

        /// <summary>
        /// Maps a phase byte to its display name. KingWarPhaseUp indexes it with
        /// PhaseChangeInfo.phase, so every phase that arrives in a 65_11 message must be a key.
        /// </summary>
        private Dictionary<byte, string> _phaseNameDic;
        public bool AutoMatchNext;

        /// <summary>
        /// True only during ranking or finals and when the open check for id 122 passes.
        /// UpdateState pushes this value to ExperienceMode on every state change.
        /// </summary>
        public override bool ShowTips
        {
            get { return (state == KingWarState.ranking || state == KingWarState.finals) && OpenLevelLimitManager.CheckOpenState(122); }
        }

        public KingWarState state
        {
            get { return _state; }
            private set { _state = value; }
        }

        public byte EnemyJob
        {
            get { return _enemyJob; }
            private set { _enemyJob = value; }
        }

        public string EnemyName
        {
            get { return _enemyName; }
            private set { _enemyName = value; }
        }

        public bool NeedWaiting
        {
            get { return _needWaiting; }
            set { _needWaiting = value; }
        }

        public Dictionary<byte, string> PhaseNameDic => _phaseNameDic;

        /// <summary>
        /// 当前状态
        /// </summary>
        /// <param name="p"></param>
        internal void UpdateState(byte p)
        {
            // The byte is cast to KingWarState without a range check, so a value with no named
            // member is kept as it is.
            state = (KingWarState) p;
            DataUpdate(UPDATE_CODE_1);
            //体验活动状态更新
            Singleton<ExperienceMode>.Instance.UpdateActBtn(122, ShowTips);
        }

        /// <summary>
        /// 赛季信息更新
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdatePrimaryInfo(KingWarQualifyInfoMsg_65_2 msg)
        {
            MyPrimaryInfo = msg;
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// 本服排名信息
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateCrossRankInfo(KingWarQualifyRankMsg_65_3 msg)
        {
            // Page 1 replaces the whole object, so later pages append to that message's own list.
            // A page one past the page held appends its entries and takes its page, myRank and
            // pageSum. For example, when page 2 is held, page 3 is merged, while a repeated page 2
            // or a jump to page 5 is dropped. DataUpdate fires in every case.
            if (msg.page == 1)
                PrimaryRankInfo = msg;
            else if (msg.page == PrimaryRankInfo.page + 1)
            {
                PrimaryRankInfo.page = msg.page;
                PrimaryRankInfo.myRank = msg.myRank;
                PrimaryRankInfo.pageSum = msg.pageSum;
                PrimaryRankInfo.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// 跨服排名信息
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateCrossRankInfo(KingWarCrossQualifyRankMsg_65_4 msg)
        {
            // Uses the same paging rule as the local ranking above, applied to the cross-server
            // list.
            if (msg.page == 1)
                CrossPrimaryRankInfo = msg;
            else if (msg.page == CrossPrimaryRankInfo.page + 1)
            {
                CrossPrimaryRankInfo.page = msg.page;
                CrossPrimaryRankInfo.myRank = msg.myRank;
                CrossPrimaryRankInfo.pageSum = msg.pageSum;
                CrossPrimaryRankInfo.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_4);
        }

        /// <summary>
        /// 匹配中
        /// </summary>
        internal void UpdateMatch()
        {
            // Set when matching starts. Neither cancel nor a match result clears it here, so
            // callers reset it through the public setter.
            NeedWaiting = true;
            DataUpdate(UPDATE_CODE_5);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        internal void UpdateCancelMatch()
        {
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>
        /// 匹配完成
        /// </summary>
        internal void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;
            EnemyName = name;
            DataUpdate(UPDATE_CODE_7);
        }

        /// <summary>
        /// 晋级通知
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateKingWarUpInfo(KingWarPhaseChangeMsg_65_11 msg)
        {
            PhaseChangeInfo = msg;
            DataUpdate(UPDATE_CODE_11);
        }

        /// <summary>
        /// 某一阶段晋级记录
        /// </summary>
        internal void UpdateFinalsInfo(KingWarFinalInfoMsg_65_12 msg)
        {
            FinalsInfo = msg;
            DataUpdate(UPDATE_CODE_12);
        }

        /// <summary>
        /// 赛程安排记录
        /// </summary>
        internal void UpdateFinalsRankInfo(KingWarFinalRankMsg_65_13 msg)
        {
            FinalsRankInfo = msg;
            DataUpdate(UPDATE_CODE_13);
        }

        /// <summary>
        /// 请求战报信息
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateFightInfo(KingWarRealRecordMsg_65_14 msg)
        {
            FightInfo = msg;
            DataUpdate(UPDATE_CODE_14);
        }

        /// <summary>
        /// 战报信息变化推送
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateFightInfo(KingWarRecordUpdateMsg_65_15 msg)
        {
            // Each entry patches one counter of the report stored by the 65_14 handler, and types
            // not listed are skipped. Values are narrowed by cast, to ushort for kill, assist and
            // dead and to byte for roleNum, so larger values wrap.
            foreach (var act in msg.info)
            {
                switch ((KW_REMOTE_INFO) act.type)
                {
                    case KW_REMOTE_INFO.REMOTE_INFO_KILL:
                        FightInfo.kill = (ushort) act.val;
                        break;
                    case KW_REMOTE_INFO.REMOTE_INFO_ASSIST:
                        FightInfo.assist = (ushort) act.val;
                        break;
                    case KW_REMOTE_INFO.REMOTE_INFO_DEAD:
                        FightInfo.dead = (ushort) act.val;
                        break;
                    case KW_REMOTE_INFO.REMOTE_INFO_ROLENUM:
                        FightInfo.roleNum = (byte) act.val;
                        break;
                    case KW_REMOTE_INFO.REMOTE_INFO_SCORE:
                        // The gain is shown before the new score is stored, because it is computed
                        // from the old score. For example, a score of 120 followed by a val of 150
                        // shows the word followed by 30.
                        MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (act.val - FightInfo.score));
                        FightInfo.score = act.val;
                        break;
                }
            }
            // Reuses code 14, so a patch is signalled the same way as a full report.
            DataUpdate(UPDATE_CODE_14);
        }

        /// <summary>
        /// 鼓舞信息
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdataCheerInfo(KingWarEncourageInfoMsg_65_17 msg)
        {
            CheerInfo = msg;
            DataUpdate(UPDATE_CODE_17);
        }

        /// <summary>
        /// 鼓舞效果刷新
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdataCheerInfo(KingWarUpdateEncourageMsg_65_18 msg)
        {
            // Only the first entry whose role id matches is updated. If none matches, nothing
            // changes, but code 18 still fires.
            foreach (var actor in CheerInfo.list)
            {
                if (actor.role.id == msg.rid)
                {
                    actor.flower = msg.flower;
                    actor.hurtAdd = msg.hurtAdd;
                    break;
                }
            }

            DataUpdate(UPDATE_CODE_18);
        }

        /// <summary>
        /// 决赛结果通知
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateFinalResult(KingWarFinalResultMsg_65_19 msg)
        {
            FinalsResult = msg;
            // Code 19 fires before the champion is looked up, so at that moment TopRole may still
            // hold an older role.
            DataUpdate(UPDATE_CODE_19);
            // The first entry with rank 1 becomes TopRole, which also fires code 21. If there is
            // no rank-1 entry, TopRole is left unchanged.
            foreach (var actor in FinalsResult.list)
            {
                if (actor.rank == 1)
                {
                    UpdateTopRole(actor.role);
                    break;
                }
            }
        }

        /// <summary>
        /// 决赛前三名信息
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateFinalsTop3(KingWarFinalTopMsg_65_20 msg)
        {
            FinalsTop3Info = msg;
            DataUpdate(UPDATE_CODE_20);
        }

        /// <summary>
        /// 冠军玩家信息
        /// </summary>
        /// <param name="role"></param>
        internal void UpdateTopRole(PKwFinalRole role)
        {
            TopRole = role;
            DataUpdate(UPDATE_CODE_21);
        }

        /// <summary>
        /// 获得了双倍鼓舞
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public bool isDoubleCharm(ulong roleId)
        {
            // This is always false outside rankingEnd. Otherwise, being listed in CheerInfo at all
            // counts as double, and the entry's flower and hurtAdd values are not checked.
            if (state != KingWarState.rankingEnd)
                return false;
            foreach (var actor in CheerInfo.list)
            {
                if (actor.role.id == roleId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获得队列中排序第一的获奖玩家，并将其从队列中删除
        /// </summary>
        /// <returns></returns>
        public PKwWinner GetKingWarResultTipsRole()
        {
            // serverRoles is a queue of role ids read from its head. The head id is removed only
            // when a matching entry in list is found, and that entry is returned. If the list is
            // empty or the head has no match, null is returned and the head stays, so later calls
            // meet the same id.
            if (FinalsResult.serverRoles.Count > 0)
            {
                var id = FinalsResult.serverRoles[0];
                foreach (var actor in FinalsResult.list)
                {
                    if (id == actor.role.id)
                    {
                        FinalsResult.serverRoles.RemoveAt(0);
                        return actor;
                    }
                }
            }

            return null;
        }

        public void OnEnterCity()
        {
        }
    }
}
