/*
 * Holds wild boss state that WildBossControl fills from server messages, and raises update codes
 * for views. It also works out each boss's next spawn time from its configured time array, read as
 * start hour, end hour and interval in minutes. That next spawn time drives a countdown string, an
 * HH:mm string and the ShowTips check. ShowTips reports when any group-1 boss spawns within three
 * minutes, and it clears the follow-click flags while no spawn is near.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using System;
using com.game.utils;
using com.game.module.SystemData;
using com.game.manager;
using com.game.module.ResourceFight;
using Com.Game.Module.Boss;
using Assets.Scripts.com.game.module.WaBao;
using Proto;

namespace com.game.module.WildBoss
{
    public class WildBossMode : BaseMode<WildBossMode>
    {
        public const int UPDATE_INFO_LIST = 1000;
        public const int UPDATE_HURT_RATE = 1001;
        public const int UPDATE_ROLE_NUM = 1002;
        public const int UPDATE_BOSS_STATE = 1003;
        public const int UPDATE_TARGET_STATE = 1006;
        public const int UPDATE_FIELD_BOSS_FOLLOW_LIST = 1007;
        public const int UPDATE_FIELD_BOSS_FOLLOW = 1008;
        public const int UPDATE_FIELD_BOSS_BORN = 1009;

        /// <summary>
        /// Boss key to state value, cleared and refilled on every status message.
        /// </summary>
        public Dictionary<uint, uint> bossStateDic = new Dictionary<uint,uint>();
        public string bossTargetName = String.Empty;
        /// <summary>
        /// Null until the first info list message arrives, and sorted by difficulty.
        /// </summary>
        public List<PFieldBoss> infoList;

        public bool isShowIcon;
        public bool isOnClick = false; //是否手动点击过关注按钮
        public bool isViewOnClick = false;//是否手动点击了UI上的关注按钮

        /// <summary>
        /// Null until the follow list message sets it; UpdateFieldBossFollowMsg adds to and removes
        /// from it in place.
        /// </summary>
        public List<ushort> FieldBossFollowList;

        private List<SysWildBossVo> bossVOList;

        /// <summary>
        /// Steps through spawn slots from the start hour in interval steps until one lies after the
        /// current minute or past the end hour. For time {10,22,30} at 10:40, slots 10:30 and then
        /// 11:00 are tried, giving 11:00 and a countdown of about 20 minutes. Because this is a
        /// do-while, the start-hour slot itself is never returned.
        /// </summary>
        public string GetDownCountStr(SysWildBossVo WildBossVo)
        {
            if (WildBossVo == null)
            {
                return null;
            }

            int[] timeParms = WildBossVo.time;
            DateTime time = TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);

            int h = 0, m = 0;
            int sum = 0;
            do
            {
                sum += timeParms[2];
                h = timeParms[0] + sum / 60;
                m = sum % 60;
            } while (h <= timeParms[1] && (h * 60 + m <= time.Hour * 60 + time.Minute));

            // Past the end hour, h is set to 0 so the target becomes the next day at the start
            // hour, using the minute m from the last step.
            if (h >= timeParms[1])
            {
                h = 0;
            }
            DateTime dt;
            if (h == 24)
            {
                // DateTime rejects hour 24, so 24:00 is built as 23:00 plus one hour.
                dt = new DateTime(time.Year, time.Month, time.Day, 23, 0, 0);
                dt = dt.AddHours(1);
            }
            else if (h == 0)
            {
                dt = new DateTime(time.Year, time.Month, time.Day, timeParms[0], m, 0);
                dt = dt.AddDays(1);
            }
            else
            {
                dt = new DateTime(time.Year, time.Month, time.Day, h, m, 0);
            }
            TimeSpan offSet = dt - time;
            // Hours ignores whole days, so an offset of 1 day 0 h 5 min still takes this
            // minutes-and-seconds form.
            if (offSet.Hours == 0)
            {
                return offSet.Minutes + LanguageManager.GetWord("WildBossMode_100") + offSet.Seconds + LanguageManager.GetWord("WildBossMode_200");
            }

            return offSet.Hours + LanguageManager.GetWord("WildBossMode_300") + offSet.Minutes + LanguageManager.GetWord("WildBossMode_400") + offSet.Seconds + LanguageManager.GetWord("WildBossMode_500");
        }

        /// <summary>
        /// Same slot search as GetDownCountStr but as a while loop, so the start slot itself can be
        /// chosen. For {10,22,30} at 09:15 the loop never runs and the result is "10:00". Returns
        /// the zero-padded HH:mm of the next spawn.
        /// </summary>
        public string GetDownCountSpecificStr(SysWildBossVo WildBossVo)
        {
            if (WildBossVo == null)
            {
                return null;
            }

            int[] timeParms = WildBossVo.time;
            DateTime time = TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);

            int h = timeParms[0], m = 0;
            int sum = 0;
            while (h <= timeParms[1] && (h * 60 + m <= time.Hour * 60 + time.Minute))
            {
                sum += timeParms[2];
                h = timeParms[0] + sum / 60;
                m = sum % 60;
            }

            if (h >= timeParms[1])
            {
                h = 0;
            }
            DateTime dt;
            if (h == 24)
            {
                dt = new DateTime(time.Year, time.Month, time.Day, 23, 0, 0);
                dt = dt.AddHours(1);
            }
            else if (h == 0)
            {
                dt = new DateTime(time.Year, time.Month, time.Day, timeParms[0], m, 0);
                dt = dt.AddDays(1);
            }
            else
            {
                dt = new DateTime(time.Year, time.Month, time.Day, h, m, 0);
            }

            return ((dt.Hour < 10) ? ("0" + dt.Hour) : dt.Hour.ToString()) + ":" + ((dt.Minute < 10) ? ("0" + dt.Minute) : dt.Minute.ToString());
        }

        internal void updateBossTargetName(string name)
        {
            this.bossTargetName = name;
            DataUpdateWithParam(WildBossMode.UPDATE_TARGET_STATE, this.bossTargetName);
        }

        /// <summary>
        /// Returns false unless the wild boss panel is open for the player's level. Otherwise it
        /// checks every group-1 boss with the same next-spawn calculation as GetDownCountStr and
        /// returns true for the first one less than three minutes away.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (!OpenLevelLimitManager.CheckOpenState(Singleton<Com.Game.Module.Boss.WildBossNewView>.Instance.panelID, false))
                {
                    return false;
                }

                // bossVOList is refilled from config on every read of this property.
                bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => { return o.group == 1; });

                for (int i = 0; i < bossVOList.Count; i++)
                {
                    int[] timeParms = bossVOList[i].time;
                    DateTime time = TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);

                    int h = 0, m = 0;
                    int sum = 0;
                    do
                    {
                        sum += timeParms[2];
                        h = timeParms[0] + sum / 60;
                        m = sum % 60;
                    } while (h <= timeParms[1] && (h * 60 + m <= time.Hour * 60 + time.Minute));

                    if (h >= timeParms[1])
                    {
                        h = 0;
                    }
                    DateTime dt;
                    if (h == 24)
                    {
                        dt = new DateTime(time.Year, time.Month, time.Day, 23, 0, 0);
                        dt = dt.AddHours(1);
                    }
                    else if (h == 0)
                    {
                        dt = new DateTime(time.Year, time.Month, time.Day, timeParms[0], m, 0);
                        dt = dt.AddDays(1);
                    }
                    else
                    {
                        dt = new DateTime(time.Year, time.Month, time.Day, h, m, 0);
                    }
                    TimeSpan offSet = dt - time;

                    // Only the Minutes component is tested, so an offset of 1 h 2 min leaves the
                    // flags untouched, while 0 h 10 min clears them.
                    if (offSet.Minutes >= 3)
                    {
                        isOnClick = false;
                        isViewOnClick = false;
                    }

                    if (offSet.Hours == 0 && offSet.Minutes < 3)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void UpdateFieldBossFollowListMsg(List<ushort> list)
        {
            FieldBossFollowList = list;
        }

        /// <summary>
        /// Requires the follow list message to have arrived first, because FieldBossFollowList is
        /// otherwise null. Type 1 adds the id with no duplicate check; any other type removes one
        /// occurrence.
        /// </summary>
        public void UpdateFieldBossFollowMsg(FieldBossFollowMsg_58_8 msg)
        {
            if (msg.type == 1)
            {
                FieldBossFollowList.Add(msg.id);
            }
            else
            {
                if (FieldBossFollowList.Contains(msg.id))
                {
                    FieldBossFollowList.Remove(msg.id);
                }
            }
            DataUpdateWithParam(UPDATE_FIELD_BOSS_FOLLOW, msg);
        }

        public void UpdateFieldBossBornNotifyMsg(List<ushort> list)
        {
            DataUpdateWithParam(UPDATE_FIELD_BOSS_BORN, list);
        }
    }
}
