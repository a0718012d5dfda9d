/*
 * Keeps client-side state for several timed map activities (resource rob, treasure rob, crystal
 * doubling and sky-drop items). Each handler takes one server message and updates that state.
 * Every open flag is combined with an OpenLevelLimitManager check when read, so an activity counts
 * as open only when the server has started it and the level gate also passes. Handlers notify
 * listeners through DataUpdate or DataUpdateWithParam using the UPDATE_* codes. They also forward
 * button visibility to ExperienceMode under the same numeric ids the gate checks use. AutoMove
 * walks the player toward the nearest eligible trap on map 10000 through AutoRoad.
 */
using System.Collections.Generic;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.ResourceFight
{
    internal class ResourceFightMode : BaseMode<ResourceFightMode>
    {
        private bool _IsResoureRobOpen;
        private bool _IsTreasureRobOpen;
        private bool _IsCrystalOpen;
        private bool isSkyDropItemOpen = false;
        /// <summary>
        /// Reads true only when both the server-set flag and the level gate hold; the private
        /// setter writes just the flag, so the gate is checked again on every read.
        /// </summary>
        public bool IsResoureRobOpen
        {
            get { return _IsResoureRobOpen && OpenLevelLimitManager.CheckOpenState(171); }
            private set { _IsResoureRobOpen = value; }
        }

        public bool IsTreasureRobOpen
        {
            get { return _IsTreasureRobOpen && OpenLevelLimitManager.CheckOpenState(174); }
            private set { _IsTreasureRobOpen = value; }
        }

        public bool IsCrystalOpen
        {
            get { return _IsCrystalOpen && OpenLevelLimitManager.CheckOpenState(178); }
            private set { _IsCrystalOpen = value; }
        }

        /// <summary>
        /// Has no setter; UpdateSkyDropItem writes the backing field directly, and OnReConnect
        /// leaves it unchanged.
        /// </summary>
        public bool IsSkyDropItemOpen
        {
            get { return isSkyDropItemOpen && OpenLevelLimitManager.CheckOpenState(179); }
        }

        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell info, draw result, item state and
        /// crystal count updates apart.
        /// </summary>
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_DRAW = 1;
        public const byte UPDATE_STATE = 2;
        public const byte UPDATE_CRYSTAL = 3;

        /// <summary>
        /// Remaining draw count, set from the info message and then replaced by each draw reply;
        /// HasCount tests it.
        /// </summary>
        byte count = 0;
        public DrawType drawType = 0;
        public byte CrystalCount = 0;

        byte _leftTime;
        public byte LeftTime
        {
            get { return _leftTime; }
            private set { _leftTime = value; }
        }

        PResourceRob _infoVo;

        public PResourceRob InfoVo
        {
            get { return _infoVo; }
            private set { _infoVo = value; }
        }

        /// <summary>
        /// Only the first element is used, so an empty list throws; the draw count is reset from it
        /// before listeners are told.
        /// </summary>
        internal void UpdateInfo(List<PResourceRob> list)
        {
            InfoVo = list[0];
            count = InfoVo.count;
            DataUpdate(UPDATE_INFO);
        }

        public bool HasCrystalCount()
        {
            return CrystalCount > 0;
        }

        /// <summary>
        /// For resource draws, every needed resource with a positive num is lowered by one locally,
        /// never below zero; money draws leave InfoVo untouched. InfoVo is read here, so UpdateInfo
        /// must have run first.
        /// </summary>
        internal void UpdateDraw(List<PGoodsSimple> list, byte count)
        {
            this.count = count;
            if (drawType == DrawType.Resource)
            {
                foreach (var info in InfoVo.needResource)
                {
                    if (info.num > 0)
                        info.num--;
                }
            }
            DataUpdateWithParam(UPDATE_DRAW, list);
        }

        public bool HasCount()
        {
            return count > 0;
        }

        /// <summary>
        /// True when no needed resource has num at or below zero; for example nums 2 and 1 give
        /// true, and after one resource draw they become 1 and 0, giving false.
        /// </summary>
        public bool HasAllItem()
        {
            return InfoVo.needResource.Find((e) =>
            {
                return e.num <= 0;
            }) == null;
        }

        byte _treasureRobID;

        public byte TreasureRobID
        {
            get { return _treasureRobID; }
            private set { _treasureRobID = value; }
        }

        /// <summary>
        /// Type 1 opens the resource rob; any other type opens the treasure rob and records its id.
        /// The button event reads the gated property, so an activity started below the level gate
        /// still reports false.
        /// </summary>
        public void OnResourceRobStart(ResourceRobStartMsg_80_10 msg)
        {
            if (msg.type == 1)
            {
                IsResoureRobOpen = true;
                UpdateActBtnState(171, IsResoureRobOpen);
            }
            else
            {
                IsTreasureRobOpen = true;
                TreasureRobID = msg.id;
                UpdateActBtnState(174, IsTreasureRobOpen);
            }

        }

        /// <summary>
        /// Any type other than 1 closes the treasure rob; TreasureRobID keeps its last value.
        /// </summary>
        public void OnResourceRobStop(ResourceRobStopMsg_80_11 msg)
        {
            if (msg.type == 1)
            {
                IsResoureRobOpen = false;
                UpdateActBtnState(171, false);
            }
            else
            {
                IsTreasureRobOpen = false;
                UpdateActBtnState(174, false);
            }
        }

        /// <summary>
        /// State 1 opens crystal doubling; any other value closes it.
        /// </summary>
        public void OnCrystalOpen(ResourceRobCrystalDoubleMsg_80_7 msg)
        {
            IsCrystalOpen = (msg.state == 1);
            UpdateActBtnState(178, IsCrystalOpen);
        }

        /// <summary>
        /// Only the first state entry is forwarded, so an empty state collection throws.
        /// </summary>
        public void OnResourceRobItemState(ResourceRobItemStateMsg_80_4 msg)
        {
            DataUpdateWithParam(UPDATE_STATE, msg.state[0]);
        }

        public void OnCrystal(ResourceRobCrystalCountMsg_80_6 msg)
        {
            CrystalCount = msg.count;
            DataUpdateWithParam(UPDATE_CRYSTAL, msg);
        }

        /// <summary>
        /// Event code 1 on ExperienceMode carries the activity id and the visibility of its button.
        /// </summary>
        void UpdateActBtnState(int type, bool isShow)
        {
            Singleton<Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new Experience.ExperienceActBtnUpdateEvent(type, isShow));
        }

        /// <summary>
        /// Clears only the three server flags; sky-drop state, counts and InfoVo stay as they are
        /// until new messages arrive.
        /// </summary>
        public void OnReConnect()
        {
            _IsResoureRobOpen = false;
            _IsCrystalOpen = false;
            _IsTreasureRobOpen = false;
        }

        /// <summary>
        /// time holds the realtimeSinceStartup moment the sky-drop activity ends; times holds the
        /// remaining collect count.
        /// </summary>
        float time = 0;
        int times;
        public float Timer { get { return time; } }
        public int Times { get { return times; } }

        internal void UpdateSkyDropItem(ResourceRobTreasureActivityMsg_80_12 msg)
        {
            // msg.state is added to realtime seconds; for example state 30 at realtime 100 gives
            // Timer 130, and any positive value opens the activity.
            time = msg.state + Time.realtimeSinceStartup;
            isSkyDropItemOpen = msg.state > 0;
            // On map 10000 the battle view is opened; the remaining collect count is then
            // requested, and its reply arrives through UpdateSkyDropItemTimes.
            if (IsSkyDropItemOpen)
            {
                if(MeVo.instance.mapId == 10000u)
                {
                    Singleton<BattleView>.Instance.OpenView();
                }
                Singleton<ResourceFightControl>.Instance.GetSkyDropItemTimes();
            }
            else
            {
                // The battle view is closed only when no convoy is running, so a running convoy
                // keeps it open.
                if (!Singleton<Convoy.ConvoyMode>.Instance.IsConvoying && !IsSkyDropItemOpen && MeVo.instance.mapId == 10000u)
                {
                    Singleton<BattleView>.Instance.CloseView();
                }
            }
            Singleton<Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new Experience.ExperienceActBtnUpdateEvent(179, IsSkyDropItemOpen));
        }

        internal void UpdateSkyDropItemTimes(ResourceRobTreasureActivityCountMsg_80_13 msg)
        {
            times = msg.count;
        }

        /// <summary>
        /// Requires the gated open flag and at least one remaining collect.
        /// </summary>
        public bool CanCollectSkyDropItem()
        {
            if (IsSkyDropItemOpen && Times > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Last trap chosen by AutoMove; while CollectMode reports collecting, this trap is left
        /// out of TrapList so the next pick goes elsewhere.
        /// </summary>
        private TrapDisplay Trap;
        private List<TrapDisplay> _trapList = new List<TrapDisplay>();
        /// <summary>
        /// Rebuilds one shared list on each call and skips traps with Id below 100; the same list
        /// object is returned every time, so a caller's copy changes on the next call.
        /// </summary>
        private List<TrapDisplay> TrapList() //可开启的宝箱列表
        {
            _trapList.Clear();
            foreach (var info in AppMap.Instance.trapList)
            {
                if ((info as BaseDisplay).GetVo().Id < 100)
                {
                    continue;
                }
                else
                {
                    if (Singleton<CollectMode>.Instance.isCollect && Trap != null && Trap.GetVo().Id == info.GetVo().Id)
                    {
                        continue;
                    }
                    _trapList.Add(info);
                }
            }
            return _trapList;
        }
        /// <summary>
        /// With two or more traps, the one nearest the player's controller wins, and ties keep the
        /// lower index; for example distances 5, 3, 3 pick index 1. With one trap, that trap is
        /// taken directly. Either way the route targets map 10000 at 91,121 with the trap id as
        /// target, and Trap remembers the choice.
        /// </summary>
        public void AutoMove()
        {
            if (TrapList() != null && TrapList().Count >= 2)
            {
                var j = 0;
                var minFloat = Vector3.Distance(AppMap.Instance.me.Controller.transform.position, TrapList()[0].GoBase.transform.position);
                for (int i = 1; i < TrapList().Count; i++)
                {
                    if (minFloat > Vector3.Distance(AppMap.Instance.me.Controller.transform.position, TrapList()[i].GoBase.transform.position))
                    {
                        minFloat = Vector3.Distance(AppMap.Instance.me.Controller.transform.position, TrapList()[i].GoBase.transform.position);
                        j = i;
                    }
                }
                RunPathVo m_currentRoad = new RunPathVo(10000u, 91f, 121f, TrapList()[j].GetVo().Id.ToString(), "t", 1, true);
                AutoRoad.intance.moveTo(m_currentRoad);
                Trap = TrapList()[j];
            }
            else if (TrapList() != null && TrapList().Count == 1)
            {
                RunPathVo m_currentRoad = new RunPathVo(10000u, 91f, 121f, TrapList()[0].GetVo().Id.ToString(), "t", 1, true);
                AutoRoad.intance.moveTo(m_currentRoad);
                Trap = TrapList()[0];
            }
            else
            {
                // With no trap, the player walks to the fixed point with an empty target; on
                // arrival AutoMove runs again if traps have appeared by then.
                RunPathVo m_currentRoad = new RunPathVo(10000u, 91f, 121f, string.Empty, "t", 1, true);
                AutoRoad.intance.moveTo(m_currentRoad, (a) =>
                {
                    if (TrapList().Count > 0)
                    {
                        AutoMove();
                    }
                });
            }
        }
        /// <summary>
        /// Money takes the value 2; drawType starts at 0, which matches neither member until it is
        /// set.
        /// </summary>
        public enum DrawType
        {
            Resource = 1,
            Money
        }
    }

}
