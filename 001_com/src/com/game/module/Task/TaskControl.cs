/*
 * Turns the task replies of module 6 into TaskModel updates. NetListener binds each command to a
 * handler, and each handler reads its message from the stream. For replies that carry a result
 * code, the handler shows the error and stops on a non-zero code, so TaskModel only sees
 * successful results. Progress, visibility, ring counts, chapters and function trailers carry no
 * code and go straight to the model. Fun_6_12 edits one ring count in place and raises
 * TaskModel.UpdateAllTask itself.
 */
using com.game.module.test;
using com.game.Public.LevelUpEffect;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// Task messages (module 6): reads each reply into TaskModel, and holds the player's level-up
    /// banner back while a task-finish effect plays.
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        /// <summary>
        /// Public flag that this class never writes, and LevelUp does not read it.
        /// </summary>
        public bool IsFinishEfffectPlaying;

        /// <summary>
        /// Marks a pending level-up; LevelUp clears it before opening the effect view, so one
        /// pending level-up opens the view once.
        /// </summary>
        public bool hasLevelUp;

        protected override void NetListener()
        {
            // Each command id is 6 × 256 plus the handler's sub-number: 1537 = 1536 + 1 for 6_1,
            // and 1564 = 1536 + 28 for 6_28.
            AppNet.main.addCMD(1537u, Fun_6_1);
            AppNet.main.addCMD(1538u, Fun_6_2);
            AppNet.main.addCMD(1539u, Fun_6_3);
            AppNet.main.addCMD(1540u, Fun_6_4);
            AppNet.main.addCMD(1541u, Fun_6_5);
            AppNet.main.addCMD(1542u, Fun_6_6);
            AppNet.main.addCMD(1544u, Fun_6_8);
            AppNet.main.addCMD(1545u, Fun_6_9);
            AppNet.main.addCMD(1546u, Fun_6_10);
            AppNet.main.addCMD(1548u, Fun_6_12);
            AppNet.main.addCMD(1556u, Fun_6_20);
            AppNet.main.addCMD(1560u, Fun_6_24);
            AppNet.main.addCMD(1561u, Fun_6_25);
            AppNet.main.addCMD(1564u, Fun_6_28);
            AppNet.main.addCMD(1565u, Fun_6_29);
            AppNet.main.addCMD(1566u, Fun_6_30);
            AppNet.main.addCMD(1567u, Fun_6_31);
        }

        public void LevelUp()
        {
            hasLevelUp = false;
            Singleton<LevelUpEffect>.Instance.OpenView();
        }

        private void Fun_6_1(INetData data)
        {
            TaskInfoMsg_6_1 msg = new TaskInfoMsg_6_1();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and returns, leaving TaskModel untouched; 6_2, 6_3,
            // 6_4, 6_8, 6_24, 6_29 and 6_31 follow the same rule.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        private void Fun_6_2(INetData data)
        {
            TaskAcceptMsg_6_2 msg = new TaskAcceptMsg_6_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        private void Fun_6_3(INetData data)
        {
            TaskGiveUpMsg_6_3 msg = new TaskGiveUpMsg_6_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdataTaskInfo(msg);
        }

        private void Fun_6_4(INetData data)
        {
            TaskCommitMsg_6_4 msg = new TaskCommitMsg_6_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskInfo(msg);
        }

        private void Fun_6_5(INetData data)
        {
            TaskTrackInfoMsg_6_5 msg = new TaskTrackInfoMsg_6_5();
            msg.read(data.GetMemoryStream());
            // This message carries no result code, so the track info goes straight to the model.
            Singleton<TaskModel>.Instance.UpdateTaskTrack(msg);
        }

        private void Fun_6_6(INetData data)
        {
            TaskVisibleMsg_6_6 msg = new TaskVisibleMsg_6_6();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateCanTakeList(msg);
        }

        private void Fun_6_8(INetData data)
        {
            TaskFinishMsg_6_8 msg = new TaskFinishMsg_6_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.OnQuicklyFinishTask(msg);
        }

        private void Fun_6_9(INetData data)
        {
            TaskTaskCountMsg_6_9 msg = new TaskTaskCountMsg_6_9();
            msg.read(data.GetMemoryStream());
            // Only the list of counts is passed on; Fun_6_12 later edits these entries by type.
            Singleton<TaskModel>.Instance.UpdateTaskLoopInfo(msg.list);
        }

        // One count of a ring task's type (TaskModel.TaskLoopInfo, as 6_9 lists them): state 1 the runs
        // taken (accept), 2 the runs given up (giveup); a type 6_9 has not listed keeps none.
        private void Fun_6_12(INetData data)
        {
            TaskUpdateCountMsg_6_12 msg = new TaskUpdateCountMsg_6_12();
            msg.read(data.GetMemoryStream());
            TaskModel mode = Singleton<TaskModel>.Instance;
            // Find gives the first entry of that type.
            PCustomDataType.PTaskCount info = mode.TaskLoopInfo.Find(i => i.type == msg.type);
            if (info == null)
            {
                return;
            }
            if (msg.state == 1)
            {
                info.accept = msg.count;
            }
            else if (msg.state == 2)
            {
                info.giveup = msg.count;
            }
            // Raised whenever the type exists, even when state was neither 1 nor 2 and nothing
            // changed.
            mode.DataUpdate(TaskModel.UpdateAllTask);
        }

        private void Fun_6_10(INetData data)
        {
            TaskNpcTalkMsg_6_10 msg = new TaskNpcTalkMsg_6_10();
            msg.read(data.GetMemoryStream());
            // Only errors are acted on; a successful talk changes nothing here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_6_20(INetData data)
        {
            TaskDrawRewardMsg_6_20 msg = new TaskDrawRewardMsg_6_20();
            msg.read(data.GetMemoryStream());
            // The draw reward opens its view directly, with no code check and no model update.
            Singleton<TaskDrawView>.Instance.OpenView(msg);
        }

        private void Fun_6_24(INetData data)
        {
            TaskRefreshStarMsg_6_24 msg = new TaskRefreshStarMsg_6_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskStar(msg);
        }

        private void Fun_6_25(INetData data)
        {
            TaskFreeRefreshTimesMsg_6_25 msg = new TaskFreeRefreshTimesMsg_6_25();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTaskTimes(msg);
        }

        private void Fun_6_28(INetData data)
        {
            TaskChapterMsg_6_28 msg = new TaskChapterMsg_6_28();
            msg.read(data.GetMemoryStream());
            // 6_28 hands over the whole reward list, while 6_29 below passes only the one id.
            Singleton<TaskModel>.Instance.UpdateTaskChapter(msg.rewardList);
        }

        private void Fun_6_29(INetData data)
        {
            TaskGetChapterRewardMsg_6_29 msg = new TaskGetChapterRewardMsg_6_29();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TaskModel>.Instance.UpdateTaskChapter(msg.id);
        }

        private void Fun_6_30(INetData data)
        {
            TaskFunctionTrailerMsg_6_30 msg = new TaskFunctionTrailerMsg_6_30();
            msg.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateAwardsId(msg.list);
        }

        private void Fun_6_31(INetData data)
        {
            TaskFunctionTrailerRewardMsg_6_31 msg = new TaskFunctionTrailerRewardMsg_6_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The single id is wrapped in a one-item list so that the same UpdateAwardsId that
            // 6_30 uses can take it.
            Singleton<TaskModel>.Instance.UpdateAwardsId(new System.Collections.Generic.List<byte> { msg.id });
        }
    }
}
