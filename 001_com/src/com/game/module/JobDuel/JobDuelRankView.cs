/*
 * Shows the rank rewards for the job duel, one section at a time. Init groups every
 * SysJobDuelRankVo row by its section into fightRewardDic. It then passes ShowRewardByType to
 * JobDuelMode.InitJobDuelTab as the tab callback, so the widgets and the dictionary must be ready
 * before any tab fires. For the chosen section, ShowRewardByType fills the top reward strip from
 * the SysJobDuelFinalVo row with pk_type 9. It shows the player's rank only for their own section,
 * then fills a reused pool of rows cloned from a hidden template through setItemInfo.
 */
#region Using

using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;

#endregion

namespace com.game.module.JobDuel
{
    /// <summary>
    /// 排名界面
    /// </summary>
    internal class JobDuelRankView : BaseView<JobDuelRankView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;
        /// <summary>
        /// Key is the section and the value is that section's rank rows, built once in Init; a
        /// section byte passed to ShowRewardByType widens to the int key.
        /// </summary>
        private Dictionary<int, List<SysJobDuelRankVo>> fightRewardDic = new Dictionary<int, List<SysJobDuelRankVo>>();
        /// <summary>
        /// Pool of rows cloned from rankItemTemplate; they are reused across tab switches and only
        /// added, never removed.
        /// </summary>
        private List<GameObject> rankItems = new List<GameObject>();
        private GameObject topItem;
        /// <summary>
        /// The child named "0" under topItem, used both as reward slot 0 and as the template for
        /// the extra slots.
        /// </summary>
        private GameObject topItemObj;

        #region Override

        public override string url
        {
            get { return "UI/JobDuel/JobDuelRankView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        #endregion

        #region Public

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
        }

        #endregion

        #region Init

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };

            lab_myRank = this.FindInChild<UILabel>("lab_myRank");
            lab_timeDesc = this.FindInChild<UILabel>("lab_timeDesc");
            itemGrid = this.FindInChild<UIGrid>("panel/grid");
            rankItemTemplate = FindChild("panel/grid/rankItem");
            // The template stays hidden so that only clones show up in the grid.
            rankItemTemplate.SetActive(false);

            topItem = FindChild("topItem");
            topItemObj = FindChild("topItem/0");

            var rankDataList = BaseDataMgr.instance.GetDataListByType<SysJobDuelRankVo>();
            // Walking the list backwards stores each section's rows in reverse data order, e.g.
            // rows A, B, C of section 1 give the list [C, B, A].
            for (int i = rankDataList.Count - 1; i >= 0; i--)
            {
                var vo = rankDataList[i];
                byte type = (byte) vo.section;
                if (!fightRewardDic.ContainsKey(type))
                {
                    fightRewardDic.Add(type, new List<SysJobDuelRankVo>());
                }

                fightRewardDic[type].Add(vo);
            }

            Singleton<JobDuelMode>.Instance.InitJobDuelTab(this.FindInChild<UIGrid>("function"), ShowRewardByType);
        }

        #endregion

        #region Function

        private void ShowRewardByType(byte type)
        {
            var topRewardData =
                BaseDataMgr.instance.GetDataListByType<SysJobDuelFinalVo>()
                    .Find(jf => jf.section == type && jf.pk_type == 9);
            if (topRewardData != null)
            {
                // Runs to the larger of the reward count and the existing child count. With 3
                // rewards and only child "0", it creates children "1" and "2"; with 1 reward and 3
                // children, children "1" and "2" are hidden.
                for (int i = 0; i < topRewardData.reward.Length || i < topItem.transform.childCount; i++)
                {
                    // Slots are found by their index name, so the name set on a new clone is what
                    // lets later calls reuse it.
                    var rewardItem = NGUITools.FindChild(topItem, i.ToString());
                    if (rewardItem == null)
                    {
                        rewardItem = topItem.AddChild(topItemObj);
                        rewardItem.name = i.ToString();
                    }

                    if (i < topRewardData.reward.Length)
                    {
                        uint[] reward = topRewardData.reward[i];
                        var item = rewardItem.gameObject.AddMissingComponent<ItemContainer>().initContainer();
                        // The first value of a reward entry is passed as the goods id and the
                        // second as the count.
                        item.setGoods(reward[0], 0, true, 0);
                        item.setItemCount(reward[1], true, false);
                        item.updateGoodsSprite(true);
                        rewardItem.gameObject.SetActive(true);
                    }
                    else
                    {
                        rewardItem.gameObject.SetActive(false);
                    }
                }

                topItem.GetComponent<UIGrid>().Reposition();
            }

            // The indexer needs the section to have at least one rank row in the config.
            List<SysJobDuelRankVo> curFightRewardList = fightRewardDic[type];
            // Stays 0 when there is no player info, which gives the localized no-rank text below.
            int myRank = 0;
            if (Singleton<JobDuelMode>.Instance.MyInfo != null)
            {
                myRank = Singleton<JobDuelMode>.Instance.MyInfo.myRank;
            }

            string myRankDesc = myRank.ToString();
            if (myRank <= 0)
            {
                myRankDesc = global::LanguageManager.GetWord("PVPDuelRankView_100");
            }

            lab_myRank.text = global::LanguageManager.GetWord("PVPDuelRankView_200") + myRankDesc;
            // The player's rank is shown only on their own section's tab.
            lab_myRank.SetActive(type == Singleton<JobDuelMode>.Instance.MySection);
            // Hides every pooled row first, so rows left over from a longer earlier list stay
            // hidden.
            for (int i = 0; i < rankItems.Count; i++)
            {
                rankItems[i].SetActive(false);
            }

            for (int i = 0; i < curFightRewardList.Count; i++)
            {
                SysJobDuelRankVo rankGift = curFightRewardList[i];
                GameObject rankItem = null;
                if (i < rankItems.Count)
                {
                    rankItem = rankItems[i];
                }
                else
                {
                    rankItem = itemGrid.gameObject.AddChild(rankItemTemplate);
                    rankItems.Add(rankItem);
                }

                rankItem.SetActive(true);
                setItemInfo(rankItem, rankGift, false);
            }

            itemGrid.Reposition();
        }

        /// <summary>
        /// Fills one rank row: the rank number as text, reward slots btn_item1 onward, and the
        /// select highlight driven by inner. The icon is always hidden.
        /// </summary>
        private void setItemInfo(GameObject item, SysJobDuelRankVo vo, bool inner)
        {
            var icon = item.FindInChild<UISprite>("icon");
            var label = item.FindInChild<UILabel>("label");
            var select = item.FindInChild<UISprite>("select");
            select.SetActive(inner);
            label.SetActive(true);
            icon.SetActive(false);
            label.text = vo.rank.ToString();
            // Covers at least four slots, and more if the reward list is longer. With 2 rewards,
            // btn_item1 and btn_item2 are filled and btn_item3 and btn_item4 are hidden.
            for (int i = 0; i < vo.reward.Length || i < 4; i++)
            {
                ItemContainer box =
                    NGUITools.FindChild(item, "btn_item" + (i + 1)).gameObject.AddMissingComponent<ItemContainer>()
                        .initContainer();
                if (i < vo.reward.Length)
                {
                    uint[] reward = vo.reward[i];
                    box.setGoods(reward[0], 0, true, 0);
                    box.setItemCount(reward[1], true, false);
                    box.updateGoodsSprite(true);
                }

                box.SetActive(i < vo.reward.Length);
            }
        }

        #endregion
    }
}
