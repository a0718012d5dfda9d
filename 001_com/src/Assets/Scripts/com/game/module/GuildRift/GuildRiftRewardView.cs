/*
 * Lists the guild rift rank rewards read from the SysGuildRiftRewardVo configuration table, one
 * row per entry. Unlike the ranking view it listens for no updates and makes no request: each open
 * reads the table and redraws. Rows use the same pooling as GuildRiftRankView, with the template
 * as row 0, clones added when the table has more entries than the pool, and extra rows hidden.
 * Each row shows a rank or rank range and up to four reward items.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
    internal class GuildRiftRewardView : BaseView<GuildRiftRewardView>
    {
        private List<GameObject> rankList;
        private GameObject none;
        private GameObject goTemplate;
        private UIGrid grid;
        private UIScrollView scrollView;

        public GuildRiftRewardView()
        {
            rankList = new List<GameObject>();
        }

        public override string url
        {
            get { return "UI/GuildRift/GuildRiftReward.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }


        public override bool IsFullUI
        {
            get { return false; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = obj => CloseView();

            rankList = new List<GameObject>();
            goTemplate = FindChild("tb/item");
            goTemplate.SetActive(false);
            rankList.Add(goTemplate);

            grid = FindInChild<UIGrid>("tb");
            none = FindChild("none");
            none.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            ShowRewardInfo();
        }

        private void ShowRewardInfo()
        {
            // With an empty table every row is hidden and the "none" label is shown instead.
            List<SysGuildRiftRewardVo> rankRewards = BaseDataMgr.instance.GetDataListByType<SysGuildRiftRewardVo>();

            if (rankRewards.Count == 0)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    rankList[i].SetActive(false);
                }

                none.SetActive(true);
                return;
            }

            none.SetActive(false);
            int total = rankRewards.Count;

            int total2 = rankList.Count;
            for (int i = 0; i < total - total2; i++)
            {
                GameObject ins = UnityEngine.Object.Instantiate(goTemplate) as GameObject;
                ins.gameObject.name = goTemplate.gameObject.name;
                ins.transform.parent = goTemplate.transform.parent;
                ins.transform.localPosition = Vector3.zero;
                ins.transform.localRotation = Quaternion.identity;
                ins.transform.localScale = Vector3.one;
                NGUITools.SetLayer(ins, LayerMask.NameToLayer("NGUI"));
                rankList.Add(ins);
            }

            // Rank of the previous row, passed on so each row can show the range it covers; 0
            // means no previous row.
            uint lastRank = 0;

            for (int i = 0; i < rankList.Count; i++)
            {
                if (i < total)
                {
                    SetRankItem(rankList[i], rankRewards[i], lastRank, i);
                    lastRank = rankRewards[i].rank;
                }
                else
                {
                    rankList[i].SetActive(false);
                }
            }

            grid.Reposition();
        }

        /// <summary>
        /// When the previous entry's rank is not directly before this one, the label shows a range
        /// starting after it: ranks 1, 2, 3, 10 give labels 1, 2, 3 and 4-10. The first row always
        /// shows its own rank.
        /// </summary>
        private void SetRankItem(GameObject obj, SysGuildRiftRewardVo rankInfo, uint lastRank, int index)
        {
            obj.SetActive(true);
            obj.name = string.Format("{0:d4}", rankInfo.rank);
            UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");

            if (lastRank > 0 && lastRank + 1 != rankInfo.rank)
            {
                num.text = string.Format("{0}-{1}", lastRank + 1, rankInfo.rank);
            }
            else
            {
                num.text = rankInfo.rank.ToString();
            }

            // Stripes follow the row index rather than the rank, so ranges keep alternating
            // backgrounds.
            obj.GetComponent<UISprite>().spriteName = (index%2 == 0 ? "liebiaodi1" : "liebiaodi2");

            // Up to four reward slots per row; each reward entry is a pair of goods id and count,
            // and slots past the configured count are hidden.
            for (int i = 0; i < 4; i++)
            {
                GameObject item = NGUITools.FindChild(obj, "items/" + i);

                if (i < rankInfo.reward.Length)
                {
                    ItemContainer container = item.GetComponent<ItemContainer>();
                    if (container == null)
                    {
                        container = item.AddComponent<ItemContainer>().initContainer();
                    }
                    container.setGoods(rankInfo.reward[i][0]);
                    container.setItemCount(rankInfo.reward[i][1]);
                    container.updateGoodsSprite();
                    item.SetActive(true);
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }
    }
}
