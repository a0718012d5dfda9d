/*
 * Drives the guild-task panel at the top of the main view: its visibility, the score and next
 * reward threshold, the reward icons and a countdown. GuildMode and MapMode events arrive through
 * DataUpdated. ShowGoMTask decides visibility from the task-match flag and whether the current map
 * is a guild map, then refreshes the score. The score refresh reads its tier list once from gift
 * id 1000007 and fills four item slots from the tier the score has reached. Update redraws the
 * countdown only when the remaining time changes, and Clear resets the cached tiers so they are
 * read again.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.module.map;
using com.game.utils;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Guild;
using Com.Game;
using com.game.module.SystemData;

namespace com.game.module.main
{
    class MainTopView : BaseView<MainTopView>
    {
        GameObject goMTask;// 门派任务界面
        UILabel labelMTaskScore;// 门派任务积分
        UILabel labelTime;// 门派任务时间
        /// <summary>
        /// Holds four reward slots, built in Init from children 0 to 3, in order.
        /// </summary>
        List<ItemContainer> listItems;
        /// <summary>
        /// Holds the last remaining time drawn, so Update can skip redrawing unchanged values.
        /// </summary>
        int mTaskTime;
        /// <summary>
        /// Caches the reward tiers, where each tier's type is the score needed to reach it.
        /// </summary>
        List<SysGiftVo> mTaskGifts;

        public MainTopView()
        {
            // The list is created here so that Init can add slots to it.
            listItems = new List<ItemContainer>();
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            goMTask = FindChild("guildMTask");
            labelMTaskScore = FindInChild<UILabel>("guildMTask/scoreInfo");
            labelTime = FindInChild<UILabel>("guildMTask/time");
            for (int i = 0; i < 4; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("guildMTask/items/" + i));
                item.initContainer();
                listItems.Add(item);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_MTASK_SCORE)
                {
                    updateMTaskScore();
                }
                else if (code == Singleton<GuildMode>.Instance.UPDATE_MTASK_INFO)
                {
                    ShowGoMTask();
                }
            }
            else if (sender == Singleton<MapMode>.Instance)
            {
                if (code == 40000)
                {
                    ShowGoMTask();
                }
            }
        }

        void ShowGoMTask()
        {
            // ShowGoMTask has to activate the panel before updating the score, because
            // updateMTaskScore does nothing while the label is inactive in the hierarchy.
            goMTask.SetActive(Singleton<GuildMode>.Instance.IsMTaskMatch && MapParser.Instance.IsGuildMap);
            updateMTaskScore();
        }

        protected override void HandleAfterOpenView()
        {
            ShowGoMTask();
        }

        /// <summary>
        /// With thresholds in ascending order, the matching tier is the one where type ≤ score &lt;
        /// next type. If the score reaches the last tier, that tier is used. For example, with 100,
        /// 300 and 600, a score of 350 shows 350 and 600 with the 300 tier's rewards, while a score
        /// of 50 matches nothing and leaves the label unchanged.
        /// </summary>
        void updateMTaskScore()
        {
            if (labelMTaskScore.gameObject.activeInHierarchy)
            {
                if (mTaskGifts == null)
                {
                    mTaskGifts = BaseDataMgr.instance.GetGiftListByID(1000007);
                }
                uint score = Singleton<GuildMode>.Instance.MTaskScore;
                for (int i = 0; i < mTaskGifts.Count; i++)
                {
                    SysGiftVo gift = mTaskGifts[i];
                    // The last-tier check runs first so that mTaskGifts[i + 1] is never read past
                    // the end of the list.
                    if (i + 1 == mTaskGifts.Count && gift.type <= score)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_100"), score);
                        setReward(gift.goods);
                    }
                    else if (gift.type <= score && mTaskGifts[i + 1].type > score)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_200"), score, mTaskGifts[i + 1].type);
                        setReward(gift.goods);
                    }
                }
            }
        }

        /// <summary>
        /// Only goods[0] is used, and each entry is read as an item id followed by a count; slots
        /// beyond its length are hidden.
        /// </summary>
        void setReward(uint[][][] goods)
        {
            if (listItems == null)
            {
                return;
            }
            
            for (int i = 0; i < listItems.Count; i++)
            {
                if (i >= goods[0].Length)
                {
                    listItems[i].SetActive(false);
                    continue;
                }
                uint[] reward = goods[0][i];
                listItems[i].setGoods(reward[0], 0);
                listItems[i].setItemCount(reward[1], true,false);
                listItems[i].updateGoodsSprite(true);
                listItems[i].SetActive(true);
            }
        }

        public override void Update()
        {
            // The remaining time is recomputed every frame from the task end time and the server
            // clock.
            int time = Singleton<GuildMode>.Instance.MTaskTime - ServerTime.Instance.Timestamp;
            if (labelTime.gameObject.activeInHierarchy && mTaskTime != time)
            {
                mTaskTime = time;
                labelTime.text = LanguageManager.GetWord("MainTopView_300") + TimeUtil.GetTimeMmss(time);
            }
        }

        public override void Clear()
        {
            listItems.Clear();
            mTaskTime = 0;
            if (mTaskGifts != null)
            {
                mTaskGifts.Clear();
                // Setting this to null makes the next score update fetch the tier list again.
                mTaskGifts = null;
            }
        }
    }
}
