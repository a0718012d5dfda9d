/*
 * Shows the guild ranking list of the guild rift in a scrollable grid. When it opens it first
 * draws whatever GuildRiftMode already holds, then asks GuildRiftControl for fresh ranks; the
 * answer arrives as UPDATE_GUILD_RANK through the mode's dataUpdated event and the list is drawn
 * again. Rows come from a pool of GameObjects that starts with the template row and grows by
 * cloning it, never shrinking; unused rows are hidden. Each row shows rank, server name, guild
 * name and up to four reward items read from the SysGuildRiftRank table.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
    internal class GuildRiftRankView : BaseView<GuildRiftRankView>
    {
        /// <summary>
        /// Row pool; index 0 is the template itself, so the template is reused as the first row.
        /// </summary>
        private List<GameObject> rankList;
        private GameObject none;
        private GameObject goTemplate;
        private UIGrid grid;
        private UIScrollView scrollView;

        public GuildRiftRankView()
        {
            rankList = new List<GameObject>();
        }

        public override string url
        {
            get { return "UI/GuildRift/GuildRiftRank.assetbundle"; }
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
            FindInChild<Button>("btn_close").onClick = OnCloseClick;

            rankList = new List<GameObject>();
            goTemplate = FindChild("ScrollView/tb/item");
            goTemplate.SetActive(false);
            rankList.Add(goTemplate);

            grid = FindInChild<UIGrid>("ScrollView/tb");
            scrollView = FindInChild<UIScrollView>("ScrollView");
            // After every Reposition the scroll view resets its position, so a redrawn list starts
            // from the top.
            grid.onReposition = scrollView.ResetPosition;
            none = FindChild("none");
            none.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            GuildRiftMode.Instance.dataUpdated += dataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            GuildRiftMode.Instance.dataUpdated -= dataUpdate;
        }

        private void dataUpdate(object sender, int code)
        {
            if (code == GuildRiftMode.UPDATE_GUILD_RANK)
            {
                ShowRankInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Cached ranks are drawn first so the window is not empty while the request is
            // pending.
            ShowRankInfo();
            GuildRiftControl.Instance.RequestRankGuild();
        }

        /// <summary>
        /// With no ranks every pooled row is hidden and the "none" label is shown. Otherwise the
        /// pool is grown to the rank count: with 5 ranks and a pool of 1, four clones are added; a
        /// later call with 3 ranks reuses rows 0 to 2 and hides rows 3 and 4.
        /// </summary>
        private void ShowRankInfo()
        {
            if (GuildRiftMode.Instance.GuildRanks == null || GuildRiftMode.Instance.GuildRanks.Count == 0)
            {
                for (int i = 0; i < rankList.Count; i++)
                {
                    rankList[i].SetActive(false);
                }

                none.SetActive(true);
                return;
            }

            none.SetActive(false);
            int total = GuildRiftMode.Instance.GuildRanks.Count;

            int total2 = rankList.Count;
            for (int i = 0; i < total - total2; i++)
            {
                GameObject ins = UnityEngine.Object.Instantiate(goTemplate) as GameObject;
                ins.gameObject.name = goTemplate.gameObject.name;
                // Clones are parented beside the template so the same grid lays them out.
                ins.transform.parent = goTemplate.transform.parent;
                ins.transform.localPosition = Vector3.zero;
                ins.transform.localRotation = Quaternion.identity;
                ins.transform.localScale = Vector3.one;
                NGUITools.SetLayer(ins, LayerMask.NameToLayer("NGUI"));
                rankList.Add(ins);
            }

            for (int i = 0; i < rankList.Count; i++)
            {
                if (i < total)
                {
                    SetRankItem(rankList[i], GuildRiftMode.Instance.GuildRanks[i]);
                }
                else
                {
                    rankList[i].SetActive(false);
                }
            }

            grid.Reposition();
        }

        private void SetRankItem(GameObject obj, PGuildRiftRank rankInfo)
        {
            obj.SetActive(true);
            // Zero-padded to four digits, so rank 7 is named 0007 and names compare in the same
            // order as ranks up to 9999.
            obj.name = string.Format("{0:d4}", rankInfo.rank);
            UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");
            UILabel server = NGUITools.FindInChild<UILabel>(obj, "server");
            num.text = rankInfo.rank.ToString();
            // The score field of the rank entry is used here as the server id for the name lookup.
            server.text = RoleMode.Instance.GetServerName((ushort) rankInfo.score);
            // Backgrounds alternate by rank parity, giving striped rows.
            obj.GetComponent<UISprite>().spriteName = (rankInfo.rank%2 == 0 ? "liebiaodi1" : "liebiaodi2");

            NGUITools.FindInChild<UILabel>(obj, "name").text = rankInfo.name;

            SysGuildRiftRank rank = BaseDataMgr.instance.GetDataById<SysGuildRiftRank>((uint)rankInfo.rank);

            // Each row has four fixed reward slots; slots past the configured reward count are
            // hidden. Each reward entry is a pair of goods id and count.
            for (int i = 0; i < 4; i++)
            {
                GameObject item = NGUITools.FindChild(obj, "items/" + i);

                if (i < rank.reward.Length)
                {
                    ItemContainer container = item.GetComponent<ItemContainer>();
                    // The ItemContainer is added on first use and reused when the pooled row is
                    // drawn again.
                    if (container == null)
                    {
                        container = item.AddComponent<ItemContainer>().initContainer();
                    }
                    container.setGoods(rank.reward[i][0]);
                    container.setItemCount(rank.reward[i][1]);
                    container.updateGoodsSprite();
                    item.SetActive(true);
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }
        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }
    }
}
