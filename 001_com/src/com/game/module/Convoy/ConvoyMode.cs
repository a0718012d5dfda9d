/*
 * Holds the client's convoy state, which server messages fill and ConvoyView and other UI read
 * through the getters. Each Update method copies fields into properties and then raises DataUpdate
 * with one of the UPDATE_ codes, so listeners know which part changed. UpdateInfo also opens or
 * closes BattleView, UpdateConvoyStart sends the player along an auto-path, and UpdateRobData
 * hands rob data to ElfMgr before refreshing the matching elf display.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;
using com.game.module.SystemData;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.battle;
using com.game;
using com.game.module.map;
using com.game.module.ResourceFight;
using Com.Game.Utils;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using com.game.module.effect;
using com.game.module.fight.vo;
using Com.Game.Module.Role;
using com.game.module.Experience;
using com.game.Public.Rules;
using com.game.module.Chat;
using com.game.module.fight;
using com.u3d.bases.debug;
using com.game.sound;
using Com.Game.Module;
using Random = UnityEngine.Random;

namespace com.game.module.Convoy
{
    class ConvoyMode : BaseMode<ConvoyMode>
    {
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_DOUBLE_STATE = 1;
        public const byte UPDATE_FREE_TIMES = 2;
        public const byte UPDATE_ELF = 3;
        public const byte UPDATE_CONVOY_TIMES = 4;
        public const byte UPDATE_ROB_TIMES = 5;
        public const byte UPDATE_MY_ELF_HP = 6;
        public const byte UPDATE_CONVOY_START = 7;

        //是否运送中
        public bool IsConvoying { get; private set; }
        //运送剩余时间
        public uint TimeLeft { get; private set; }
        //运送结束时间
        public uint TimeEnd { get; private set; }
        //剩余免费刷新次数
        public byte FreeTimes { get; private set; }
        //剩余运送次数
        public byte ConvoyTimesLeft { get; private set; }
        //剩余劫持次数
        public byte RobTimesLeft { get; private set; }
        //精灵类型
        public byte Elf { get; private set; }
        //双倍状态
        public bool IsDouble { get; private set; }

        /// <summary>
        /// Absolute Time.realtimeSinceStartup value at which the double state set by
        /// UpdateDoubleState ends; Timer exposes it.
        /// </summary>
        private float time;

        public const byte ROB_TIME_MAX = 3;

        public ulong MyElfLastHp;

        public static string DOUBLE_TIME = LanguageManager.GetWord("ConvoyMode_100");

        public ConvoyMode()
        {

        }

        public float Timer
        {
            get { return time; }
        }

        internal void UpdateInfo(ConvoyInfoMsg_85_1 msg)
        {
            IsConvoying = (msg.state == 1);
            TimeLeft = msg.restTime;
            // TimeEnd is an absolute server timestamp, so it stays valid however late it is read:
            // with Timestamp 1000 and restTime 300 it becomes 1300.
            TimeEnd = (uint)ServerTime.Instance.Timestamp + TimeLeft;
            FreeTimes = msg.freeTimes;
            ConvoyTimesLeft = msg.restConvoyTimes;
            RobTimesLeft = msg.restRobTimes;
            Elf = msg.fairy;

            // While convoying the battle view is opened; otherwise it is closed only on maps of
            // type 1 or wild-boss maps when the sky-drop item is not open, and left as it is
            // anywhere else.
            if (IsConvoying)
                Singleton<BattleView>.Instance.OpenView();
            else if ((Singleton<MapControl>.Instance.CurMapVo.type == 1 || MapParser.Instance.IsWildBoss) && !Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen)
                Singleton<BattleView>.Instance.CloseView();

            DataUpdate(UPDATE_INFO);
        }

        internal void UpdateDoubleState(ushort state)
        {
            // Double state applies only when open check 181 passes, the same id ConvoyView uses as
            // panelID; otherwise it is forced off and time keeps its old value.
            if (OpenLevelLimitManager.CheckOpenState(181, false))
            {
                IsDouble = state > 0;
                // state is added to realtime seconds: state 600 at realtime 50 gives time 650.
                time = state + Time.realtimeSinceStartup;
            }
            else
            {
                this.IsDouble = false;
            }

            DataUpdate(UPDATE_DOUBLE_STATE);

            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(181, this.IsDouble));
        }

        internal void UpdateRefreshElf(ConvoyRefreshFairyMsg_85_3 msg)
        {
            FreeTimes = msg.freeTimes;
            Elf = msg.fairy;

            // Two codes are raised for the two changed fields; ConvoyView takes no action on
            // either.
            DataUpdate(UPDATE_FREE_TIMES);
            DataUpdate(UPDATE_ELF);
        }

        public uint[] GetRefreshCost()
        {
            // Cost comes from the ConvoyVo row keyed by the current Elf; when no row exists a
            // fixed two-element pair is returned instead.
            ConvoyVo vo = BaseDataMgr.instance.GetDataById<ConvoyVo>((uint)Elf);
            if (vo == null)
                return new uint[2] { (uint)100079, 1 };

            return vo.cost;
        }

        internal void UpdateConvoyStart(byte times)
        {
            ConvoyTimesLeft = times;

            // ConvoyView refreshes its times label on UPDATE_CONVOY_TIMES before
            // UPDATE_CONVOY_START closes it, and only after both does AutoMove start the path.
            DataUpdate(UPDATE_CONVOY_TIMES);
            DataUpdate(UPDATE_CONVOY_START);

            AutoMove();
        }

        public void AutoMove()
        {
            int sceneId = 10004;
            float x = 0, y = 0;
            int areaId = 103002;

            autoroad.RunPathVo vo = new autoroad.RunPathVo((uint)sceneId, x, y, areaId.ToString(), "n", 1, false);
            autoroad.AutoRoad.intance.moveTo(vo, null, false);
        }

        internal void UpdateElf(byte elf)
        {
            Elf = elf;

            DataUpdate(UPDATE_ELF);
        }

        public void UpdateRobData(ulong Id, List<ulong> robRoles, byte times)
        {
            //只更新数据
            Singleton<ElfMgr>.Instance.SetData(Id, robRoles, times);

            // ElfMgr is updated for any role, but the rob-times event is raised only for the local
            // player's data.
            if (Id == MeVo.instance.Id)
            {
                DataUpdate(UPDATE_ROB_TIMES);
            }

            ElfVo myElf = Singleton<ElfMgr>.Instance.GetElfVo(MeVo.instance.Id);
            // Looks up the elf display registered under the role id's string with type 702; when
            // none is shown, only the stored data changes.
            ElfDisplay display = AppMap.Instance.GetDisplay(Id.ToString(), 702) as ElfDisplay;
            if (display != null)
            {
                display.UpdateGoodsNum();
            }
        }
    }
}
