/*
 * Shows the guild treasure ranking list, where each row gives a rank position, a name and that
 * rank's rewards. updateItems reads the rank reward table from BaseDataMgr and the rank list from
 * GuildTreasureMode, then sorts the list by pos. It fills pooled rows, cloning new rows from a
 * hidden template when the pool is too short. It runs when the view opens and again whenever the
 * model raises UPDATE_RANK through dataUpdated. RegisterUpdateHandler and CancelUpdateHandler add
 * and remove that subscription as a pair.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildTreasureRewardView : BaseView<GuildTreasureRewardView>
    {
        #region UI variables

        /// <summary>
        /// Row template found under the grid; it stays inactive until a data row reuses it.
        /// </summary>
        private GameObject RewardMode;
        private GameObject none;
        private UIGrid itemGrid;

        /// <summary>
        /// Pool of row objects. The template is added as entry 0 in Init, so the first data row
        /// reuses the template itself and later rows are clones of it.
        /// </summary>
        private List<GameObject> RewaedModeList = new List<GameObject>();
        private List<PGuildVaultRank> GuildVaultList = new List<PGuildVaultRank>();
        private List<SysGuildVaultRankVo> GuildVaultRankList = new List<SysGuildVaultRankVo>();
        private ItemAsynCreater _itemList;
        private ItemContainer item;

        #endregion

        #region UI override functions

        public override string url
        {
            get { return "UI/GuildTreasure/GuildTreasureRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o =>
            {
                CloseView();
            });

            none = FindChild("none");
            RewardMode = FindChild("Items/Grid/reward");
            RewardMode.SetActive(false);
            RewaedModeList.Add(RewardMode);
            itemGrid = FindInChild<UIGrid>("Items/Grid");
            // After the grid repositions its rows, the scroll view resets so the list starts from
            // its top.
            itemGrid.onReposition = FindInChild<UIScrollView>("Items").ResetPosition;
        }

        float timer = 0;
        private void updateItems()
        {
            GuildVaultRankList = BaseDataMgr.instance.GetDataListByType<SysGuildVaultRankVo>();
            GuildVaultList = Singleton<GuildTreasureMode>.Instance.list;
            // The "none" placeholder is shown only when the model has no rank entries, including
            // when the list is null.
            none.SetActive(GuildVaultList == null || GuildVaultList.Count == 0);
            if (GuildVaultList != null)
            {
                // Sorts ascending by pos. GuildVaultList holds the model's own list reference, so
                // the model's list is reordered too. Example: pos 3 against pos 1 gives 3 - 1 = 2,
                // so the entry with pos 1 comes first.
                GuildVaultList.Sort((PGuildVaultRank o2, PGuildVaultRank o1) =>
                {
                    if (o2 == o1)
                    {
                        return 1;
                    }
                    return o2.pos - o1.pos;
                });
                for (int i = 0; i < GuildVaultList.Count; i++)
                {
                    GameObject temp = null;
                    // Reuses an existing pooled row when there is one; otherwise it clones the
                    // template under the grid and keeps the clone for later refreshes.
                    if (i < RewaedModeList.Count)
                    {
                        temp = RewaedModeList[i];
                    }
                    else
                    {
                        temp = NGUITools.AddChild(itemGrid.gameObject, RewardMode);
                        RewaedModeList.Add(temp);
                    }
                    temp.name = i.ToString();
                    temp.SetActive(true);
                    temp.FindInChild<UILabel>("lab_num").text = GuildVaultList[i].pos.ToString();
                    temp.FindInChild<UILabel>("lab_name").text = GuildVaultList[i].name.ToString();
                    int m = 0;
                    // Reward config is read with the same index i as the sorted rank row. Each
                    // reward entry is a pair: [0] is the goods id and [1] is the count.
                    for (int j = 0; j < GuildVaultRankList[i].reward.Length; j++)
                    {
                        item = temp.FindChild("reward/Head" + (j + 1)).AddComponent<ItemContainer>();
                        item.SetActive(true);
                        item.initContainer();
                        item.setGoods(GuildVaultRankList[i].reward[j][0], 0, true);
                        item.setItemCount(GuildVaultRankList[i].reward[j][1],true);
                        item.updateGoodsSprite();
                        m++;
                    }
                    // m counts the filled slots, and the remaining slots up to Head3 are hidden.
                    // Example: one reward fills Head1, then this loop hides Head2 and Head3.
                    for (; m < 3; m++)
                    {
                        temp.FindChild("reward/Head" + (m + 1)).SetActive(false);
                    }

                    itemGrid.Reposition();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateItems();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Refreshes only for events sent by the GuildTreasureMode singleton with the
            // UPDATE_RANK code.
            if (sender == Singleton<GuildTreasureMode>.Instance && code == GuildTreasureMode.UPDATE_RANK)
            {
                updateItems();
            }
        }

        public override void Update()
        {
        }
        #endregion
        void enp(GameObject o)
        {
            CloseView();
        }
    }

}
