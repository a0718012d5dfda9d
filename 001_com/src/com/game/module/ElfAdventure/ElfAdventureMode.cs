/*
 * Keeps the latest adventure level, task list and rob list from the server and passes each change
 * to listening views as a code plus payload. Server handlers update the stored messages in place,
 * mark the red-dot tips as stale and raise the matching event. ShowTaskTips and ShowRobTaskTips
 * recompute only on first read after a change. Task tips read the building level from msg, so
 * OnAdventureLvl must have run before tips are read once a task list exists.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.login.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;

namespace com.game.module.ElfAdventure
{
	class ElfAdventureMode : BaseMode<ElfAdventureMode>
	{
		public const byte UPDATE_TASK = 1;
		public const byte UPDATE_ROBTASK = 2;
		public const byte UPDATE_LVL_AND_EXP = 3;
		public const byte UPDATE_REFRESHTIME = 4;
		Proto.ElfAdventureLvlMsg_110_30 msg;
		Proto.ElfAdventureTaskMsg_110_31 taskMsg;
		Proto.ElfAdventureRobTaskMsg_110_36 robTaskMsg;
		public List<uint> usedElfId = new List<uint>();
		private bool isNeedUpdateTaskTips = false;
		private bool isNeedUpdateRobTaskTips = false;
		private bool _showTaskTips = false;
		private bool _showRobTaskTips = false;

		public bool ShowTaskTips
		{
			get
			{
				if (isNeedUpdateTaskTips)
				{
					isNeedUpdateTaskTips = false;
					_showTaskTips = UpdateTaskTips();
				}
				return _showTaskTips;
			}
		}
		public bool ShowRobTaskTips
		{
			get
			{
				if (isNeedUpdateRobTaskTips)
				{
					isNeedUpdateRobTaskTips = false;
					_showRobTaskTips = UpdateRobTaskTips();
				}
				return _showRobTaskTips;
			}
		}
		private bool UpdateRobTaskTips()
		{
			if(robTaskMsg == null || !OpenLevelLimitManager.CheckOpenState(OpenLevelType.MYSTERY_ADVANTURE_ROB, false))
			{
				return false;
			}

			return robTaskMsg.count > 0;
		}
		/// <summary>
		/// Returns true at once for any finished but unclaimed task. Otherwise it shows a tip when
		/// fewer tasks run than the building allows and not every task has been claimed. Tasks not
		/// yet started are skipped.
		/// </summary>
		private bool UpdateTaskTips()
		{
			if (taskMsg == null || !OpenLevelLimitManager.CheckOpenState(OpenLevelType.MYSTERY_ADVANTURE_ROB, false))
			{
				return false;
			}

			var exploreCount = 0;
			var gotCount = 0;
			var data = BaseDataMgr.instance.GetDataById<SysAdventureBuildVo>((uint)msg.lvl);
			for (int i = 0; i < taskMsg.list.Count; i++)
			{
				var task = taskMsg.list[i];
				if (task.time <= 0)
				{
					continue;
				}
				if (task.time > 0 && ServerTime.Instance.Timestamp < task.time)
				{
					exploreCount++;
				}
				else if (task.isReward == 1)
				{
					gotCount++;
				}
				else
				{
					return true;
				}
			}

			return exploreCount < data.function_all[2][1] && gotCount < taskMsg.list.Count;
		}

		public void OnTask(Proto.ElfAdventureTaskMsg_110_31 msg)
		{
			isNeedUpdateTaskTips = true;
			taskMsg = msg;
			DataUpdateWithParam(UPDATE_TASK, msg);
			// Two events go out: the list first, then the refresh seconds as a boxed uint.
			DataUpdateWithParam(UPDATE_REFRESHTIME, msg.refreshTime);
		}

		public void OnRobTask(Proto.ElfAdventureRobTaskMsg_110_36 msg)
		{
			isNeedUpdateRobTaskTips = true;
			robTaskMsg = msg;
			for (int i = 0; i < robTaskMsg.list.Count; i++)
			{
				if (robTaskMsg.list[i].name == string.Empty)
				{
					// Fills in a random name for nameless entries; job 2 picks name set 2 and
					// every other job picks set 1.
					robTaskMsg.list[i].name = Singleton<RoleRandomNameMode>.Instance.getRandomName(robTaskMsg.list[i].job == 2 ? 2 : 1, 0);
				}
			}
			DataUpdateWithParam(UPDATE_ROBTASK, robTaskMsg);
		}

		public void OnExplore(Proto.ElfAdventureMsg_110_32 msg)
		{
			var rob = taskMsg.list.Find((PCustomDataType.PElfAdventureTask t) =>
			{
				return t.id == msg.id;
			});
			if (rob != null)
			{
				isNeedUpdateTaskTips = true;
				// The server sends a duration, which is turned into an absolute end time; a
				// 3600-second task started at 1000 ends at 4600.
				rob.time = msg.time +(uint) ServerTime.Instance.Timestamp;
				DataUpdateWithParam(UPDATE_TASK, taskMsg);
			}

		}
		public void OnCancel(byte id)
		{
			var rob = taskMsg.list.Find((PCustomDataType.PElfAdventureTask t) =>
			{
				return t.id == id;
			});
			if (rob != null)
			{
				isNeedUpdateTaskTips = true;
				// A time of 0 returns the task to the not-started state in every view.
				rob.time = 0;
				DataUpdateWithParam(UPDATE_TASK, taskMsg);
			}

		}
		public void OnFinish(byte id)
		{
			var rob = taskMsg.list.Find((PCustomDataType.PElfAdventureTask t) =>
			{
				return t.id == id;
			});
			if (rob != null)
			{
				isNeedUpdateTaskTips = true;
				// A time of 1 is already in the past, so views and tips treat the task as finished
				// and claimable.
				rob.time = 1;
				DataUpdateWithParam(UPDATE_TASK, taskMsg);
			}
		}
		public void OnRob(Proto.ElfAdventureRobMsg_110_37 msg)
		{
			var rob = robTaskMsg.list.Find((PCustomDataType.PElfAdventureRob t) =>
			{
				return t.roleId == msg.roleId && t.id == msg.id;
			});
			if (rob != null)
			{
				isNeedUpdateRobTaskTips = true;
				rob.beRob = 1;
				// Keeps the count in step with the rob tip, which shows only while count is above
				// zero.
				robTaskMsg.count--;
				DataUpdateWithParam(UPDATE_ROBTASK, robTaskMsg);
			}
		}
		public void OnAdventureLvl(Proto.ElfAdventureLvlMsg_110_30 msg)
		{
			isNeedUpdateTaskTips = true;
			this.msg = msg;
			DataUpdateWithParam(UPDATE_LVL_AND_EXP, msg);
		}
		public void UpdateUsedElf(Proto.ElfAdventureRobElfMsg_110_40 msg)
		{
			usedElfId = msg.list;
		}
	}
}
