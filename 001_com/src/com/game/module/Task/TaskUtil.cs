/*
 * Builds the tracking text shown for each task and drives the automatic response when the player
 * clicks a task. GetTraceInfo and GetTracePrefix pick the configured strings for the task's
 * status. GetTaskDescribe splits the trace on '.' into a kind token followed by map, target and
 * optional x/y fields, then formats it per kind. On a click, DoTask starts the AutoClikTask
 * coroutine, which calls OnTaskClick; that method dispatches to flying (FlayTo, FlayTo2), walking
 * (DoMapMove, then LocalMapMove or CrossMapMove), or opening a UI. Body-change and protect-NPC
 * flows share the static _isChangingBody guard, which is set before an asynchronous load and
 * cleared in its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.autoroad;
using Com.Game.Module.Boss;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.main;
using UnityEngine;
using com.u3d.bases.display;
using com.game;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.game.sound;
using com.game.module.NpcDialog;
using com.game.module.Guide;
using com.game.consts;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.Story;
using System.Timers;
using com.u3d.bases.display.effect;
using com.game.module.test;
using CoroutineTask = com.game.module.test.CoroutineTask;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.Shop;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Alchemy;
using System.Text.RegularExpressions;
using com.game.module.Task;
using com.game.module;
using com.game.module.Mail;
using com.game.module.Experience;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Chapter;
using com.game.module.map;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.Public.Message;



namespace com.game.module.Task
{
    /// <summary>
    /// Apart from the empty constructor, every member is static, so the fields below hold state
    /// shared by all callers.
    /// </summary>
    public class TaskUtil
    {
        /// <summary>
        /// Written by OnSpecial and read by the arrival callbacks in CrossMapMove and LocalMapMove.
        /// For a main task, the special view opens only while this differs from the task id; for
        /// other task types it opens on every arrival.
        /// </summary>
        public static uint lastSpecialTaskId = 0;
        /// <summary>
        /// Set while a body change or protect-NPC load is in progress. ChangeBodyCallback,
        /// LoadProtectNpcCallback and ResetStatus clear it. While it is true, DoChangeBody,
        /// DoCancelChangeBody and DoCreateProtectNpc return at once, and OnTaskClick returns true
        /// for change tasks without acting.
        /// </summary>
        private static bool _isChangingBody = false;
        /// <summary>
        /// Holds the task handed to DoChangeBody so that ChangeBodyCallback can resume navigation
        /// for it once the new model has loaded.
        /// </summary>
        private static TaskVo _taskVo;
        public static EventDelegate.Callback changeCallback;
        public static bool m_IsNoAutoTask;
        /// <summary>
        /// Scratch value written by GetTaskWeight; it only carries the most recent weight between
        /// statements of that method.
        /// </summary>
        private static int taskWeight;

        public TaskUtil()
        {
        }

        /// <summary>
        /// Returns the colored tracking line for a task. The prefix and trace strings are computed
        /// first. Some subtypes return a progress counter or a fixed word early; otherwise the
        /// trace is split and the kind token selects a helper. Some branches change shared state:
        /// taskVo.NpcTalkNum, taskVo.ItemId, and the strengthen and liveness flags. Calling it for
        /// display therefore keeps those values current.
        /// </summary>
        public static string GetTaskDescribe(TaskVo taskVo, string Color_format_prefix = null, string Color_format_TaskDescribe = null)
        {
            string taskInfo;
            string taskDescribe = string.Empty;
            // Both strings are read before any branch, because most return paths prepend the
            // prefix. GetTraceInfo returns empty for a null SysTaskVo, but the lines below still
            // dereference SysTaskVo.
            string prefix = GetTracePrefix(taskVo);
            taskInfo = GetTraceInfo(taskVo);
            // For accepted subtype-21 tasks the trace is ignored. Weekly tasks show accept_text
            // and all others show com_text. When Color_format_prefix is given, it is used as a
            // format string with the text as {0}.
            if (taskVo.Statu == TaskStatu.StatuAccepted)
            {
                if (taskVo.SysTaskVo.subType == 21)
                {
                    if (taskVo.type == TaskType.Week)
                    {
                        if (Color_format_prefix != null)
                        {
                            return string.Format(Color_format_prefix, taskVo.SysTaskVo.accept_text);
                        }
                        return taskVo.SysTaskVo.accept_text;
                    }
                    else
                    {
                        if (Color_format_prefix != null)
                        {
                            return string.Format(Color_format_prefix, taskVo.SysTaskVo.com_text);
                        }
                        return taskVo.SysTaskVo.com_text;
                    }
                }
            }
            string[] items;
            // A subtype-5 trace lists several steps separated by commas, and NpcTalkNum selects
            // the current one. Once the task is finished or can be committed, the index is reset
            // to 0. Example: trace "n.1.2,n.3.4" with NpcTalkNum 1 gives items ["n","3","4"].
            if (taskVo.SysTaskVo.subType == 5)
            {
                if (taskVo.Statu == TaskStatu.StatuFinished || (taskVo.CanCommit))
                {
                    taskVo.NpcTalkNum = 0;
                }
                // NpcTalkNum must be smaller than the number of comma-separated steps, or the
                // array index throws.
                items = taskInfo.Split(',')[taskVo.NpcTalkNum].Split('.');
            }
            else
            {
                //get item
                if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 1)
                {
                    // For a finished subtype-1 task, items[1] is read as the item id, and the
                    // item's name fills the language template.
                    items = taskInfo.Split('.');
                    SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
                    return prefix + string.Format(LanguageManager.GetWord("TaskUtil_600"), itemVo.name);
                }
                else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 9)
                {
                    // Finished subtypes 9 and 12 return a bare language word without the prefix;
                    // subtype 10 (below) keeps the prefix.
                    return LanguageManager.GetWord("TaskUtil_1500");
                }
                else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 10)
                {
                    return prefix + LanguageManager.GetWord("TaskUtil_1600");
                }
                else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 12)
                {
                    return LanguageManager.GetWord("TaskUtil_1700");
                }
                else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 13)
                {
                    // Finished subtype 13 names the NPC from the config field npcMid rather than
                    // from the trace.
                    SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                    return prefix + string.Format(LanguageManager.GetWord("TaskUtil_1800"), npcVo.name);
                }
                else if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 20)
                {
                    // Finished subtype 20 reads its goods name from a collection record keyed by
                    // the task id itself.
                    SysKillerCollectionVo vo = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(taskVo.TaskId);
                    return prefix + string.Format(LanguageManager.GetWord("TaskUtil_3700"), vo.goods_name);
                }
                else if (taskVo.SysTaskVo.subType == 117)
                {
                    // Subtype 117 also sets StrengthenMode.hasStrengthenTask: true while
                    // unfinished, false once finished. Rendering the task therefore keeps that
                    // flag in step with the task state.
                    if (taskVo.Statu != TaskStatu.StatuFinished)
                    {
                        Singleton<StrengthenMode>.Instance.hasStrengthenTask = true;
                        // The first row of req is read as [required count, required strengthen
                        // level]. Example: row [3,10] with two equipment positions at stren 10 or
                        // higher renders "(2/3)" in green.
                        int[] info = GetArrayStringToInt2(taskVo.SysTaskVo.req)[0];
                        return prefix + " [00ff00](" + Singleton<RoleMode>.Instance.equipPos.FindAll(delegate (PCustomDataType.PEquipPos i) { return i.stren >= info[1]; }).Count + "/" + info[0] + ")[-]";
                    }
                    else
                    {
                        Singleton<StrengthenMode>.Instance.hasStrengthenTask = false;
                        items = taskInfo.Split('.');
                    }
                }
                else if (taskVo.SysTaskVo.subType == 109 && taskVo.Statu != TaskStatu.StatuFinished)
                {
                    // Subtypes 109, 139 and 140 show the task's own Num/Sum counters while
                    // unfinished; once finished they fall through to the generic split.
                    return prefix + " [00ff00](" + taskVo.Num + "/" + taskVo.Sum + ")[-]";
                }
                else if (taskVo.SysTaskVo.subType == 116 && taskVo.Statu != TaskStatu.StatuFinished)
                {
                    // The target tower layer comes from req[0][0]. Progress is the layer of the
                    // player's current tower map minus one. Example: on a layer-8 map with target
                    // layer 10, the text reads "(7/10)".
                    int layer = GetArrayStringToInt2(taskVo.SysTaskVo.req)[0][0];
                    SysThroughVo vo = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)layer);
                    SysThroughVo info = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
                    return prefix + " [00ff00](" + (info.layer - 1) + "/" + vo.layer + ")[-]";
                }
                else if (taskVo.SysTaskVo.subType == 134)
                {
                    if (taskVo.Statu != TaskStatu.StatuFinished)
                    {
                        // Sets or clears ExperienceMode.hasHuoyueTask in the same way as the
                        // strengthen flag above, and shows current liveness against req[0][0].
                        Singleton<ExperienceMode>.Instance.hasHuoyueTask = true;
                        int targetLiveness = GetArrayStringToInt2(taskVo.SysTaskVo.req)[0][0];
                        return prefix + " [00ff00](" + Singleton<ExperienceMode>.Instance.CurLivenessValue + "/" + targetLiveness + ")[-]";
                    }
                    else
                    {
                        Singleton<ExperienceMode>.Instance.hasHuoyueTask = false;
                        items = taskInfo.Split('.');
                    }
                }
                else if (taskVo.SysTaskVo.subType == 139 && taskVo.Statu != TaskStatu.StatuFinished)
                {
                    return prefix + " [00ff00](" + taskVo.Num + "/" + taskVo.Sum + ")[-]";
                }
                else if (taskVo.SysTaskVo.subType == 140 && taskVo.Statu != TaskStatu.StatuFinished)
                {
                    return prefix + " [00ff00](" + taskVo.Num + "/" + taskVo.Sum + ")[-]";
                }
                else if (taskVo.SysTaskVo.subType == 156)
                {
                    if (taskVo.Statu != TaskStatu.StatuFinished)
                    {
                        // First collects the ids of chapter gift rewards in state 2. It then
                        // counts SysChapterReward rows for chapter info[0] whose id is in that
                        // set, and shows the count against info[1].
                        int[] info = GetArrayStringToInt2(taskVo.SysTaskVo.req)[0];
                        List<uint> cidList = new List<uint>();
                        for (int k = 0; k < Singleton<ChapterMode>.Instance.GiftChapterRewardInfo.Count; k++)
                        {
                            if (Singleton<ChapterMode>.Instance.GiftChapterRewardInfo[k].state == 2)//已领取
                            {
                                cidList.Add((uint)Singleton<ChapterMode>.Instance.GiftChapterRewardInfo[k].id);
                            }
                        }
                        List<SysChapterReward> tmpList = BaseDataMgr.instance.GetDataListByType<SysChapterReward>().FindAll(o => o.chapter == info[0] && cidList.Contains(o.id));//当前奖励
                        return prefix + " [00ff00](" + tmpList.Count + "/" + info[1] + ")[-]";
                    }
                    else
                    {
                        items = taskInfo.Split('.');
                    }
                }
                else
                {
                    items = taskInfo.Split('.');
                }
            }
            // Each helper indexes items at fixed positions, so the trace must hold enough '.'
            // fields for its kind. For example, "t" and "n" read items[2], and "fb" reads
            // items[1].
            switch (items[0])
            {
                case "t":
                    // Besides formatting, a collection trace stores its trap id in taskVo.ItemId.
                    taskVo.ItemId = int.Parse(items[2]);
                    taskDescribe = prefix + GetCollectionTaskDescribe(items, taskVo);
                    break;
                case "n":
                    taskDescribe = prefix + GetFindNpcTaskDescribe(items);
                    break;
                case "tznpc":
                    SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                    taskDescribe = prefix + GetTzNpcTaskDescribe(npcVo.name);
                    break;
                case "protect":
                    taskDescribe = prefix + GetProtectTaskDescribe(items);
                    break;
                case "fb":
                    taskDescribe = prefix + GetFindCopyTaskDescribe(items);
                    break;
                case "fbt":
                    // The "fbt" and "cj" kinds are shown without the status prefix.
                    taskDescribe = GetFindCopyTaskDescribe2(items);
                    break;
                case "fbjq":
                    taskDescribe = prefix + GetMapEnterTaskDescribe(items);
                    break;
                case "zs":
                    taskDescribe = prefix + GetFindFlowerzsTaskDescribe(items);
                    break;
                case "sd":
                    taskDescribe = prefix + GetFindFlowersdTaskDescribe(items, taskVo);
                    break;
                case "gm":
                    taskDescribe = prefix + GetFindGoodsTaskDescribe(items, taskVo);
                    break;
                case "hd":
                    taskDescribe = prefix + GetFindActivityTaskDescribe(items, taskVo);
                    break;
                case "sh":
                    taskDescribe = prefix + LanguageManager.GetWord("TaskUtil_1900");
                    break;
                case "cj":
                    taskDescribe = LanguageManager.GetWord("TaskUtil_2000");
                    break;
                case "sr":
                    taskDescribe = prefix + getSilkRoadDesc(taskVo);
                    break;
                case "pfb":
                case "jfb":
                case "kfb":
                    taskDescribe = prefix + GetFindFbTaskDescribe(items, taskVo);
                    break;
                case "m":
                    taskDescribe = prefix + GetKillMonstTaskDescribe(items, taskVo);
                    // When the req string is longer than four characters, the first value of its
                    // first row is stored as the task's ItemId.
                    if (taskVo.SysTaskVo.req.Length > 4)
                    {
                        taskVo.ItemId = GetArrayStringToInt2(taskVo.SysTaskVo.req)[0][0];
                    }
                    break; ;
                // "ts", "gd" and any kind not listed show only the status prefix.
                case "ts":
                    taskDescribe = prefix;
                    break;
                case "gd":
                    taskDescribe = prefix;
                    break;
                default:
                    taskDescribe = prefix;
                    break;
            }
            return taskDescribe;
        }

        /// <summary>
        /// Delegates to StringUtils, so the parsing rules live there.
        /// </summary>
        private static int[][] GetArrayStringToInt2(string value)
        {
            return StringUtils.GetArrayStringToInt2(value);
        }

        /// <summary>
        /// Shows the task's Num and Sum through a language template.
        /// </summary>
        private static string getSilkRoadDesc(TaskVo taskVo, string Color_format_TaskDescribe = null)
        {
            return string.Format(LanguageManager.GetWord("TaskUtil_2100"), taskVo.Num, taskVo.Sum);
        }

        /// <summary>
        /// The NPC id is taken from items[2] (kind.map.npc). If the NPC is not found, the result is
        /// an empty string rather than an exception.
        /// </summary>
        private static string GetFindNpcTaskDescribe(string[] items)
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[2]));
            if (vo == null)
            {
                return string.Empty;
            }

            return string.Format(" [ffff00]{0}[-]", vo.name);
        }
        private static string GetTzNpcTaskDescribe(String name)
        {
            return string.Format(" [ffff00]{0}[-]", name);
        }
        /// <summary>
        /// Unlike the other NPC helpers, this one takes the NPC id from items[3]. It prepends a
        /// language word before the yellow name.
        /// </summary>
        private static string GetChangeTaskDescribe(string[] items)
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[3]));
            if (vo == null)
            {
                return string.Empty;
            }
            return string.Format("{0} [ffff00]{1}[-]",LanguageManager.GetWord("TaskUtil_100"), vo.name);
        }

        /// <summary>
        /// Protect traces keep the NPC id in items[1], directly after the kind token.
        /// </summary>
        private static string GetProtectTaskDescribe(string[] items)
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[1]));
            if (vo == null)
            {
                return string.Empty;
            }

            return string.Format(" [ffff00]{0}[-]", vo.name);
        }

        /// <summary>
        /// Prepends a language word to the green name of the map whose id is in items[1].
        /// </summary>
        private static string GetFindCopyTaskDescribe(string[] items)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), vo.name);
        }

        /// <summary>
        /// Produces the same text as GetFindCopyTaskDescribe; GetTaskDescribe uses it for "fbt"
        /// without the prefix.
        /// </summary>
        private static string GetFindCopyTaskDescribe2(string[] items)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), vo.name);
        }

        /// <summary>
        /// Shows only the green name of the map whose id is in items[1].
        /// </summary>
        private static string GetMapEnterTaskDescribe(string[] items)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format(" [00ff00]{0}[-]", vo.name);
        }

        /// <summary>
        /// Shows the green name of the item whose id is in items[1].
        /// </summary>
        private static string GetFindFlowerzsTaskDescribe(string[] items)
        {
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            return string.Format(" [00ff00]{0}[-]", item.name);
        }

        /// <summary>
        /// When the task can be committed, the item name fills a language template; otherwise it is
        /// shown plainly in green.
        /// </summary>
        private static string GetFindFlowersdTaskDescribe(string[] items, TaskVo vo)
        {
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            if (vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_400"), item.name);
            }
            else
            {
                return string.Format(" [00ff00]{0}[-]", item.name);
            }
        }

        /// <summary>
        /// items[1] holds either a single item id or one id per job, and items[2] holds the
        /// required count. With several ids, job N selects index N-1. Example: ids {101,102,103}
        /// for a job-2 player select 102. The name comes from the equipment table when
        /// GoodsConst.IsEquip says so. Progress shows the full count once finished, otherwise
        /// vo.Num. With Num 3 of 5, the arguments are (name, "3", "5").
        /// </summary>
        private static string GetFindGoodsTaskDescribe(string[] items, TaskVo vo)
        {
            int[] sex_2 = StringUtils.GetStringToInt(items[1]);
            int job = 0;
            if (sex_2.Length > 1)
            {
                job = MeVo.instance.job - 1;
            }
            uint itemId = (uint)sex_2[job];

            string num = items[2];
            string itemName = string.Empty;
            if (GoodsConst.IsEquip(itemId))
            {
                itemName = BaseDataMgr.instance.getEquipVo(itemId).name;
            }
            else
            {
                itemName = BaseDataMgr.instance.getGoodsVo(itemId).name;
            }

            return string.Format(LanguageManager.GetWord("TaskUtil_700"), itemName, vo.Statu == TaskStatu.StatuFinished ? num.ToString() : vo.Num.ToString(), num.ToString());
        }

        /// <summary>
        /// The activity name comes from the SysGuideLimitVo whose id is in items[1], followed by
        /// Num/Sum.
        /// </summary>
        private static string GetFindActivityTaskDescribe(string[] items, TaskVo vo)
        {
            SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(items[1]));
            return string.Format(" [00ff00]{0}({1}/{2})[-]", limitVo.name, vo.Num, vo.Sum);
        }

        /// <summary>
        /// Subtype 20 names the collection goods for the task id. Any other subtype names the
        /// monster whose id is in items[2].
        /// </summary>
        private static string GetKillMonstTaskDescribe(string[] items, TaskVo vo)
        {
            if (vo.SysTaskVo.subType == 20)
            {
                SysKillerCollectionVo collection_vo = BaseDataMgr.instance.GetDataById<SysKillerCollectionVo>(vo.TaskId);
                return string.Format(" [00ff00]{0}({1}/{2})[-]", collection_vo.goods_name, vo.Num, vo.Sum);
            }
            SysMonsterVo vo1 = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(items[2]));
            return string.Format(" [00ff00]{0} ({1}/{2})[-]", vo1.name, vo.Num.ToString(), vo.Sum.ToString());
        }

        /// <summary>
        /// Names the trap whose id is in items[2] and passes Num and Sum to a language template.
        /// </summary>
        private static string GetCollectionTaskDescribe(string[] items, TaskVo vo)
        {
            SysTrapVo trapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(uint.Parse(items[2]));
            return string.Format(LanguageManager.GetWord("TaskUtil_2500"), trapVo.name, vo.Num.ToString(), vo.Sum.ToString());
        }

        /// <summary>
        /// items[1] "0", "1" or "2" picks one of three words; any other value leaves an empty
        /// string. A non-main task that can be committed uses one template, and every other case
        /// uses another.
        /// </summary>
        private static string GetFindFbTaskDescribe(string[] items, TaskVo vo)
        {
            string str = string.Empty;
            switch (items[1])
            {
                case "0":
                    str = LanguageManager.GetWord("TaskUtil_1000");
                    break;
                case "1":
                    str = LanguageManager.GetWord("TaskUtil_1100");
                    break;
                case "2":
                    str = LanguageManager.GetWord("TaskUtil_1200");
                    break;
                default:
                    break;
            }
            if (vo.type != TaskType.Main && vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1300"), str);
            }
            else
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1400"), str);
            }
        }

        /// <summary>
        /// Resolves the live scene object for kinds "n", "tznpc", "fb" and "t"; every other kind
        /// gives null. LocalMapMove treats null as "no object to walk to".
        /// </summary>
        public static BaseDisplay GetTaskDisplay(string[] items)
        {
            switch (items[0])
            {
                case "n":
                    return GetNpcDisplay(items);
                case "tznpc":
                    return GetServerNpc(items);
                case "fb":
                    return GetMapPointDisplay(items);
                case "t":
                    return GetTrapDisplay(items);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Looks up the NPC whose id is in items[2] on the current map.
        /// </summary>
        private static NpcDisplay GetNpcDisplay(string[] items)
        {
            uint npcId = uint.Parse(items[2]);
            return AppMap.Instance.GetNpcDisplay(npcId);
        }

        /// <summary>
        /// Server-side NPCs are looked up by the id in its string form.
        /// </summary>
        public static ServerNpcDisplay GetServerNpc(string[] items)
        {
            uint npcId = uint.Parse(items[2]);
            return AppMap.Instance.GetServerNpc(npcId.ToString());
        }

       
        /// <summary>
        /// Trap ids are parsed as ulong, which is wider than the uint NPC ids.
        /// </summary>
        private static TrapDisplay GetTrapDisplay(string[] items)
        {
            ulong trapId = ulong.Parse(items[2]);
            return AppMap.Instance.GetTrapDisplay(trapId);
        }

        /// <summary>
        /// Always returns null, so an "fb" trace never yields a display to walk to.
        /// </summary>
        private static MapPointDisplay GetMapPointDisplay(string[] items)
        {
            return null;
        }

        /// <summary>
        /// Chooses the trace string for the task's status. An accepted task uses trace_com once it
        /// can be committed. An accepted subtype-13 task uses the instance's npcTrace. Other
        /// accepted tasks use trace_uncom. A null task, a null config or an unknown status gives an
        /// empty string.
        /// </summary>
        public static string GetTraceInfo(TaskVo taskVo)
        {
            if (taskVo == null || taskVo.SysTaskVo == null) { return string.Empty; }
            string traceInfo = string.Empty;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    traceInfo = taskVo.SysTaskVo.trace_accept;
                    break;
                case TaskStatu.StatuAccepted:
                    {
                        if (taskVo.CanCommit)
                        {
                            traceInfo = taskVo.SysTaskVo.trace_com;
                        }
                        else if (taskVo.SysTaskVo.subType == 13)
                        {
                            traceInfo = taskVo.npcTrace;
                        }
                        else
                        {
                            traceInfo = taskVo.SysTaskVo.trace_uncom;
                        }
                    }
                    break;
                case TaskStatu.StatuFinished:
                    traceInfo = taskVo.SysTaskVo.trace_com;
                    break;
                default:
                    break;
            }
            return traceInfo;
        }

        /// <summary>
        /// Mirrors GetTraceInfo for the display text fields, without the subtype-13 case. An
        /// accepted task shows com_text when it can be committed, otherwise uncom_text.
        /// </summary>
        public static string GetTracePrefix(TaskVo taskVo)
        {
            if (taskVo == null || taskVo.SysTaskVo == null) { return string.Empty; }
            string traceInfo = string.Empty;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    traceInfo = taskVo.SysTaskVo.accept_text;
                    break;
                case TaskStatu.StatuAccepted:
                    {
                        if (taskVo.CanCommit)
                        {
                            traceInfo = taskVo.SysTaskVo.com_text;
                        }
                        else
                        {
                            traceInfo = taskVo.SysTaskVo.uncom_text;
                        }
                    }
                    break;
                case TaskStatu.StatuFinished:
                    traceInfo = taskVo.SysTaskVo.com_text;
                    break;
                default:
                    break;
            }
            return traceInfo;
        }

        /// <summary>
        /// Returns 2 for an accepted task and 0 for every other status.
        /// </summary>
        public static int GetTaskTriggerType(TaskVo taskVo)
        {
            int triggerType = 0;
            if (taskVo.Statu == TaskStatu.StatuAccepted)
            {
                triggerType = 2;
            }
            return triggerType;
        }


        /// <summary>
        /// For an unaccepted task of config type 3, returns a fixed "n" trace: kind n, map 10001,
        /// NPC 100101. Otherwise it returns null.
        /// </summary>
        public static string GetTaskIsGuildFirst(TaskVo taskVo)
        {
            if (taskVo.SysTaskVo.type == 3 && taskVo.Statu == TaskStatu.StatuUnAccept)
            {
                return "n.10001.100101";
            }
            return null;
        }

        /// <summary>
        /// Adds the condition that taskGuildCount is 0. When true, it also sets the dialog's
        /// current NPC to 100101, the same NPC as in the trace above.
        /// </summary>
        public static bool IsTaskGuildFirst(TaskVo taskVo)
        {
            if (taskVo.SysTaskVo.type == 3 && taskVo.Statu == TaskStatu.StatuUnAccept && Singleton<TaskModel>.Instance.taskGuildCount == 0)
            {
                Singleton<NpcDialogModel>.Instance.CurrentNpcId = 100101;
                return true;
            }
            return false;
        }

        /// <summary>
        /// If the job-2 or job-3 text is "0" or empty, everyone gets the job-1 text. Otherwise jobs
        /// 1 to 3 pick their own text, and any other job gets an empty string.
        /// </summary>
        public static string GetNpcTalkAccept(SysTask task)
        {
            if (task == null) { return string.Empty; }
            if (task.talk_accept_2 == "0" || task.talk_accept_2 == string.Empty || task.talk_accept_3 == "0" || task.talk_accept_3 == string.Empty)
            {
                return task.talk_accept_1;
            }
            byte job = MeVo.instance.job;
            switch (job)
            {
                case 1:
                    return task.talk_accept_1;
                case 2:
                    return task.talk_accept_2;
                case 3:
                    return task.talk_accept_3;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same selection rule as GetNpcTalkAccept, applied to the completion texts.
        /// </summary>
        public static string GetNpcTalkComplete(SysTask task)
        {
            if (task == null) { return string.Empty; }
            if (task.talk_com_2 == "0" || task.talk_com_2 == string.Empty || task.talk_com_3 == "0" || task.talk_com_3 == string.Empty)
            {
                return task.talk_com_1;
            }
            byte job = MeVo.instance.job;
            switch (job)
            {
                case 1:
                    return task.talk_com_1;
                case 2:
                    return task.talk_com_2;
                case 3:
                    return task.talk_com_3;
            }
            return string.Empty;
        }

        /// <summary>
        /// addDesc chooses between two language keys per type. Main and Practice use the same key
        /// either way. Types not listed get a branch-task word when TaskVo.CheckIsZhiXian accepts
        /// them, otherwise an empty string. With AddSuffix, the suffix word is appended even to an
        /// empty result.
        /// </summary>
        public static string GetTaskTypeDesc(TaskType type, bool AddSuffix = true, bool addDesc = false)
        {
            string desc = string.Empty;
            switch (type)
            {
                case TaskType.Main:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2600") : LanguageManager.GetWord("TaskUtil_2600");
                    break;
                case TaskType.Week:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2700") : LanguageManager.GetWord("TaskUtil_4100");
                    break;
                case TaskType.Guild:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2800") : LanguageManager.GetWord("TaskUtil_4200");
                    break;
                case TaskType.Map:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_2900") : LanguageManager.GetWord("TaskUtil_4300");
                    break;
                case TaskType.Practice:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3000") : LanguageManager.GetWord("TaskUtil_3000");
                    break;
                case TaskType.Exp:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3100") : LanguageManager.GetWord("TaskUtil_4400");
                    break;
                case TaskType.Reward:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3200") : LanguageManager.GetWord("TaskUtil_4500");
                    break;
                case TaskType.SilkRoad:
                    desc = addDesc ? LanguageManager.GetWord("TaskUtil_3300") : LanguageManager.GetWord("TaskUtil_4600");
                    break;
                default:
                    if (TaskVo.CheckIsZhiXian(type))
                    {
                        desc = addDesc ? LanguageManager.GetWord("TaskUtil_3600") : LanguageManager.GetWord("TaskUtil_4700");
                    }
                    break;
            }
            return AddSuffix ? desc + LanguageManager.GetWord("TaskUtil_3400") : desc;
        }

        /// <summary>
        /// Main and branch tasks show their configured name. Silk-road tasks, and any task without
        /// count info, show only the type text. Camp tasks with config show a formatted name. All
        /// others append the accepted/total count, for example "(2/10)". The null check on
        /// taskCountInfo comes first, so a camp task without count info gets the plain type text.
        /// </summary>
        public static string GetTaskTypeDesc(TaskVo vo, bool AddSuffix = true, bool addDesc = false)
        {
            if (vo.type == TaskType.Main || vo.IsZhiXian)
            {
                return vo.SysTaskVo.name;
            }
            if (vo.type == TaskType.SilkRoad || vo.taskCountInfo == null)
            {
                return GetTaskTypeDesc(vo.type, AddSuffix, addDesc);
            }
            if (vo.type == TaskType.CampTask)
            {
                if (vo.SysTaskVo != null)
                {
                    return string.Format(LanguageManager.GetWord("TaskUtil_4000"), vo.SysTaskVo.name);
                }
            }
            return GetTaskTypeDesc(vo.type, AddSuffix, addDesc) + string.Format("({0}/{1})", vo.taskCountInfo.accept, vo.taskCountInfo.total);
        }

        /// <summary>
        /// Builds a path to another map. When the trace has x and y (five or more fields), items[3]
        /// and items[4] are the destination; otherwise it passes 0,0. items[2] is the target id and
        /// items[0] the kind.
        /// </summary>
        private static void CrossMapMove(string[] items, uint taskTargetMapId, TaskVo taskVo = null)
        {
            bool isKillMonster = items[0] == "m";
            bool isSpecial = items[0] == "ts";
            RunPathVo path = null;
            if (items.Length >= 5)
            {
                path = new RunPathVo(taskTargetMapId, float.Parse(items[3]), float.Parse(items[4]), items[2], items[0], 1, true);
            }
            else
            {
                path = new RunPathVo(taskTargetMapId, 0, 0, items[2], items[0], 1, true);
            }
            AutoRoad.intance.moveTo(path,
                delegate (BaseControler o)
                {
                    // On arrival, kill-monster traces turn half AI back on; OnTaskClick turned it
                    // off before moving. Special traces open the special view.
                    if (isKillMonster)
                    {
                        o.AiController.SetHalfAi(true);
                    }
                    else if (isSpecial)
                    {
                        if (taskVo.TaskId != lastSpecialTaskId || taskVo.type != TaskType.Main)//第二次保护，也许在task的时候还没等map切换好弹出提示
                            OnSpecial(taskVo);
                    }
                }, true);
        }

        /// <summary>
        /// The task id is recorded before the view opens, so a second arrival callback for the same
        /// main task does not open it again.
        /// </summary>
        private static void OnSpecial(TaskVo taskVo)
        {
            lastSpecialTaskId = taskVo.TaskId;
            SysSpecialTaskVo vo = BaseDataMgr.instance.GetDataById<SysSpecialTaskVo>(taskVo.TaskId);
            Singleton<TaskSpecialView>.Instance.OpenView(vo);
        }

        /// <summary>
        /// With coordinates, it walks to the live display when one exists and has a GameObject.
        /// Otherwise it walks to (items[3], 0, items[4]) and returns true. Without coordinates, it
        /// needs a live display and returns false if there is none.
        /// </summary>
        private static bool LocalMapMove(string[] items, TaskVo taskVo = null)
        {
            if (items.Length >= 5)
            {
                // "m" and "ts" get no display from GetTaskDisplay, so with coordinates they always
                // take the coordinate path and its arrival callback.
                bool isKillMonster = items[0] == "m";
                bool isSpecial = items[0] == "ts";
                BaseDisplay display = GetTaskDisplay(items);
                if (display == null || display.GoBase == null)
                {
                    AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(float.Parse(items[3]), 0, float.Parse(items[4])),0,
                        delegate (BaseControler o)
                        {
                            if (isKillMonster)
                            {
                                o.AiController.SetHalfAi(true);
                            }
                            else if (isSpecial)
                            {
                                if (taskVo.TaskId != lastSpecialTaskId || taskVo.type != TaskType.Main)//第二次保护，也许在task的时候还没等map切换好弹出提示
                                    OnSpecial(taskVo);
                            }
                        }, true);
                }
                else
                {
                    AutoRoad.intance.moveTo(display);
                }
                return true;
            }
            else
            {
                BaseDisplay display = GetTaskDisplay(items);
                if (display == null)
                {
                    return false;
                }
                if (display.GoBase == null)
                {
                    return false;
                }
                AutoRoad.intance.moveTo(display);
                return true;
            }
        }

        /// <summary>
        /// Clears the guard so that later body-change, cancel and protect-NPC requests are accepted
        /// again.
        /// </summary>
        public static void ResetStatus()
        {
            _isChangingBody = false;
        }

        /// <summary>
        /// Never true while MeVo.FollowLove is set. It defaults to the current main task. The
        /// "change_accept" prefix is tested first because it also starts with "change". Such tasks
        /// count only once accepted, while any other "change" prefix counts in every status.
        /// </summary>
        public static bool IsChangeTask(TaskVo taskVo = null)
        {
            if (MeVo.instance.FollowLove != null)
            {
                return false;
            }
            if (taskVo == null) { taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo; }
            if (taskVo == null || taskVo.SysTaskVo == null) { return false; }
            if (taskVo.SysTaskVo.change.StartsWith("change_accept"))
            {
                return taskVo.Statu != TaskStatu.StatuUnAccept;
            }
            else
            {
                return taskVo.SysTaskVo.change.StartsWith("change");
            }
        }

        /// <summary>
        /// True when the current main task's trace for its present status begins with "protect".
        /// </summary>
        public static bool IsProtectTask()
        {
            TaskVo mainTaskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (mainTaskVo == null) { return false; }
            string traceInfo = GetTraceInfo(mainTaskVo);
            return traceInfo.StartsWith("protect");
        }

        /// <summary>
        /// Returns true only while the player is not already in a changed body.
        /// </summary>
        static bool CheckNeedChange(MeDisplay me)
        {
            if (MeVo.instance.ChangedBody) { return false; }
            return true;
        }

        /// <summary>
        /// Returns false when the escort already exists, using the same id 999999 that
        /// DoCreateProtectNpc assigns. Returns true when the NPC is absent from the map. Otherwise
        /// it returns true only when the player is more than 1.5 units from it.
        /// </summary>
        static bool CheckNeedProtect(MeDisplay me, uint npcId)
        {
            if (AppMap.Instance.GetMonster("999999") != null) { return false; }
            var npc = AppMap.Instance.GetNpc(npcId.ToString());
            if (npc == null) { return true; }
            float dis = Vector3.Distance(me.GoBase.transform.position, npc.GoBase.transform.position);
            return dis > 1.5f;
        }

        /// <summary>
        /// The change field is '.'-separated with the body id second. For example, "change.2001"
        /// gives id 2001. The guard and the saved task are set before the asynchronous model
        /// change, so repeated clicks return early until ChangeBodyCallback runs.
        /// </summary>
        public static void DoChangeBody(TaskVo taskVo)
        {
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody) { return; }
            _isChangingBody = true;
            _taskVo = taskVo;
            uint changeId = uint.Parse(taskVo.SysTaskVo.change.Split('.')[1]);
            DisplayCreater.SetMeVoChange(MeVo.instance, changeId, ChangeBodyCallback);
            me.ChangeBody(MeVo.instance, true, 0, 1);
        }

        /// <summary>
        /// Does nothing while the current main task still needs the changed body, or when the
        /// player is not changed. ChangedBody is cleared before CheckChangeCard and ChangeBody, so
        /// both see the normal-body state.
        /// </summary>
        public static void DoCancelChangeBody()
        {
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody || IsChangeTask()) { return; }

            if (MeVo.instance.ChangedBody)
            {
                _isChangingBody = true;
                MeVo.instance.ChangedBody = false;
                DisplayCreater.CheckChangeCard(MeVo.instance, ChangeBodyCallback);
                me.ChangeBody(MeVo.instance, MeVo.instance.ChangedBody, -1, 1);
            }
        }

        /// <summary>
        /// Clears the guard and rebuilds the player HUD. When the player is now in a changed body,
        /// it adds the follow effect and calls OnTaskClick again for the saved task. This time the
        /// body-change branch passes through and navigation continues.
        /// </summary>
        private static void ChangeBodyCallback(BaseDisplay player)
        {
            _isChangingBody = false;
            PlayerMgr.InitPlayerHud(player as PlayerDisplay);
            if (MeVo.instance.ChangedBody)
            {
                EffectMgr.Instance.CreateMainFollowEffect("999", player.GoBase, Vector3.zero, true, null, null, true);
                OnTaskClick(_taskVo, true);
            }
        }


        #region 保护npc

        /// <summary>
        /// The items come from a "protect" trace already rewritten to kind "n", so items[1] is the
        /// map and items[2] the NPC to reach. If protection is needed, it creates a monster-type
        /// escort with id 999999 just beside the player: x - 0.5 and z + 0.5. It also stores the
        /// items so the load callback can start the walk. Otherwise it walks at once.
        /// </summary>
        public static void DoCreateProtectNpc(string[] items, string trace, uint npcId)
        {
            MeDisplay me = AppMap.Instance.me;
            if (me == null || me.GoBase == null || _isChangingBody) { return; }
            if (CheckNeedProtect(me, uint.Parse(items[2])))
            {
                #region 保护npc构造
                MonsterVo vo = new MonsterVo();
                vo.isProtectTaskNpc = true;
                vo.job = 10;
                vo.monsterId = npcId;
                // CheckNeedProtect looks up this same id to detect an escort that already exists.
                vo.Id = 999999;
                vo.Name = "npc_" + npcId;
                vo.X = AppMap.Instance.me.GoBase.transform.position.x - 0.5f;
                vo.Y = AppMap.Instance.me.GoBase.transform.position.z + 0.5f;
                vo.CurHp = 100000;
                vo.ModelLoadCallBack = LoadProtectNpcCallback;
                #endregion
                _isChangingBody = true;
                _items = items;
                DisplayCreater.CreateNpcToMonster(vo);
            }
            else
            {
                DoMapMove(items);
            }
        }



        /// <summary>
        /// Carries the path from DoCreateProtectNpc to LoadProtectNpcCallback; each new request
        /// overwrites it.
        /// </summary>
        static string[] _items;
        /// <summary>
        /// Runs after the escort model loads. It attaches the follow effect, starts the stored walk
        /// and only then clears the guard.
        /// </summary>
        static void LoadProtectNpcCallback(BaseDisplay display)
        {
            EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero, true, null, null, true);
            DoMapMove(_items);
            _isChangingBody = false;
        }
        #endregion

        /// <summary>
        /// Public entry point that passes no task, so DoMapMove skips its unaccepted-main-task
        /// check.
        /// </summary>
        public static void CreateMoveTask(string[] items)
        {
            DoMapMove(items);
        }

        /// <summary>
        /// An unaccepted main task never moves. items[1] is the target map: on the current map,
        /// NeedGuideMainTask is cleared and LocalMapMove runs; on another map, CrossMapMove builds
        /// a path.
        /// </summary>
        private static void DoMapMove(string[] items, TaskVo taskVo = null)
        {
            if (taskVo != null && taskVo.SysTaskVo != null)
            {
                if (taskVo.Statu == TaskStatu.StatuUnAccept && taskVo.type == TaskType.Main)
                {
                    return;
                }
            }
            uint mapId = uint.Parse(items[1]);
            if (mapId == MapParser.Instance.MapId)
            {
                Singleton<MapMode>.Instance.NeedGuideMainTask = false;
                if (!LocalMapMove(items, taskVo)) { return; }
            }
            else
            {
                CrossMapMove(items, mapId, taskVo);
            }
        }

        /// <summary>
        /// Returns early while the new-player guide is showing. For a subtype-3 task that can be
        /// committed, it closes the shop view first. It also does nothing while the task-draw view
        /// is open. The checkLv flag is not consulted.
        /// </summary>
        public static void AutoTask(uint taskId, bool checkLv = true)
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide) return;//正在新手流程引导
            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(taskId);
            if (taskVo != null)
            {
                if (taskVo.SysTaskVo.subType == 3)
                {
                    if (taskVo.CanCommit == true)
                    {
                        //关闭商店界面
                        Singleton<ShopView>.Instance.CloseView();
                    }
                }
                if (Singleton<TaskDrawView>.Instance.IsOpened)//任务领取界面
                {
                    return;
                }
                DoTask(taskVo);
            }
        }

        /// <summary>
        /// Any previous auto-task coroutine is stopped before a new one starts, so only the latest
        /// click drives movement. If online hooking is active, it is switched off and the character
        /// is forced to its idle action before the coroutine begins.
        /// </summary>
        public static void DoTask(TaskVo vo)
        {
            if (Singleton<GuideModel>.Instance.IsShowGuide || GuideScriptManager.IsReadyRunScript) { return; }

            //领取历史翅膀奖励界面
            if (Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.IsOpened == true)
            {
                return;
            }
            m_CurrTask = vo;
            StopTask();
            if (MeVo.instance.isOnlineHook())
            {
                Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);
                MeVo.instance.Controller.ACTControler.SetImmediately("idel");
            }
            task = CoroutineManager.StartCoroutine(AutoClikTask(vo), true);
        }

        /// <summary>
        /// The task most recently passed to DoTask; it is set even when the coroutine later does
        /// nothing.
        /// </summary>
        public static TaskVo m_CurrTask;


        /// <summary>
        /// Stops and forgets the running coroutine handle, if any.
        /// </summary>
        static void StopTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }

        /// <summary>
        /// Handle of the running AutoClikTask coroutine; DoTask replaces it and StopTask clears it.
        /// </summary>
        static CoroutineTask task;

        /// <summary>
        /// Set by the "c" and "gd" branches of OnTaskClick before a guide opens, recording which
        /// task started that guide.
        /// </summary>
        public static uint guideTaskId = 0;


        /// <summary>
        /// Walks from the player to the controller, the AI and the move controller; if any link is
        /// null, the coroutine ends. OnTaskClick returns false only when a step needs movement and
        /// the character cannot move. In that case it polls every 0.3 s, up to 15 times (about 4.5
        /// s), and makes a single OnTaskClick call once movement becomes possible.
        /// </summary>
        static IEnumerator AutoClikTask(TaskVo vo)
        {
            var me = AppMap.Instance.me;
            if (me != null)
            {
                BaseControler c = me.Controller;
                if (c != null)
                {
                    AiControllerBase ai = c.AiController;
                    if (ai != null)
                    {
                        ActionControler action = ai.MeController;
                        if (action != null)
                        {
                            // This local shadows the static coroutine handle of the same name; it
                            // holds the task being clicked.
                            var task = vo;
                            if (!OnTaskClick(task, action.isCanMove()))
                            {

                                for (int i = 0; i < 15; i++)
                                {
                                    yield return new WaitForSeconds(0.3f);
                                    if (action != null)
                                    {
                                        if (action.isCanMove())
                                        {
                                            OnTaskClick(task);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Only main, weekly and silk-road tasks qualify. NPC, monster, trap, server-NPC and
        /// special traces always show the fly shoe.
        /// </summary>
        public static bool ShowFlyShoe(TaskVo taskVo)
        {
            if (taskVo.type != TaskType.Main && taskVo.type != TaskType.Week && taskVo.type != TaskType.SilkRoad)
            {
                return false;
            }
            string traceInfo = GetTraceInfo(taskVo);
            string[] items = traceInfo.Split('.');
            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    return true;
                case "gm":
                    // A long items[1] is read as an id list, and the first id decides. Example:
                    // "[201001,202001]" gives 201001, and the result is whether that id is
                    // equipment. A short value shows the shoe only when the task is finished.
                    if (items[1].Length > 10)
                    {
                        return GoodsConst.IsEquip(uint.Parse(items[1].Split('[')[1].Split(',')[0]));
                    }
                    return taskVo.Statu == TaskStatu.StatuFinished;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Does nothing during a scene change. Subtype-5 traces use the current comma-separated
        /// step, as in GetTaskDescribe. IsAutoFly chooses between FlayTo2 and FlayTo.
        /// </summary>
        public static void OnFlyToTask(TaskVo taskVo)
        {
            if (taskVo == null || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            string traceInfo = GetTraceInfo(taskVo);
            if (taskVo.SysTaskVo.subType == 5)
            {
                traceInfo = GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }
            string[] items = traceInfo.Split('.');
            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    if (IsAutoFly(taskVo, items))
                        FlayTo2(items, false);
                    else
                        FlayTo(items, false);
                    break;
                case "gm":
                    // Item-request tasks fly to a fixed NPC trace: map 10000, NPC 100115.
                    // OnTaskClick walks to the same NPC for shop purchases.
                    string[] askForItemNpcs = { "n", "10000", "100115" };
                    if (IsAutoFly(taskVo, items))
                        FlayTo2(askForItemNpcs, false);
                    else
                        FlayTo(askForItemNpcs, false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resolves a tile position and then flies, or only shows the auto-road button when
        /// justShow is true. A trace with five or more fields gives x and y directly. Otherwise
        /// only "n" and "t" are resolved through the map data; any other short trace returns
        /// without acting.
        /// </summary>
        public static void FlayTo(string[] items, bool justShow = false, TaskVo taskVo = null)
        {
            ushort x = 0;
            ushort y = 0;
            uint mapId = uint.Parse(items[1]);
            if (items.Length < 5)
            {
                if (items[0] == "n" || items[0] == "t")
                {
                    SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
                    if (mapVo == null || string.IsNullOrEmpty(mapVo.resource)) { return; }
                    // The first value of the map's resource list selects the map data that holds
                    // element positions.
                    int[][] resourcesIds = StringUtils.GetArrayStringToInt2(mapVo.resource);
                    if (resourcesIds == null || resourcesIds.Length == 0) { return; }
                    MapDataVo mapDataVo = BaseDataMgr.instance.GetMapDataVo((uint)resourcesIds[0][0]);
                    if (mapDataVo == null || mapDataVo.elements.Length == 0) { return; }
                    int id = int.Parse(items[2]);
                    if (items[0] == "n")
                    {
                        // An NPC position is the first element of itemType 4 whose id matches
                        // items[2].
                        foreach (MapElementVo eleVo in mapDataVo.elements)
                        {
                            if (eleVo.itemType == 4 && eleVo.id == id)
                            {
                                x = (ushort)eleVo.tx;
                                y = (ushort)eleVo.ty;
                                break;
                            }
                        }
                    }
                    else if (items[0] == "t")
                    {
                        // The map's memo is read as rows of [trap id, x, y]. There is no break, so
                        // the last matching row wins. If nothing matches, x and y stay 0.
                        int[][] traps = StringUtils.GetArrayStringToInt2(mapVo.memo);
                        foreach (int[] trap in traps)
                        {
                            if (trap[0] == id)
                            {
                                x = (ushort)trap[1];
                                y = (ushort)trap[2];
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                x = ushort.Parse(items[3]);
                y = ushort.Parse(items[4]);
            }
            if (justShow)
            {
                Singleton<MainBottomView>.Instance.ShowAutoRoad(mapId, x, y,true, taskVo);
            }
            else
            {
                // Flying is skipped while the player is following a team; showing the button is
                // not.
                if (MeVo.instance.CheckTeamFollowState(true))
                {
                    return;
                }

                Singleton<MapControl>.Instance.FlyToMap(mapId, x, y, true);
            }
        }

        /// <summary>
        /// Uses the same position lookup as FlayTo but always requests a flight through FlyToMap2,
        /// passing Waiting. It is skipped while the player is following a team.
        /// </summary>
        public static void FlayTo2(string[] items, bool Waiting)
        {
            ushort x = 0;
            ushort y = 0;
            uint mapId = uint.Parse(items[1]);
            if (items.Length < 5)
            {
                if (items[0] == "n" || items[0] == "t")
                {
                    SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
                    if (mapVo == null || string.IsNullOrEmpty(mapVo.resource)) { return; }
                    int[][] resourcesIds = StringUtils.GetArrayStringToInt2(mapVo.resource);
                    if (resourcesIds == null || resourcesIds.Length == 0) { return; }
                    MapDataVo mapDataVo = BaseDataMgr.instance.GetMapDataVo((uint)resourcesIds[0][0]);
                    if (mapDataVo == null || mapDataVo.elements.Length == 0) { return; }
                    int id = int.Parse(items[2]);
                    if (items[0] == "n")
                    {
                        foreach (MapElementVo eleVo in mapDataVo.elements)
                        {
                            if (eleVo.itemType == 4 && eleVo.id == id)
                            {
                                x = (ushort)eleVo.tx;
                                y = (ushort)eleVo.ty;
                                break;
                            }
                        }
                    }
                    else if (items[0] == "t")
                    {
                        int[][] traps = StringUtils.GetArrayStringToInt2(mapVo.memo);
                        foreach (int[] trap in traps)
                        {
                            if (trap[0] == id)
                            {
                                x = (ushort)trap[1];
                                y = (ushort)trap[2];
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                x = ushort.Parse(items[3]);
                y = ushort.Parse(items[4]);
            }
            if (MeVo.instance.CheckTeamFollowState(true))
            {
                return;
            }
            Singleton<MapControl>.Instance.FlyToMap2(mapId, x, y, true, Waiting);
        }

        /// <summary>
        /// Requires the target map to differ from the player's map. Beyond that, it needs either
        /// VIP 4 or above, or one of two level bands. The first band covers task ids 100035–100074
        /// at levels 26–60. The second covers config type 6 at levels 40–60. Example: task 100050
        /// at level 30 on another map gives true.
        /// </summary>
        private static bool IsAutoFly(TaskVo taskVo, string[] items)
        {
            bool v1 = (taskVo.TaskId >= 100035 && taskVo.TaskId <= 100074 && MeVo.instance.Level >= 26 && MeVo.instance.Level <= 60 && MeVo.instance.mapId != uint.Parse(items[1])) ||
                (taskVo.SysTaskVo.type == 6 && MeVo.instance.Level >= 40 && MeVo.instance.Level <= 60);
            return (v1 || MeVo.instance.vip >= 4) &&
                (MeVo.instance.mapId != uint.Parse(items[1]));
        }

        /// <summary>
        /// The return value only tells the coroutine whether to retry. It is false when a movement
        /// step meets a character that cannot move, or for "fbt" during a story. Every other path
        /// returns true, including paths that do nothing.
        /// </summary>
        private static bool OnTaskClick(TaskVo taskVo, bool isCanMove = true)
        {
            // While a scene change or team follow is active, it reports success so that
            // AutoClikTask does not retry.
            if (taskVo == null || Singleton<MapMode>.Instance.IsChangingScene) { return true; }
            if (MeVo.instance.CheckTeamFollowState(true) == true)
            {
                return true;
            }

            if (taskVo.SysTaskVo != null)
            {
                if (taskVo.Statu == TaskStatu.StatuUnAccept && taskVo.type == TaskType.Main)
                {
                    return true;
                }
            }

            //体验任务
            if (taskVo.TaskId == 281)
            {
                if (!isCanMove) {
                    return false;
                }
                UIGuideConst.openByUIGuideID(281);
                return true;
            }
            if (Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(taskVo.TaskId))
            {
                if (!isCanMove)
                {
                    return false;
                }
                Singleton<ExperienceMode>.Instance.OpenExperieItem((int)taskVo.TaskId);
                return true;
            }
            if (taskVo.TaskId == 323u)
            {
                if (!isCanMove)
                {
                    return false;
                }
                UIGuideConst.openByUIGuideID(323);
                return true;
            }

            if (taskVo.SysTaskVo == null) { return true; }
            // A change task whose body is not yet changed starts DoChangeBody and stops here.
            // ChangeBodyCallback later re-enters this method.
            if (IsChangeTask(taskVo))
            {
                if (_isChangingBody) { return true; }
                if (!MeVo.instance.ChangedBody)
                {
                    DoChangeBody(taskVo);
                    return true;
                }
            }
            // A level field of "[]" means level 1; otherwise the first value is the required
            // level. If the player is below it, the level-up panel is shown instead.
            int level = taskVo.SysTaskVo.level != "[]" ? StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0] : 1;
            if (level > MeVo.instance.Level)
            {
                Singleton<NeedLevelUpPanel>.Instance.ShowPanel(level);
                return true;
            }
            // A guild task clicked by a player with guild id 0 opens guide 7.
            if (taskVo.type == TaskType.Guild && MeVo.instance.guildId == 0)
            {
                UIGuideConst.openByUIGuideID(7);
                return true;
            }

            // auto_com is read from a fresh config lookup by task id. A task that can be committed
            // is then submitted directly, except for subtypes 3, 5 and 12, which still navigate.
            if (BaseDataMgr.instance.GetSysTaskVo(taskVo.TaskId).auto_com == true && taskVo.CanCommit && taskVo.SysTaskVo.subType != 3 && taskVo.SysTaskVo.subType != 5 && taskVo.SysTaskVo.subType != 12)
            {
                Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId);
                return true;
            }

            string traceInfo = GetTraceInfo(taskVo);
            if (taskVo.SysTaskVo.subType == 5)
            {
                traceInfo = GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }
            string[] items = traceInfo.Split('.');

            // Half AI is switched off before any new navigation; the "m" arrival callbacks switch
            // it back on.
            MeVo.instance.Controller.AiController.SetHalfAi(false);

            switch (items[0])
            {
                case "n":
                case "m":
                case "t":
                case "tznpc":
                case "ts":
                    if (!isCanMove)
                        return false;
                    // First shows the auto-road button. When auto-fly applies, it queues a waiting
                    // flight. It then starts the walk regardless, so movement begins even if the
                    // flight is not taken.
                    FlayTo(items, true, taskVo);//显示自动飞行按钮
                    if (IsAutoFly(taskVo, items))
                        FlayTo2(items, true);//等待自动飞行

                    DoMapMove(items, taskVo);//真正的移动
                    // A kill-monster trace with coordinates also registers the monster target at
                    // (items[3], 0, items[4]) for the AI.
                    if (items.Length >= 5)
                    {
                        if (items[0] == "m")
                        {
                            MeVo.instance.Controller.AiController.SetTaskMonster(new TaskMonsterVo(taskVo.TaskId, uint.Parse(items[2]), new Vector3(float.Parse(items[3]), 0, float.Parse(items[4]))));
                        }
                    }
                    break;
                case "fbjq":
                    if (!isCanMove)
                        return false;
                    // Enters the map whose id is in items[1], unless a scene change is already
                    // running.
                    uint expMapId = uint.Parse(items[1]);
                    if (!Singleton<MapMode>.Instance.IsChangingScene)
                        Singleton<MapMode>.Instance.changeScene(expMapId);
                    break;
                case "protect":
                    if (!isCanMove)
                        return false;
                    // Example: "protect.5.10001.100101" gives escort id 5 and, after the rewrite,
                    // "n.10001.100101". That trace reaches NPC 100101 on map 10001.
                    uint protectNpcId = uint.Parse(items[1]);
                    traceInfo = Regex.Replace(traceInfo, @"protect\.[0-9]+", "n");
                    items = traceInfo.Split('.');
                    DoCreateProtectNpc(items, traceInfo, protectNpcId);
                    break;
                case "fb":
                    // This case does not check isCanMove; it sets the guide flag and opens the
                    // copy whose id is in items[1].
                    Singleton<MapMode>.Instance.NeedGuideMainTask = true;//新手引导用新手标识
                    uint copyId = uint.Parse(items[1]);
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(copyId, false, true);
                    break;
                case "fbt":
                    if (!isCanMove)
                        return false;
                    // During a story, it returns false so that the coroutine retries later.
                    if (MapMode.InStory)
                    {
                        return false;
                    }
                    uint copyTeamid = uint.Parse(items[1]);
                    Singleton<MapMode>.Instance.changeScene(copyTeamid);
                    break;
                case "hd":
                    UIGuideConst.openByUIGuideID(int.Parse(items[1]));
                    break;
                case "qh":
                    Singleton<AlchemyView>.Instance.OpenStrengthenView(int.Parse(items[1]));
                    break;
                case "zs":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_600"));
                    break;
                case "sd":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_700"));
                    break;
                case "sh":
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.QIUXUN);
                    break;
                case "pfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.VIP);
                    break;                  
                case "jfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.TEAM);
                    break;
                case "kfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.ELITE);
                    break;
                case "cj":
                    UIGuideConst.openByUIGuideID(11);
                    break;
                case "c":
                    guideTaskId = taskVo.TaskId;
                    UIGuideConst.openByUIGuideID(int.Parse(items[1]));
                    break;
                case "gd":
                    // The guide script does not start while the new-items alert is open; the click
                    // still counts as handled.
                    if(Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                    {
                        break;
                    }
                    guideTaskId = taskVo.TaskId;
                    GuideScriptManager.Instance.BeginScript(int.Parse(items[1]));
                    break;
                case "gm":
                    // Picks the item id per job, as in GetFindGoodsTaskDescribe. When the
                    // product's guide_to has more than one value and starts with 155, the shop is
                    // preloaded with the item and count, and the player walks to NPC 100115. Every
                    // other case opens the where-to-get view. The count is parsed as a byte, so it
                    // must be between 0 and 255.
                    int[] ids = StringUtils.GetStringToInt(items[1]);

                    int job = 0;
                    if (ids.Length > 1)
                    {
                        job += MeVo.instance.job - 1;
                    }
                    uint itemId = (uint)ids[job];
                    SysGuideProduct vo = BaseDataMgr.instance.GetDataById<SysGuideProduct>(itemId);
                    if (vo != null)
                    {
                        int[] type_vs = StringUtils.GetArrayStringToInt(vo.guide_to);
                        if (type_vs.Length > 1) {
                            if (type_vs[0] == 155)
                            {
                                Singleton<ShopView>.Instance.BuyItem = itemId;
                                Singleton<ShopView>.Instance.BuyCount = byte.Parse(items[2]);
                                AutoRoad.intance.MoveToNpc(100115, true);
                            }
                            else
                            {
                                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                            }
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                        }
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                    }
                    break;
                case "sr":
                    Singleton<SilkRoadControl>.Instance.GetInfo(MeVo.instance.Id, 1);
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Comparison for sorting: a lower weight sorts first.
        /// </summary>
        public static int TaskListSort(TaskVo vo, TaskVo vo2)
        {
            return GetTaskWeight(vo) - GetTaskWeight(vo2);
        }

        /// <summary>
        /// Weight is the task's order, with 50 subtracted to lift tasks in progress. Task 323
        /// always uses its raw order. Daily tasks get the bonus when ExperienceMode.Infos holds
        /// their id. Other non-main, non-branch tasks get it when accepted or finished, and are
        /// added once to takingList. Example: a weekly task with order 120 that is accepted weighs
        /// 70 and sorts ahead of an unaccepted one with order 100.
        /// </summary>
        public static int GetTaskWeight(TaskVo vo) 
        {
            if (vo.TaskId == 323u)
            {
                return (int)vo.order;
            }
            if (Singleton<TaskModel>.Instance.dailyTaskIdList.Contains(vo.TaskId))
            {
                taskWeight = (int)vo.order;
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(vo.TaskId))
                {
                    taskWeight -= 50;
                    if(!Singleton<TaskModel>.Instance.takingList.Contains(vo))
                        Singleton<TaskModel>.Instance.takingList.Add(vo);
                }
                return taskWeight;
            }
            if (!vo.IsZhiXian && vo.type != TaskType.Main)
            {
                taskWeight = (int)vo.order;
                if (vo.Statu == TaskStatu.StatuAccepted || vo.Statu == TaskStatu.StatuFinished)
                {
                    taskWeight -= 50;
                    if (!Singleton<TaskModel>.Instance.takingList.Contains(vo))
                        Singleton<TaskModel>.Instance.takingList.Add(vo);
                }
                return taskWeight;
            }
            return (int)vo.order;
        }

    }
}
