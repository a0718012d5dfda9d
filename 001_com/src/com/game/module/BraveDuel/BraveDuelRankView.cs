/*
 * Shows the brave duel ranking for one section at a time, with the reward items for each rank,
 * plus the player's own section and position. Opening the view first asks the control for rank
 * data. While subscribed to the mode, UPDATE_RANK rebuilds the list for the selected toggle and
 * UPDATE_INFO refreshes the bottom labels. Five toggles select sections 1 to 5 through curIndex,
 * and list rows are pooled in items so later refreshes reuse rows instead of cloning new ones.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using PCustomDataType;

namespace com.game.module.BraveDuel
{
    class BraveDuelRankView : BaseView<BraveDuelRankView>
    {
        /// <summary>
        /// One toggle per section; index i selects section i + 1.
        /// </summary>
        List<UIToggle> toggles;
        /// <summary>
        /// Row pool whose first element is the template row itself; every other row is a clone of
        /// it.
        /// </summary>
        List<GameObject> items;
        GameObject template;
        UIGrid grid;
		UIScrollView scrollView;
        UILabel section;
        UILabel rank;

        public override string url
        {
            get
            {
                return "UI/BraveDuel/BraveDuelRankView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Paired with the removal in CancelUpdateHandler, so the singleton mode stops calling
            // this view once the handler is cancelled.
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == BraveDuelMode.UPDATE_RANK)
            {
                UpdateItems();
            }
            else if (code == BraveDuelMode.UPDATE_INFO)
            {
                updateMyAreaInfo();
            }
        }

        void updateMyAreaInfo()
        {
            BraveDuelMode mode = Singleton<BraveDuelMode>.Instance;
            if (mode.braveDuelInfo != null)
            {
                // A section or winPos of 0 shows a fixed language text; otherwise the section
                // number is formatted into a text and the position is shown as a number.
                section.text = mode.braveDuelInfo.section == 0 ? LanguageManager.GetWord("TrumpFightReward_100") : string.Format(LanguageManager.GetWord("TrumpFightReward_200"), mode.braveDuelInfo.section);
                rank.text = mode.braveDuelInfo.winPos == 0 ? LanguageManager.GetWord("TrumpFightReward_300") : mode.braveDuelInfo.winPos.ToString();
            }
            else
            {
                // Without info both labels are cleared, so no old values remain.
                section.text = rank.text = string.Empty;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
            template = this.FindChild("reward/panel/grid/0");
            grid = this.FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            section = this.FindInChild<UILabel>("bottom/area");
            rank = this.FindInChild<UILabel>("bottom/rank");
            // Every grid reposition also resets the scroll view, so each refresh scrolls back to
            // the start.
            grid.onReposition = scrollView.ResetPosition;
            items = new List<GameObject>();
            items.Add(template);

            toggles = new List<UIToggle>();
            for (int i = 0; i < 5; ++i)
            {
                UIToggle toggle = this.FindInChild<UIToggle>("function/" + i);
                this.toggles.Add(toggle);
                toggle.onStateChange = this.OnStateChange;
                // Only the toggle for the player's own section starts active.
                if (Singleton<BraveDuelMode>.Instance.braveDuelInfo != null && i + 1 == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section)
                {
                    toggle.startsActive = true;
                }
            }
        }

        void OnStateChange(bool state)
        {
            if (state)
            {
                // UIToggle.current is the toggle that just changed, and its list position is the
                // section index; a toggle switching off causes no refresh.
                curIndex = toggles.IndexOf(UIToggle.current);
                UpdateItems();
            }
        }

        /// <summary>
        /// Zero-based toggle index; the shown section is curIndex + 1.
        /// </summary>
        int curIndex = 0;
        void UpdateItems()
        {
            List<PBraveDuelRank> rankList = Singleton<BraveDuelMode>.Instance.rankList.FindAll(e => e.section == curIndex + 1);
            for (int i = 0; i < rankList.Count; i++)
            {
                GameObject item = null;
                // Existing rows are reactivated, and missing ones are cloned under the template's
                // parent and named by index; e.g. with 3 rows and 5 ranks, rows 3 and 4 are
                // cloned, and a later refresh with 2 ranks hides rows 2 to 4.
                if (items.Count > i)
                {
                    item = items[i];
                    item.SetActive(true);
                }
                else
                {
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.gameObject.name = i.ToString();
                    items.Add(item);
                }
                PBraveDuelRank vo = rankList[i];

                UILabel rank = item.FindInChild<UILabel>("rank");
                rank.text = vo.rank.ToString();
                item.FindInChild<UILabel>("name").text = vo.name;
                item.FindInChild<UILabel>("sever").text = "S" + vo.servId;
                item.FindInChild<UILabel>("win").text = vo.data.ToString();

                List<SysBraveDuelRankVo> cfgrankList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                // The config row is found by section and rank, and each reward entry holds a goods
                // id at index 0 and a count at index 1.
                SysBraveDuelRankVo cfgvo = cfgrankList.Find(e=>e.section == curIndex + 1 && e.rank_id == vo.rank);
                uint[][] td = cfgvo.reward;
                GameObject itemRoot = item.FindChild("items");
                // Runs to the larger of the reward count and the slot count, so unused slots are
                // hidden; e.g. 2 rewards and 4 slots shows slots 0 and 1 and hides 2 and 3.
                for (int j = 0; j < td.Length || j < itemRoot.transform.childCount; j++)
                {
                    GameObject index = item.FindChild("items/" + j);

                    if (td.Length > j)
                    {
                        // AddMissingComponent keeps the existing container on a reused row instead
                        // of adding a second one.
                        ItemContainer icon = index.AddMissingComponent<ItemContainer>();
                        icon.initContainer();
                        index.SetActive(true);
                        icon.setGoods(td[j][0], 0, true, 0);
                        icon.setItemCount(td[j][1], true);
                        icon.updateGoodsSprite();
                    }
                    else
                    {
                        index.SetActive(false);
                    }
                }

                UISprite Sprite = item.FindInChild<UISprite>();
                // Row backgrounds alternate by rank parity, with even ranks using one sprite and
                // odd ranks the other.
                Sprite.spriteName = (vo.rank % 2 == 0) ? "liebiaodi2" : "liebiaodi1";
            }

            if (items.Count > rankList.Count)
            {
                for (int i = rankList.Count; i < items.Count; i++)
                {
                    items[i].SetActive(false);
                }
            }

            // Also fires onReposition, which resets the scroll view.
            grid.Reposition();
        }

        private void OnCloseClick(GameObject obj)
        {
            this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            updateMyAreaInfo();
        }

        public override void OpenView()
        {
            // The rank request goes out before the view opens, and its reply comes back as
            // UPDATE_RANK.
            Singleton<BraveDuelControl>.Instance.GetRank();
            base.OpenView();
        }
    }
}
