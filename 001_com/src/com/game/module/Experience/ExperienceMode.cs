/*
 * Keeps the client-side state of the daily activity panel and turns it into red-dot hints, sort
 * order and navigation. Server messages enter through LivenessInfo, UpdateLivenessInfo,
 * UpdateStoneInfo, the reward-find handlers and the boss-time setters. These fill Infos,
 * RewardInfo, the find-back lists and the stone counters, then raise the UPDATE_* codes through
 * DataUpdate so views refresh. LivenessInfo must run before UpdateLivenessInfo or RewardCallback,
 * because only it creates Infos and RewardInfo. The hint getters and SortCompare read that state
 * together with the per-activity open flags set by UpdateActBtn. OpenExperieItem routes a clicked
 * activity id to its view or scene and records it in list_activityId, which later decides when the
 * panel hides and reappears.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Task;
using com.game.vo;
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using com.game.module.Team;
using com.game.module.Quiz;
using Com.Game.Module.ClimbTower;
using System.Linq;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using com.game.module.PVPLd;
using UnityEngine;
using com.game.module.StarWar;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.module.GuildBattle;
using com.game.module.BraveDuel;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using Com.Game.Module.Boss;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.ZeroGift;
using com.game.module.map;
using Com.Game.Module.Adventure;
using Com.Game.Module.Exploration;
using Com.Game.Module.CommonNewItemsAlert;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.consts;
using com.game.autoroad;
using com.game.utils;
using com.game.module.main;
using com.game.module.StarMaze;
using com.game.module.siege;
using com.game.module.ResourceFight;
using Com.Game.Module.LevelingPlace;

namespace com.game.module.Experience
{
    /// <summary>
    /// Reached through Singleton&lt;ExperienceMode&gt;.Instance, and the static members below read
    /// that same instance, so static and instance paths share the same dictionaries and flags.
    /// </summary>
    public class ExperienceMode : BaseMode<ExperienceMode>
    {
        /// <summary>
        /// Event codes that the handlers below pass to DataUpdate or DataUpdateWithParam after
        /// changing state; the values 1 to 11 are distinct, so each change can be told apart.
        /// </summary>
        public const int UPDATE_EXPERIENCE_BTN_STATE = 1;

        public const int UPDATE_LIVENESS = 2;
        public const int UPDATE_REWARD = 3;
        public const int UPDATE_MONEY = 4;
        public const int UPDATE_RewardFindAllInfoMsgs = 5;
        public const int UPDATE_RewardFindOneInfoMsgs = 6;
        public const int UPDATE_RewardFindOneKeyAllPriceInfoMsgs = 7;
        public const int UPDATE_RewardFindOneKeyAllInfoMsgs = 8;
        public const int UPDATE_GODSTONE = 9;
        public const int UPDATE_DAILYREWARD = 10;
        public const int UPDATE_ERROR = 11;
        public SysDailyActivityVo TaskDailyActivityVo;
        /// <summary>
        /// Activity ids whose progress is judged by comparing the Infos value against the table max
        /// in IsShowTipsNew; an id listed here lights the hint while its value is still below max.
        /// </summary>
        public uint[] dailyLivenessLimits = { 18, 280, 53, 62, 281, 181, 141 };
        /// <summary>
        /// Filled lazily by OnlyClicks with four ids, all flagged true; IsShowTipsNew treats them
        /// as activities that want a click, with extra count or level rules for 74, 178 and 19.
        /// </summary>
        Dictionary<int, bool> OnlyClickitems = new Dictionary<int, bool>();
        public Dictionary<int, bool> OnlyClicks
        {
            get
            {
                // Once the four entries exist, the same dictionary is returned unchanged; the fill
                // below runs only on an empty dictionary, so repeated reads never try to add
                // duplicate keys.
                if (OnlyClickitems.Count == 4)
                {
                    return OnlyClickitems;
                }

                if (OnlyClickitems.Count==0)
                {
                    OnlyClickitems.Add(74, true);
                    OnlyClickitems.Add(178, true);
                    OnlyClickitems.Add(19, true);
                    OnlyClickitems.Add(301, true);
                }
                
                return OnlyClickitems;
            }
        }
        Dictionary<int, bool> XianShiitems = new Dictionary<int, bool>();
        public Dictionary<int, bool> dailyXianshiLimitHhhds
        {
            get
            {
               // The nine flags are read from the other modes only when the dictionary is first
               // filled; every later read returns those stored values, so a mode's flag that
               // changes afterwards is not reflected here.
               if (XianShiitems.Count==9)
               {
                    return XianShiitems;
               }
                if (XianShiitems.Count==0)
                {
                    XianShiitems.Add(279, Singleton<StarWarMode>.Instance.IsStart);                 
                    XianShiitems.Add(49, Singleton<QuizMode>.Instance.ShowTips);                                           
                    XianShiitems.Add(138, Singleton<GuildMode>.Instance.RobberIsOpen);
                    XianShiitems.Add(99, Singleton<PVPLuanDouMode>.Instance.ShowTips);                    
                    XianShiitems.Add(75, Singleton<GuildBattleMode>.Instance.ShowTips);
                    XianShiitems.Add(276, Singleton<BraveDuelMode>.Instance.isStart);
                    XianShiitems.Add(61, Singleton<PVPDuelMode>.Instance.ShowTips);
                    XianShiitems.Add(304, Singleton<SiegeMode>.Instance.state == 2);               
                    XianShiitems.Add(179, Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen);
                }
                return XianShiitems;               
            }
        }
        /// <summary>
        /// 限时活动CD
        /// </summary>
        public Dictionary<int, SysDailyActivityVo> ActivityDic = new Dictionary<int, SysDailyActivityVo>();
        //星能
        public uint StoneActivity;       
        /// <summary>
        /// StoneNeed is the stone total required for the next stone level, set by UpdateStoneInfo;
        /// it is uint.MaxValue once no further level applies, which keeps the stone hint off.
        /// </summary>
        public uint StoneNeed;
        /// <summary>
        /// True when any unlocked activity from GetActList wants attention; otherwise it falls back
        /// to IsShowTips and IsShowStoneTips. Each read also refreshes the shared datas list
        /// through GetActList, and CheckRedPoint then reuses that list.
        /// </summary>
        public bool IsShowTipsNew
        {
            get
            {
                List<SysDailyActivityVo> _datas = this.GetActList();
                foreach (SysDailyActivityVo vo in _datas)
                {
                    // Activities above the player's level are skipped entirely, so none of the
                    // checks below can light a hint for them.
                    int limitLevel = OpenLevelLimitManager.GetOpenLevel(vo.id);
                    if (MeVo.instance.Level < limitLevel)
                    {
                        continue;
                    }
                    // Looks for vo.id in dailyLivenessLimits. A missing Infos entry counts as
                    // value 0, so a listed id with max 10 and no progress yet returns true.
                    for (int i = 0; i < Singleton<ExperienceMode>.Instance.dailyLivenessLimits.Length; i++)
                    {        
                        ushort tempValue = 0;
                        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
                        {
                            var v = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                            tempValue = v.value;
                        }
                        if (vo.id == Singleton<ExperienceMode>.Instance.dailyLivenessLimits[i] && tempValue < vo.max)
                        {
                            return true;
                        }
                    }
                    // Of the four OnlyClicks ids, 74 and 178 need the daily count below limit: a
                    // count of 2 with limit 3 returns true, while 3 of 3 breaks out. Id 19 breaks
                    // when the player is below the level of the map tied to the current tower
                    // floor. Any id that passes these rules returns its flag, which is true for
                    // all four. A break only leaves this loop, and the checks further down still
                    // run for the same activity.
                    foreach (int id in OnlyClicks.Keys)
                    {                       
                        if (vo.id == id)
                        {
                            ushort tempCount = 0;
                            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
                            {
                                var v = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                                tempCount = v.count;
                            }

                            if (id == 178 || id == 74)
                            {
                                if (tempCount < vo.limit && Singleton<ExperienceMode>.Instance.OnlyClicks[id])
                                {
                                    return true;
                                }
                                else
                                {
                                    break;
                                }                                
                            }
                            if(id == 19)
                            {                                
                                if (MeVo.instance.Level < BaseDataMgr.instance.GetMapVo((uint)BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId).map_id).lvl)
                                {
                                    break;
                                }
                            }
                            if (Singleton<ExperienceMode>.Instance.OnlyClicks[id])
                            {
                                return true;
                            }
                        }
                    }

                    if (vo.id == 141)
                    {
                        ///丝路探宝限时活动开启消失，日限制次数都是0，还是要显示感叹号
                        List<TaskVo> taskSilkRoads = Singleton<TaskModel>.Instance.GetTaskSilkRoad();
                        TaskVo silkRoadDataVo = taskSilkRoads.Find(o => o.type == TaskType.SilkRoad);
                        if (silkRoadDataVo != null && silkRoadDataVo.Statu == TaskStatu.StatuUnAccept)
                        {
                            return true;
                        }
                    }

                    // Uses the flags captured when dailyXianshiLimitHhhds was first filled.
                    if (Singleton<ExperienceMode>.Instance.dailyXianshiLimitHhhds.ContainsKey(vo.id) &&
                        Singleton<ExperienceMode>.Instance.dailyXianshiLimitHhhds[vo.id])
                    {
                        return true;
                    }

                    ///开启了神秘宝藏
                    if (vo.id == 20)
                    {
                        // Only the first entry of SortActiveAdventures is examined; a status below
                        // 3 lights the hint.
                        if (Singleton<AdventureMode>.Instance.SortActiveAdventures != null && Singleton<AdventureMode>.Instance.SortActiveAdventures[0].status < 3)
                        {
                            return true;
                        }
                    }
                }

                // Reached only after no activity lit the hint; unclaimed liveness rewards and the
                // stone threshold can still light it.
                if (IsShowTips)
                {
                    return true;
                }

                if(IsShowStoneTips)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Set by UpdateLivenessInfo and UpdateStoneInfo whenever liveness plus the stone offset
        /// reaches StoneNeed.
        /// </summary>
        public bool IsShowStoneTips= false;
        public bool isshowFindBackTips
        {
            get
            {
                // The list becomes null after a one-key find of all rewards, so the null test
                // makes this false in that case as well as when the list is empty.
                if (list != null && list.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 活力值
        /// </summary>
        public ushort CurLivenessValue { get; private set; }
        /// <summary>
        /// 各项活动的系统信息
        /// </summary>
        public Dictionary<uint, PLiveness> Infos { get; private set; }
        /// <summary>
        /// 各项奖励的领取情况
        /// </summary>
        public Dictionary<ushort, byte> RewardInfo { get; private set; }

        /// <summary>
        /// Id of the last liveness reward acknowledged through RewardCallback.
        /// </summary>
        public ushort GetRewardId { get; private set; }

        /// <summary>
        /// Display strings built from localized templates; they stay null until SummonBossNextTime
        /// or BossRandomNextTime sets them.
        /// </summary>
        public string NextOpenTime_Weapon_BOSS { get; private set; }
        public string NextOpenTime_Fashion_BOSS { get; private set; }
        public string NextOpenTime_Random_BOSS { get; private set; }

        /// <summary>
        /// Example: with liveness 60 and table rows keyed 20, 40 and 80, where only 20 is in
        /// RewardInfo, row 40 is reached but unclaimed, so the result is true; row 80 is not yet
        /// reached. Zero liveness returns false without loading the table.
        /// </summary>
        public bool IsShowTips
        {
            get
            {
                if (CurLivenessValue <= 0)
                {
                    return false;
                }
                // ls is reloaded from the table on every read rather than cached between reads.
                ls = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
                foreach (SysLivenessVo vo in ls)
                {
                    if (vo.unikey <= CurLivenessValue && !RewardInfo.ContainsKey(Convert.ToUInt16(vo.unikey)))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 活跃开启信息
        /// </summary>
        private List<int> list_activityId = new List<int>();

        private List<SysLivenessVo> ls;
        /// <summary>
        /// 是否打开限时活动提示
        /// </summary>
        public bool onceRedPoint_XSHD = true;
        /// <summary>
        /// 是否打开活跃奖励日志界面标志
        /// </summary>
        public bool isOpenLogview = false;
        //活跃副本界面
        private int[] copyPanelId = { 62, 280, 136, 137, 53 };
        /// <summary>
        /// True when at least one table row has a nonzero each and a required level at or below the
        /// player's; function-open switches and progress are not considered here.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                List<SysDailyActivityVo> vos = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(delegate (SysDailyActivityVo i) { return i.each != 0 && i.level <= MeVo.instance.Level; });
                if (vos.Count <= 0)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 检测是否有红点
        /// </summary>
        private List<SysDailyActivityVo> datas;
        /// <summary>
        /// Uses the cached datas list and loads it only while it is still null; GetActList, and so
        /// IsShowTipsNew, overwrites it. The first activity whose open flag is on decides the
        /// result: a type 2 activity returns onceRedPoint_XSHD, so turning that field off silences
        /// the dot even if other open activities follow.
        /// </summary>
        public bool CheckRedPoint()
        {
            if(datas==null)
            {
                datas = this.GetActList();
            }
            
            foreach (SysDailyActivityVo vo in datas)
            {
                // This is the int overload, which needs a state from UpdateActBtn whatever the
                // activity type.
                if (CheckIsOpen(vo.id))
                {
                    if (vo.type == 2)
                    {
                        return onceRedPoint_XSHD;
                    }
                    return true;
                }
            }
            return false;
        }
        //主界面活跃是否在副本里
        private bool CheckIsCopy(int panelid)
        {
            if (copyPanelId.Contains<int>(panelid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Per-activity open flags written only by UpdateActBtn; an id that is missing here reads
        /// as closed in CheckIsOpen(int), and in the object overload for type 2 activities.
        /// </summary>
        Dictionary<int, bool> experienceState = new Dictionary<int, bool>();

        /// <summary>
        /// 体验区相关界面panelid
        /// </summary>
        private List<int> childViewListId = new List<int>() { 551, 552, 553, 554, 555, 556 };
        /// <summary>
        /// Filters the whole activity table by GameConfig.isFuncOpen, stores the result in datas
        /// and returns it; RemoveCloseItem then applies the same test again, so each row passes
        /// that filter twice.
        /// </summary>
        public List<SysDailyActivityVo> GetActList()
        {
            datas = RemoveCloseItem(BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(i => GameConfig.isFuncOpen(i.id)));
            return datas;
        }

        /// <summary>
        /// Builds and returns a new list, leaving the caller's list untouched; an empty input gives
        /// an empty list.
        /// </summary>
        public List<SysDailyActivityVo> RemoveCloseItem(List<SysDailyActivityVo> datas)
        {
            List<SysDailyActivityVo> temp = new List<SysDailyActivityVo>();
            for (int i = 0; i < datas.Count; i++)
            {
                if (GameConfig.isFuncOpen(datas[i].id))
                {
                    temp.Add(datas[i]);
                }
            }
            return temp;
        }

        /// <summary>
        /// Comparer for List.Sort that orders panel entries. Each step decides only when the two
        /// sides differ: unfinished before finished; open flag on before off; limited rows in the
        /// top-right open list first, unlimited rows next, and unlisted limited rows last; unlocked
        /// before locked, with locked rows in ascending open level; rows whose info is "0" before
        /// the rest; then ascending order.
        /// </summary>
        public int SortCompare(SysDailyActivityVo l, SysDailyActivityVo r)
        {
            bool lState = CheckIsOpen(l.id);
            bool rState = CheckIsOpen(r.id);
            // Finished activities sort last. When both are finished, the rules below decide.
            if(CheckIsEnd(l) && !CheckIsEnd(r))
            {
                return 1;
            }
            if(CheckIsEnd(r) && !CheckIsEnd(l))
            {
                return -1;
            }
            if (lState)
            {
                if (!rState)
                {
                    return -1;
                }
            }
            else
            {
                if (rState)
                {
                    return 1;
                }
            }

            // Example: when l is limited and listed and r is unlimited, the result is -1; when l
            // is limited but unlisted against an unlimited r, the result is 1, which places l
            // behind r.
            if (l.is_limit == 1)
            {
                if(Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(l.id))
                {
                    if (r.is_limit == 0 || (r.is_limit == 1  && !Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(r.id)))
                    {                       
                        return -1;
                    }
                }
                else
                {
                    if (r.is_limit == 0 || (r.is_limit == 1 && Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(r.id)))
                    {
                        return 1;
                    }
                }
            }

            // Mirror of the block above seen from r's side, reached only when l's block gave no
            // answer, so the ranking stays the same whichever side holds the limited row.
            if (r.is_limit == 1)
            {                
                if (Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(r.id))
                {
                    if (l.is_limit == 0 || (l.is_limit == 1 && !Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(l.id)))
                    {
                        return 1;
                    }
                }
                else
                {
                    if (l.is_limit == 0 || (l.is_limit == 1 && Singleton<MainTopRightView>.Instance.openActivityIdList.Contains(l.id)))
                    {
                        return -1;
                    }
                }
            }

            int lLevel= OpenLevelLimitManager.GetOpenLevel(l.id);
            int rLevel = OpenLevelLimitManager.GetOpenLevel(r.id);

            // Example at player level 40: open levels 50 and 45 are both locked, so 50 is compared
            // with 45 and the result is 1; open levels 30 and 45 give -1, because only r is
            // locked.
            if(lLevel>MeVo.instance.Level)
            {
                if (rLevel > MeVo.instance.Level)
                {
                    return lLevel.CompareTo(rLevel);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if(rLevel> MeVo.instance.Level)
                {
                    return -1;
                }
                else
                {
                    if(l.info=="0")
                    {
                        if(r.info!="0")
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        if (r.info == "0")
                        {
                            return 1;
                        }
                    }
                }
            }

            
            // Final tiebreak by the table's order field, in ascending order.
            return l.order.CompareTo(r.order);

        }

        /// <summary>
        /// A zero limit or zero max disables that test. Example: limit 5 with count 5 is finished;
        /// limit 0 with max 100 and value 100 is finished through the second test; an activity with
        /// no Infos entry is never finished.
        /// </summary>
        public bool CheckIsEnd(SysDailyActivityVo vo)
        {
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                var v = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                int i_count = v.count;
                int i_value = v.value;
                if (vo.limit>0 && v.count >= vo.limit)
                {                  
                    return true;
                }
                else if (vo.max > 0 && v.value >= vo.max)
                {                   
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Only boss types 1 and 2 are handled, and other types are ignored; an empty list leaves
        /// the previous strings in place.
        /// </summary>
        public void SummonBossNextTime(List<PSummonNextTime> list)
        {          
            foreach (PSummonNextTime vo in list)
            {
                if (vo.bossType == 1)
                {
                    this.NextOpenTime_Weapon_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_300"),vo.hour,vo.min);
                }
                else if (vo.bossType == 2)
                {
                    this.NextOpenTime_Fashion_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_400"), vo.hour, vo.min); 
                }
            }
        }

        public void BossRandomNextTime(List<PRandomBoss> list)
        {

            // Shifts the server timestamp by 28800 seconds, keeps the remainder within one
            // 86400-second day and splits it into hour and minute. Example: t = 50000 gives h 13
            // and m 53.
            int timestamp = ServerTime.Instance.Timestamp;
            int t = (timestamp + 28800) % 86400;
            int h = t / 3600;
            int m = t % 3600 / 60;

            // Stops at the first entry whose birth time is still ahead today. Entries that are
            // already past set the text from list[0]'s time instead. Example at 13:53 with entries
            // at 12:00 and 20:30: 12:00 sets the list[0] text, then 20:30 overwrites it and
            // breaks. If every entry is past, the text names list[0]; an empty list leaves the old
            // value.
            foreach (PRandomBoss vo in list)
            {
                if (h < vo.bornHour || (h == vo.bornHour && m < vo.bornMin))
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_500"), vo.bornHour, vo.bornMin);
                    break;
                }
                else
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_600"), list[0].bornHour, list[0].bornMin);
                }
            }
        }

        /// <summary>
        /// Full snapshot: Infos and RewardInfo are replaced by new dictionaries instead of merged,
        /// so ids absent from msg are dropped. Dictionary.Add throws if msg repeats an id. Every
        /// reward id present is marked as claimed with the value 1.
        /// </summary>
        public void LivenessInfo(LivenessInfoMsg_53_1 msg)
        {
            CurLivenessValue = msg.value;
            Singleton<ExperienceControl>.Instance.GetGodStoneInfo();
            Infos = new Dictionary<uint, PLiveness>();
            RewardInfo = new Dictionary<ushort, byte>();
            foreach (var item in msg.info)
            {
                Infos.Add(item.id, item);
            }
            foreach (ushort item in msg.rewardInfo)
            {
                RewardInfo.Add(item, 1);
            }
            if(hasHuoyueTask)
            {
                Singleton<TaskNavigator>.Instance.SetAllTask();
            }
            
            // Re-evaluates the bubble flag against the new counts.
            checkQiPqoTips();
        }

        /// <summary>
        /// Incremental update for one activity that needs the Infos built by LivenessInfo. Example:
        /// with a stone offset of 40 and a need of 130, a new liveness of 90 gives 130 and turns
        /// the stone hint on, while 89 turns it off.
        /// </summary>
        public void UpdateLivenessInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            CurLivenessValue = msg.value;

            if (msg.value + StoneActivity >= StoneNeed)
            {
                IsShowStoneTips = true;
            }
            else
            {
                IsShowStoneTips = false;
            }
            // Replaces or inserts only this activity's entry, so later hint and sort checks see
            // its new count and value.
            if (Infos.ContainsKey(msg.info.id))
            {
                Infos[msg.info.id] = msg.info;
            }
            else
            {
                Infos.Add(msg.info.id, msg.info);
            }
            DataUpdate(UPDATE_LIVENESS);
            Singleton<TaskNavigator>.Instance.SetAllTask();
            if (hasHuoyueTask)
            {
                Singleton<TaskNavigator>.Instance.SetAllTask();
            }
            checkQiPqoTips();
        }

        /// <summary>
        /// Stores the liveness coin total on the player record, then raises UPDATE_MONEY.
        /// </summary>
        public void UpdateMoney(uint value)
        {
            MeVo.instance.livenessCoin = value;
            //刷新UI
            DataUpdate(UPDATE_MONEY);
        }

        /// <summary>
        /// Marks the reward as claimed so IsShowTips stops counting it; a repeated id is skipped by
        /// the ContainsKey test. The reward rows from the liveness table are queued in the
        /// new-items alert before UPDATE_REWARD is raised.
        /// </summary>
        public void RewardCallback(ushort id)
        {
            GetRewardId = id;
            if (!RewardInfo.ContainsKey(id))
            {
                RewardInfo.Add(id, 1);
            }
            SysLivenessVo vo = BaseDataMgr.instance.GetDataById<SysLivenessVo>(id);
            uint[][] uints = vo.reward;
             Singleton<CommonNewItemsAlertView>.Instance.addAllGoods(uints, 0);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            DataUpdate(UPDATE_REWARD);

        }
        /// <summary>
        /// 打开体验区界面
        /// </summary>
        /// <param name="type"></param>
        public void OpenExperieItem(int type)
        {
            // Ids from 10000 up to 10000 plus the number of TaskType members are task shortcuts:
            // 10003 becomes TaskType value 3 and goes to TaskNavigator, and the panel closes
            // without the id being recorded.
            if (type >= 10000 && type <= (10000 + Enum.GetValues(typeof(TaskType)).Length))
            {
                Singleton<TaskNavigator>.Instance.OnClickTask((TaskType)type - 10000);
                Singleton<ExperienceView>.Instance.CloseView();
                return;
            }
            // Boss-related child panels 551 to 556 are recorded as 280 through SwitchViewId; any
            // other id is recorded as itself, once. OpenTheViewIsHideExperView and
            // CloseTheViewIsShowExperView later compare against these recorded ids.
            if (childViewListId.Contains(type))//判断是否是boss相关界面
                SwitchViewId(type);
            else if (!list_activityId.Contains(type))//存储体验区进入的活动
                list_activityId.Add(type);
            // These four ids close the panel before their view opens; other ids leave it open so
            // that it can be hidden and restored by panel id.
            if ((type == 117 || type == 45 || type == 74 || type == 296) )
                Singleton<ExperienceView>.Instance.CloseView();
            switch (type)
            {
                case 136:
                    {
                        Singleton<CopyMainView>.Instance.OpenNavView(136, CopyType.Common);
                    }
                    break;
                case 137:
                    {
                        Singleton<CopyMainView>.Instance.OpenNavView(137, CopyType.Common);
                    }
                    break;
                case 138:
                    Singleton<TreasureRobView>.Instance.OpenView(138, delegate() {
                        Singleton<MapMode>.Instance.changeScene(42000,false);
                    });
                    break;
                case 141:
                    {
                        // When a quit confirmation is shown, the action goes into its callback and
                        // this call ends; otherwise the action runs directly. Cases 49 and 319
                        // follow the same pattern.
                        if (CheckShowQuitTips(delegate() { this.OnSilkRoad(type); }))return;
                        OnSilkRoad(type);
                    }
                    break;
                case 45:
                    Singleton<DungeonBossView>.Instance.OpenView(45);
                    break;
                case 47:
                    // Entries that need a guild check guildId first and show a message otherwise;
                    // case 304 returns early with its own message for the same reason.
                    if (MeVo.instance.guildId > 0)
                    {
                        Singleton<GuardMainView>.Instance.OpenView();
                    }
                    else
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_100"));
                    }
                    break;
                case 49:
                    // The scene change is allowed in both the ready and the started quiz states.
                    if (Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart)
                    {
                        if (CheckShowQuitTips(delegate() { Singleton<MapMode>.Instance.changeScene(40003, true, 5f, 1.5f); })) return;
                        Singleton<MapMode>.Instance.changeScene(40003, true, 5f, 1.5f);
                    }
                    else
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                    }
                    break;
                case 19:
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                case 20:
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case 40:
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
                case 53:
                    Singleton<CopyMainView>.Instance.OpenNavView(53, CopyType.Common);
                    break;
                case 61:
                    Singleton<PVPDuelView>.Instance.OpenView();
                    break;
                case 62:
                    Singleton<CopyMainView>.Instance.OpenNavView(62, CopyType.Common);
                    break;
                case 74:
                    Singleton<DungeonBossView>.Instance.OpenView(74);
                    break;
                case 158:
                    // Without the maze hint, the rules window for this id opens instead.
                    if (Singleton<StarMazeMode>.Instance.ShowTips)
                    {
                        Singleton<StarMazeActivityView>.Instance.OpenView();
                    }
                    else
                    {
                        RulesView.instance.ShowWindow(type);
                    }
                    break;
               case 181:
                    Singleton<TreasureRobView>.Instance.OpenView(181, delegate ()
                    {
                        Singleton<MapMode>.Instance.changeScene(10000, true, 93f, 48f, 0, delegate () {
                            UIGuideConst.openByUIGuideID(181);
                        });
                    });                    
                    break;
                case 188:
                    // The guild check runs inside the delegate given to TreasureRobView, not at
                    // the moment the entry is clicked.
                    Singleton<TreasureRobView>.Instance.OpenView(188, delegate ()
                    {
                        if (!Singleton<GuildMode>.Instance.IsMTaskOpened)
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("Common.NotActivityTime"));
                            
                        }
                        else
                        {
                            Singleton<MapMode>.Instance.changeScene(42000,true);
                        }
                    });
                    break;
                case 280:
                    Singleton<CopyMainView>.Instance.OpenNavView(280, CopyType.Common);
                    break;
                // Cases 13 and 30 open the same navigation id 280 as case 280 and differ only in
                // CopyType.
                case 13://精英副本
                    Singleton<CopyMainView>.Instance.OpenNavView(280, CopyType.Elite);
                    break;
                case 30://困难副本
                    Singleton<CopyMainView>.Instance.OpenNavView(280, CopyType.Hard);
                    break;
                case 304:
                    {
                        if (MeVo.instance.guildId == 0) { MessageManager.Show(LanguageManager.GetWord("ExperienceMode_1000"), MessageManager.ShowType.NORMAL); return; }

                        // Siege states 1 and 2 open the ready view; any other state opens the main
                        // siege view.
                        if (Singleton<SiegeMode>.Instance.state == 2 || Singleton<SiegeMode>.Instance.state == 1)
                        {
                            Singleton<SiegeReadyView>.Instance.OpenView();
                        }
                        else
                        {
                            Singleton<SiegeView>.Instance.OpenView();
                        }
                    }
                    break;
                case 319://军团驻地
                    if (CheckShowQuitTips(delegate() { this.OnLevelPlace(); })) return;
                    this.OnLevelPlace();
                    break;
                case 281://活动指引
                    Singleton<ExperienceView>.Instance.CloseView();
                    UIGuideConst.openByUIGuideID2(type);
                    break;
                case 360://零元购
                    Singleton<ZeroGiftView>.Instance.OpenView();
                    break;
                
                // Ids without a case go to the guide opener keyed by the same id.
                default:
                    UIGuideConst.openByUIGuideID(type);
                    break;
            }
           
        }
        /// <summary>
        /// Does nothing when the function is locked or Levelmsg is null. A positive time leads to
        /// scene 60020, and a player in a team is first asked to leave it; the team is quit only on
        /// confirm. Any other time shows a message.
        /// </summary>
        void OnLevelPlace()
        {
           
            if (!OpenLevelLimitManager.CheckOpenState(319, true))
            {
                return;
            }

            if (Singleton<LevelingPlaceMode>.Instance.Levelmsg != null)
            {
                if (Singleton<LevelingPlaceMode>.Instance.Levelmsg.time > 0)
                {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                    {

                        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ExperienceMode_900"), "OK_CANCEL", delegate()
                        {
                            Singleton<ExperienceView>.Instance.CloseView();
                            Singleton<TeamControl>.Instance.QuitTeam();
                            Singleton<MapMode>.Instance.changeScene(60020);
                        }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                    }
                    else
                    {
                        Singleton<ExperienceView>.Instance.CloseView();
                       Singleton<MapMode>.Instance.changeScene(60020);
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ExperienceMode_800"), MessageManager.ShowType.NORMAL);
                }
            }
        }


        /// <summary>
        /// While a run is in progress, this only requests info. Otherwise it opens the panel, finds
        /// the guide row's start NPC and sends auto-path to that NPC's map and coordinates.
        /// </summary>
        private void OnSilkRoad(int type)
        {

            if (Singleton<SilkRoadMode>.Instance.IsIng)
            {
                Singleton<SilkRoadControl>.Instance.GetInfo(MeVo.instance.Id, 1);
                return;
            }
            else
            {
                Singleton<CommonMode>.Instance.OpenPanel(type);
                SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)type);
                SysNpcVo nvo = BaseDataMgr.instance.GetDataById<SysNpcVo>(vo.start_npc);
                ushort ux = 0;
                ushort uy = 0;
               
                // On the current map, the NPC's live object position is used: x and z are scaled
                // by a fixed factor and truncated to ushort. On another map, the coordinates come
                // from the map data element with itemType 4 and the NPC's id; if none matches,
                // both stay 0.
                if (MeVo.instance.mapId == nvo.mapid)
                {
                    // 获取ux、uy
                    var display = new RunPathVo(nvo.mapid, 0, 0, nvo.npcId + "", "n", 1).GetDisplay();
                    var tf = display.GoBase.transform;
                    ux = (ushort)(tf.position.x * 1.6070609f);
                    uy = (ushort)(tf.position.z * 1.6070609f);
                }
                else
                {
                    var mapVo = BaseDataMgr.instance.GetMapVo(nvo.mapid);
                    var id = StringUtils.GetArrayStringToInt2(mapVo.resource)[0][0];
                    var mapData = BaseDataMgr.instance.GetMapDataVo((uint)id);
                    foreach (var et in mapData.elements)
                    {
                        if (et.itemType == 4 && et.id == nvo.npcId)
                        {
                            ux = (ushort)et.tx;
                            uy = (ushort)et.ty;
                            break;
                        }
                    }
                }
                Singleton<MainBottomView>.Instance.ShowAutoRoad(nvo.mapid, ux, uy, true);
            }
        }

        /// <summary>
        /// Writes the open flag read by both CheckIsOpen overloads, adding or overwriting by id,
        /// then broadcasts the id and state with UPDATE_EXPERIENCE_BTN_STATE.
        /// </summary>
        public void UpdateActBtn(int type, bool state)
        {
            experienceState[type] = state;
            DataUpdateWithParam(UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(type, state));
        }

        /// <summary>
        /// Open only when the player has reached the open level and UpdateActBtn has set true for
        /// the id; an id that was never reported counts as closed.
        /// </summary>
        public static bool CheckIsOpen(int id)
        {
            int openLevel = OpenLevelLimitManager.GetOpenLevel(id);

            if (MeVo.instance.Level < openLevel)
            {
                return false;
            }

            if (Singleton<ExperienceMode>.Instance.experienceState.ContainsKey(id))
            {
                return Singleton<ExperienceMode>.Instance.experienceState[id];
            }

            return false;
        }


        /// <summary>
        /// Unlike the int overload, any activity whose type is not 2 counts as open once the level
        /// is reached; only type 2 depends on experienceState.
        /// </summary>
        public static bool CheckIsOpen(SysDailyActivityVo vo)
        {
            int openLevel = OpenLevelLimitManager.GetOpenLevel(vo.id);

            if (MeVo.instance.Level < openLevel)
            {
                return false;
            }

            if (vo.type != 2)
            {
                return true;
            }

            if (Singleton<ExperienceMode>.Instance.experienceState.ContainsKey(vo.id))
            {
                return Singleton<ExperienceMode>.Instance.experienceState[vo.id];
            }

            return false;
        }

        /// <summary>
        /// True when an Infos entry exists, the table row exists and count has reached limit. A
        /// limit of 0 makes any present entry count as over.
        /// </summary>
        public static bool CheckIsOver(uint id)
        {
            return (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(id) && Singleton<ExperienceMode>.Instance.Infos[id] != null
                && BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id) != null && Singleton<ExperienceMode>.Instance.Infos[id].count >= BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id).limit);
        }



        /// <summary>
        /// 判断打开的界面是否需要隐藏体验区
        /// </summary>
        public bool OpenTheViewIsHideExperView(int panelId)
        {
            // Dungeon boss and copy views always hide the panel. Hiding deactivates the panel's
            // object instead of closing it, so the panel keeps its state for
            // CloseTheViewIsShowExperView.
            if (panelId == Singleton<DungeonBossView>.Instance.panelID || panelId == Singleton<CopyMainView>.Instance.panelID)
            {
                if (Singleton<ExperienceView>.Instance.IsOpened)
                {
                    Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
                }
                return true;
            }

            for (int i = 0; i < list_activityId.Count; i++)
            {
                // Otherwise the panel hides for a recorded activity id or for one of the three
                // boss views.
                if (panelId == list_activityId[i] || panelId == Singleton<RandEvelView>.Instance.panelID || panelId == Singleton<WildBossNewView>.Instance.panelID
                    || panelId == Singleton<BossRandomNewView>.Instance.panelID)
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened)
                    {
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
                    }
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Maps all six child panel ids to 280, which is added once, so the hide and show checks
        /// match view 280 for them.
        /// </summary>
        private void SwitchViewId(int panelId)
        {
            switch (panelId)
            {
                case 551:
                case 552:
                case 553:
                case 554:
                case 555:
                case 556:
                    if (!list_activityId.Contains(280))
                        list_activityId.Add(280);
                    break;
            }
        }

        /// <summary>
        /// 打开的界面判断是是否包含体验区里的界面
        /// </summary>
        public bool ActivitysContainIsOpen()
        {
            // True if any recorded id has a view in ViewManager.openViewList that reports
            // IsOpened.
            for (int i = 0; i < list_activityId.Count; i++)
            {
                if (ViewManager.openViewList.Find(o => o.panelID == list_activityId[i]) != null && ViewManager.openViewList.Find(o => o.panelID == list_activityId[i]).IsOpened)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 关闭体验区活动界面，显示体验区
        /// </summary>
        public void CloseTheViewIsShowExperView(int panelId)
        {
            // Only a recorded id triggers the check. The panel comes back only if it is still
            // marked open and no other recorded view is open, and the money view opens with it.
            // The first match ends the loop.
            for (int i = 0; i < list_activityId.Count; i++)
            {
                if (panelId == list_activityId[i])
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened && !ActivitysContainIsOpen())
                    {
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(true);
                        Singleton<MoneyView>.Instance.OpenView();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 打开活动奖励找回
        /// </summary>
        public void OpenFindBackView()
        {
            // With pending find-back entries, opens the find-back tab and sets isOpenLogview;
            // otherwise, if the task rewardsId list contains 6, the love task view opens; with
            // neither, nothing happens.
            if (!OpenLevelLimitManager.CheckOpenState(314, false)) { return; }
            if (isshowFindBackTips)
            {
                isOpenLogview = true;
                Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.FINDBACK);
            }
            else if(Singleton<TaskModel>.Instance.rewardsId.Contains(6))
            {
                
                Singleton<TaskLoveView>.Instance.OpenView();
            }
        }
        /// <summary>
        /// Pending find-back entries: replaced by the all-info message, reduced by one entry per
        /// single find, and set to null after a one-key find.
        /// </summary>
        public List<PRewardFind> list = new List<PRewardFind>();
        /// <summary>
        /// 找回信息
        /// </summary>
        public void RewardFindAllInfoMsgsMode(List<PRewardFind> list)
        {
            this.list = list;
            DataUpdate(UPDATE_RewardFindAllInfoMsgs);
        }
        public Proto.RewardFindSingleFindMsg_118_2 RewardFindSingleFindMsgValue = new Proto.RewardFindSingleFindMsg_118_2();
        /// <summary>
        /// 单条提升信息
        /// </summary>
        public void RewardFindOneInfoMsgsMode(Proto.RewardFindSingleFindMsg_118_2 msg)
        {
            Proto.RewardFindSingleFindMsg_118_2 pRewardFind = msg;

            // Removes only the first entry with the message id; with no match the list is left as
            // it is, but the reward is still shown.
            int index = -1;
            List<PRewardFind> list = this.list;
            for (int i = 0; i < list.Count; i++) 
            {
                if (list[i].id == msg.id)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0) {
                list.RemoveAt(index);
            }

            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            DataUpdate(UPDATE_RewardFindOneInfoMsgs);
        }
        public List<PKeyValue> costInfo = new List<PKeyValue>();
        /// <summary>
        /// 一键提升所有的花费
        /// </summary>
        public void RewardFindOneKeyAllPriceInfoMsgsMode(List<PKeyValue> costInfo)
        {
            this.costInfo = costInfo;
            DataUpdate(UPDATE_RewardFindOneKeyAllPriceInfoMsgs);
        }
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();
        /// <summary>
        /// 一键提升所有奖励
        /// </summary>
        public void RewardFindOneKeyAllInfoMsgs(List<PGoodsSimple> reward)
        {
            this.reward = reward;
            // Set to null rather than emptied; isshowFindBackTips tests for null, so the find-back
            // hint turns off.
            this.list = null;
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            DataUpdate(UPDATE_RewardFindOneKeyAllInfoMsgs);
        }

        public void OpenActivityOpenHintView(int uiguid)
        {
            // ActivityDic records each id once it has been shown, so a hint opens at most once per
            // id unless ActivityDic is cleared. Nothing is added while the hint view is already
            // open or while the function is locked.
            if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && OpenLevelLimitManager.CheckOpenState(uiguid, false))
            {
                if (!Singleton<ExperienceMode>.Instance.ActivityDic.Keys.Contains(uiguid))
                {
                    SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)uiguid);
                    Singleton<ExperienceMode>.Instance.ActivityDic.Add(uiguid, vo);
                    Singleton<ActivityOpenHintView>.Instance.OpenTheView(vo);
                }
            }
        }
        /// <summary>
        /// 抢神石
        /// </summary>
        public void UpdateStoneInfo(LivenessGodStoneMsg_53_4 msg)
        {       
            // StoneActivity keeps the gap between the stone total and the current liveness, so
            // UpdateLivenessInfo can rebuild the total as liveness plus gap. Example: a value of
            // 120 with liveness 80 gives a gap of 40; with id 3 the need comes from stone row 4,
            // and the hint turns on if 120 reaches it. Ids of 50 or more set the need to
            // uint.MaxValue and switch the hint off.
            StoneActivity = msg.value- CurLivenessValue;

            if (msg.id < 50)
            {
                StoneNeed = BaseDataMgr.instance.GetDataById<SysGodStoneVo>((uint)msg.id + 1).liveness;

                if(msg.value >= StoneNeed)
                {
                    IsShowStoneTips = true;
                }
                else
                {
                    IsShowStoneTips = false;
                }
            }
            else
            {
                StoneNeed = uint.MaxValue;
                IsShowStoneTips = false;
            }
            DataUpdateWithParam(UPDATE_GODSTONE, msg);
        }

        /// <summary>
        /// Asks the control for fresh info and clears the cached daily activity row before
        /// notifying listeners.
        /// </summary>
        public void UpdateDailyRewardMsgs()
        {
            Singleton<ExperienceControl>.Instance.GetInfo();
            TaskDailyActivityVo = null;
            DataUpdate(UPDATE_DAILYREWARD);
        }

        /// <summary>
        /// 检测是否有弹出框并弹出
        /// </summary>
        public static bool CheckShowQuitTips(ClickCallback callBack)
        {
            // When the map asks for a quit prompt, the callback is handed to the confirm dialog
            // and true tells the caller to stop; false means the caller runs the action itself.
            if (MapParser.Instance.IsShowQuitTips)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("BattleView_600"), "EXIT_COPY", callBack, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Backing field of ShowQiPao, written by checkQiPqoTips and by the setter.
        /// </summary>
        bool _isShowQiPao = true;

        public bool ShowQiPao
        {
            get
            {
                return _isShowQiPao;
            }
            set
            {
                _isShowQiPao = value;
            }
        }
        /// <summary>
        /// Lets checkQiPqoTips turn the bubble on only the first time; later passes can only turn
        /// it off.
        /// </summary>
        bool One = true;

        /// <summary>
        /// 等级大于70级显示
        /// </summary>
        uint limitLevel = 70;

        /// <summary>
        /// Below limitLevel the bubble is off. Otherwise the method scans activities with a nonzero
        /// each, a reached level and an open function, sorted by Check, for one with no Infos entry
        /// or a count below limit. A match turns the bubble on, but only once through One; no match
        /// turns it off. Example at level 75: a row with limit 3 and count 1 qualifies.
        /// </summary>
        public void checkQiPqoTips()
        {
            bool isShowTips = false;

            if (MeVo.instance.Level < limitLevel)
            {
                _isShowQiPao = false;
                return;
            }

            List<SysDailyActivityVo> _datas = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(i => i.each != 0 &&
            i.level <= MeVo.instance.Level && GameConfig.isFuncOpen(i.id));
            _datas.Sort(Sort);
            if (_datas.Count > 0)
            {
                for (int j = 0; j < _datas.Count; j++)
                {
                    if (!Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)_datas[j].id)
                       || (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)_datas[j].id) && Singleton<ExperienceMode>.Instance.Infos[(uint)_datas[j].id].count < _datas[j].limit))
                    {
                        isShowTips = true;
                        break;
                    }
                }
            }

            if (isShowTips)
            {
                if(One)
                {
                    _isShowQiPao = true;
                    One = false;
                }
            }
            else
            {
                _isShowQiPao = false;
            }
        }
        
        /// <summary>
        /// Example: a finished row with order 3 scores 103 and an unfinished row with order 50
        /// scores 50, so 103 - 50 is positive and the finished row sorts later.
        /// </summary>
        private int Sort(SysDailyActivityVo vo, SysDailyActivityVo vo1)
        {
            return Check(vo) - Check(vo1);
        }

        private int Check(SysDailyActivityVo vo)
        {
            if (CheckIsOver((uint)vo.id))
            {
                return vo.order + 100;
            }
            return vo.order;
        }

        /// <summary>
        /// When true, LivenessInfo and UpdateLivenessInfo also refresh all tasks in TaskNavigator.
        /// </summary>
        public bool hasHuoyueTask=false;

        /// <summary>
        /// Raises UPDATE_ERROR without changing any state.
        /// </summary>
        public void UpdateError()
        {
            DataUpdate(UPDATE_ERROR);
        }

    }
}
