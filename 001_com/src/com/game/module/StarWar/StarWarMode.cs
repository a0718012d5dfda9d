/*
 * Holds star war activity state and tells listeners about changes through DataUpdateWithParam with
 * the UPDATE_* codes. OnState turns a remaining time in seconds into an end time, from which
 * IsStart is computed. OnTask replaces the task list, UpdateTask merges changes by taskId, and
 * both sort by taskId before notifying. OnShowMessage only forwards its message.
 */
using com.game.module.Experience;
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace com.game.module.StarWar
{
    [Hotfix]
    internal class StarWarMode : BaseMode<StarWarMode>
    {
        public const byte UPDATE_START = 1;
        public const byte UPDATE_TASK = 2;
        public const byte UPDATE_MESSAGE = 3;

        float endTime;
        /// <summary>
        /// Uses realtimeSinceStartup, so game time scaling does not affect it: OnState(300) at 100s
        /// sets the end to 400 and IsStart holds until then, while OnState(0) ends the activity at
        /// once.
        /// </summary>
        public bool IsStart { get { return endTime > Time.realtimeSinceStartup; } }

        public float EndTime { get { return endTime; } private set { endTime = value; } }
        public void OnState(UInt16 time)
        {
            EndTime = Time.realtimeSinceStartup + time; // 减少的活动倒计时;
            // 活动图标倒计时;
            ExperienceMode.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(279, IsStart));
            // 星城之战状态发生改变;
            DataUpdateWithParam(UPDATE_START, null);
            if (IsStart)
            {
                // 打开头顶活动提示;
                ExperienceMode.Instance.OpenActivityOpenHintView(279);
            }
        }

        List<PStarWarTask> tasks;
        public List<PStarWarTask> Tasks { get { return tasks; } private set { tasks = value; } }
        public void OnTask(List<PStarWarTask> list)
        {
            Tasks = list;
            Tasks.Sort((l, r) => l.taskId.CompareTo(r.taskId));
            DataUpdateWithParam(UPDATE_TASK, Tasks);
        }

        public void UpdateTask(List<PStarWarTask> list)
        {
            // The first update adopts the incoming list as it is.
            if (Tasks == null) Tasks = list;
            else
            {
                foreach (PStarWarTask sw in list)
                {
                    // Removing before adding keeps each taskId once; updating id 2 in 1,2,3 gives
                    // 1,3,2, which the sort restores to 1,2,3.
                    Tasks.RemoveAll(e => e.taskId == sw.taskId);
                    Tasks.Add(sw);
                }
            }

            Tasks.Sort((l, r) => l.taskId.CompareTo(r.taskId));
            DataUpdateWithParam(UPDATE_TASK, Tasks);
        }

        public void OnShowMessage(string msg)
        {
            DataUpdateWithParam(UPDATE_MESSAGE, msg);
        }
    }
}
