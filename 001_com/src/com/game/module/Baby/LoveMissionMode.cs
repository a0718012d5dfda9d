/*
 * Keeps the love-task list and the ids of claimed progress rewards, and works out whether an
 * unclaimed reward is ready to take. Each setter recomputes the tip flag through checkTips before
 * it raises UPDATE_TASK or UPDATE_MISSION_REWARD, so listeners always read a current flag.
 * Progress rewards come from the config entry with id 1. The first value of each reward row is
 * both its id and the number of jointly finished tasks it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Proto;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;

namespace com.game.module.Baby
{
    class LoveMissionMode : BaseMode<LoveMissionMode>
    {
        public const byte UPDATE_TASK = 1;  // 任务列表刷新
        public const byte UPDATE_MISSION_REWARD = 2;   // 刷新奖励状态

        public List<PLoveTask> LoveTasks;
        public List<byte> propressRewardIds = new List<byte>();
        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }

            set
            {
                base.ShowTips = value;
            }
        }

        public void UpdateTask(LoveLoveTaskMsg_77_11 msg)
        {
            // A message that is not an update carries the full list and replaces the old one. An
            // update message carries only the changed tasks.
            if (!msg.isUpdate)
            {
                LoveTasks = msg.list;
            }
            else
            {
                if (LoveTasks != null)
                {
                    foreach (PLoveTask lt in msg.list)
                    {
                        // Replaces a task by id: the old entry is removed and the new one
                        // appended, so changed tasks move to the end of the list. Update messages
                        // that arrive before any full list are dropped.
                        LoveTasks.RemoveAll(o => o.id == lt.id);
                        LoveTasks.Add(lt);
                    }
                }
            }
            checkTips();
            DataUpdate(UPDATE_TASK);
        }

       

        public void UpdatePropressReward(List<byte> data)
        {
            // The list object from the message is kept as it is, so later AddProgressReward calls
            // append to that same list.
            propressRewardIds = data;
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        public void AddProgressReward(byte id)
        {
            propressRewardIds.Add(id);
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        public uint[][] GetLoveMissionReward()
        {
            // Reward rows are read only from the config entry with id 1.
            SysLoveTaskVo vo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(1);
            return vo.add_reward;
        }

        /// <summary>
        /// A task counts as done only when both partners finished it. Task ids are assumed to run
        /// 1..N with no gaps. While LoveTasks is not yet set, no task counts as done.
        /// </summary>
        public void checkTips()
        {
            ShowTips = false;
            uint[][] rewardinfo = GetLoveMissionReward();          
            uint taskFininshCount = 0;
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();
            for (byte i = 1; Singleton<LoveMissionMode>.Instance.LoveTasks != null && i <= dic.Count; i++)
            {
                PLoveTask lt = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => o.id == i);
                if (lt != null)
                {
                    if (lt.fininshRoles.Count == 2)
                    {
                        taskFininshCount++;
                    }
                }
            }
            // Example: with 3 tasks finished by both partners and reward rows that need 2 and 5,
            // the row that needs 2 sets the tip if 2 is not yet in propressRewardIds.
            for (int i = 0; i < rewardinfo.Length; i++)
            {
                if (!propressRewardIds.Contains((byte)rewardinfo[i][0] )  && taskFininshCount >= rewardinfo[i][0])
                {
                    ShowTips = true;
                    break;
                }
            }


        }
    }
}
