/*
 * Keeps the chapter-reward list received from ChapterControl and derives the ShowTips flag from it
 * and from task progress. Each update path replaces or edits the list and recomputes the flag
 * through UpdateTips. The claim and update paths then raise DataUpdate with code 2 or 3.
 * chapterrewardId holds the reward id most recently claimed or updated.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.Chapter
{
    internal class ChapterMode : BaseMode<ChapterMode>
    {
        public const int UPDATE_CODE_1 = 1;
        public const int UPDATE_CODE_2 = 2;
        public const int UPDATE_CODE_3 = 3;
        public UInt32 chapterrewardId;
        private bool _showTis;
        public List<PChapterReward> GiftChapterRewardInfo = new List<PChapterReward>(); 
        public override bool ShowTips { get { return _showTis; } }

        public void UpdateGiftChapterRewardInfo(List<PChapterReward> msg)
        {
            GiftChapterRewardInfo = msg;
            UpdateTips();
        }

        public void UpdateGiftGetChapterReward(uint msg)
        {
            // State 2 removes this reward from the second tip check, which only counts state 1.
            GiftChapterRewardInfo.Find(o => o.id == msg).state = 2;
            chapterrewardId = msg;
            UpdateTips();
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdateGiftChapterRewardUpdate(GiftChapterRewardUpdateMsg_29_92 msg)
        {
            PChapterReward reward = GiftChapterRewardInfo.Find(o => o.id == msg.id);
            if (reward != null)
            {
                reward.cur = msg.cur;
                reward.state = msg.state;
                chapterrewardId = msg.id;
                UpdateTips();
            }
            // Raised even when the id is not in the list and nothing changed.
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateTips()
        {
            // First pass: a chapter whose task_finish is below the current main task id and which
            // taskChapters does not contain sets the tip and returns at once, so the reward list
            // is skipped. For example, main task 1050 against task_finish 1000 with the chapter
            // missing from taskChapters shows the tip.
            _showTis = false;
            List<SysChapterVo> chapters = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();
            TaskVo mainTask = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            for (int i = 0; i < chapters.Count; i++)
            {
                bool handled = Singleton<TaskModel>.Instance.taskChapters.Contains(chapters[i].id);
                if (mainTask != null && mainTask.TaskId > chapters[i].task_finish && !handled)
                {
                    _showTis = true;
                    return;
                }
            }

            for (int i = 0; i < GiftChapterRewardInfo.Count; i++)
            {
                uint chapter = BaseDataMgr.instance.GetDataById<SysChapterReward>((uint)GiftChapterRewardInfo[i].id).chapter;
                // Second pass: a reward in state 1 whose configured chapter is in taskChapters
                // also sets the tip.
                if (GiftChapterRewardInfo[i].state == 1 && Singleton<TaskModel>.Instance.taskChapters.Contains(chapter))
                {
                    _showTis = true;
                    break;
                }
            }
        }
    }

}
