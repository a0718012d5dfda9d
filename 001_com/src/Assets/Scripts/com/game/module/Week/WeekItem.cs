/*
 * Fills one row of a weekly activity timetable. Init wraps each child of the row's GameObject in
 * an Item, and SetInfo then fills those Items with a start-time label followed by seven per-day
 * strings. It also flags today's cell and whether this row is the slot currently running. Server
 * time is read once and cached in static fields that all rows share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Week
{
    class WeekItem
    {
        GameObject go;
        List<Item> list = new List<Item>();

        /// <summary>
        /// Static and shared by every WeekItem: the first SetInfo call fills dt, day and time from
        /// server time, and no shown code resets dt, so later rows and later calls compare against
        /// that first reading.
        /// </summary>
        public static DateTime dt = DateTime.MinValue;
        static int time = 0;
        static DayOfWeek day = DayOfWeek.Monday;

        public void Init(GameObject go)
        {
            this.go = go;
            list.Clear();
            foreach (Transform trans in go.transform)
            {
                Item item = new Item();
                item.Init(trans.gameObject);
                list.Add(item);
            }
        }

        public void SetInfo(global::com.game.data.SysWeekActivityVo vo, byte index, global::com.game.data.SysWeekActivityVo nextVo)
        {
            if (dt == DateTime.MinValue)
            {
                dt = global::com.game.utils.TimeUtil.GetTime(global::com.game.module.SystemData.ServerTime.Instance.Timestamp);
                day = dt.DayOfWeek;
                // Seconds since midnight; for example, 10:30:15 gives 10*3600 + 30*60 + 15 =
                // 37815.
                time = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
            }

            // b is true when the cached time lies in [vo.id, nextVo.id), with vo.id read as
            // seconds since midnight. For example, vo.id 36000 and nextVo.id 43200 with time 39600
            // gives true. The last row (nextVo null) stays active from vo.id onward.
            bool b = false;
            if (time >= vo.id)
            {
                if (nextVo == null || nextVo.id > time)
                {
                    b = true;
                }
            }

            string[] strs = new string[] {
                global::com.game.utils.TimeUtil.GetTimeDdHhmm((int)vo.id),
                vo.monday,
                vo.tuesday,
                vo.wednesday,
                vo.thursday,
                vo.friday,
                vo.saturday,
                vo.sunday
            };

            // Index 0 is padding so that days lines up with strs; the time label at index 0 is
            // never marked as today because of the i != 0 test.
            DayOfWeek[] days = new DayOfWeek[] {
                DayOfWeek.Monday,
                DayOfWeek.Monday,
                DayOfWeek.Tuesday,
                DayOfWeek.Wednesday,
                DayOfWeek.Thursday,
                DayOfWeek.Friday,
                DayOfWeek.Saturday,
                DayOfWeek.Sunday
            };

            // Indexes list up to 7, so the row's GameObject needs at least eight children or this
            // throws.
            for (int i = 0; i < strs.Length; i++)
            {
                list[i].SetInfo(strs[i], index, i != 0 && days[i] == day,b);
            }
        }

        public void SetActive(bool value)
        {
            if (go != null)
            {
                go.SetActive(value);
            }
        }
    }
}
