/*
 * Shows the rank reward table for the duel, one tab per section, along with the player's own
 * section and rank at the bottom. Init asks the control for fresh duel info and binds five tab
 * toggles. Tab i stands for section i+1, and the player's current section starts selected when the
 * info is already loaded. Turning a tab on filters the rank rows for that section and fills a
 * pooled list of row objects cloned from the first grid child. The bottom labels are refreshed
 * when the view opens and again whenever the mode raises code 1.
 */
namespace com.game.module.BraveDuel
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class BraveDuelRewardView : BaseView<BraveDuelRewardView>
    {
        private List<UIToggle> toggles;
        private List<GameObject> items;
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;
        private UILabel section;
        private UILabel rank;

        public BraveDuelRewardView()
        {
        }

        /// <summary>
        /// Code 1 from the mode means the duel info changed, so only the bottom section and rank
        /// labels are refreshed. The reward list itself depends only on the selected tab.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                this.updateMyAreaInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.updateMyAreaInfo();
        }

        protected override void Init()
        {
            // The request goes out before any widget is bound. Its answer arrives later through
            // DataUpdatedWithParam, and until then the bottom labels show whatever info the mode
            // already has.
            Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
            this.FindInChild<Button>("btn_close").onClick = new UIWidgetContainer.VoidDelegate(this.OnCloseClick);
            // The first grid child serves as both the clone template and the first pooled row.
            // Because of this, items always starts with it, and every new row is added under the
            // same parent.
            this.template = base.FindChild("reward/panel/grid/0");
            this.grid = this.FindInChild<UIGrid>("reward/panel/grid");
            this.scrollView = this.FindInChild<UIScrollView>("reward/panel");
            this.section = this.FindInChild<UILabel>("bottom/area");
            this.rank = this.FindInChild<UILabel>("bottom/rank");
            // After each grid reposition the scroll view is reset, so a shorter list switched in
            // from another tab is not left scrolled past its end.
            this.grid.onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.items = new List<GameObject>();
            this.items.Add(this.template);
            this.toggles = new List<UIToggle>();
            for (int i = 0; i < 5; i++)
            {
                UIToggle item = this.FindInChild<UIToggle>("function/" + i);
                this.toggles.Add(item);
                item.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
                // Only the tab matching the player's section is marked to start active. If the
                // info is not loaded yet, no tab is preselected and the list stays at the template
                // until the player picks one.
                if ((Singleton<BraveDuelMode>.Instance.braveDuelInfo != null) && ((i + 1) == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section))
                {
                    item.startsActive = true;
                }
            }
        }

        /// <summary>
        /// Fills the pooled rows from the given list, reusing existing rows first and cloning the
        /// template for any extra. Rows beyond the list length are hidden rather than destroyed.
        /// Example: with 5 pooled rows and a 3-entry list, rows 0 to 2 are filled and shown, and
        /// rows 3 and 4 are deactivated.
        /// </summary>
        private void initItems(List<SysBraveDuelRankVo> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject item = null;
                if (this.items.Count > i)
                {
                    item = this.items[i];
                    item.SetActive(true);
                }
                else
                {
                    item = NGUITools.AddChild(this.template.transform.parent.gameObject, this.template);
                    item.name = i.ToString();
                    this.items.Add(item);
                }
                SysBraveDuelRankVo vo = list[i];
                // The rank label shows the second element of the row's rank array.
                NGUITools.FindInChild<UILabel>(item, "rank").text = string.Format(LanguageManager.GetWord("BraveDuelRewardView_300"), vo.rank[1]);
                // Each reward entry is a pair of goods id and count. Each row has four slots, and
                // any slot without a matching entry is hidden.
                uint[][] numArray = vo.reward;
                for (int j = 0; j < 4; j++)
                {
                    GameObject go = NGUITools.FindChild(item, "items/" + j);
                    if (numArray.Length > j)
                    {
                        // The item container is added only once per slot and then reinitialised on
                        // every fill, so rows reused from the pool take on the new goods.
                        ItemContainer component = NGUITools.AddMissingComponent<ItemContainer>(go);
                        component.initContainer();
                        component.labelNumber.fontSize = 0x1b;
                        go.SetActive(true);
                        component.setGoods(numArray[j][0], 0, true, 0);
                        component.setItemCount(numArray[j][1], true, false);
                        component.updateGoodsSprite(true);
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
                // The background alternates between two sprites by the parity of rank_id, not by
                // the row's position in the list.
                NGUITools.FindInChild<UISprite>(item, null).spriteName = ((vo.rank_id % 2) != 0) ? "liebiaodi1" : "liebiaodi2";
            }
            if (this.items.Count > list.Count)
            {
                for (int i = list.Count; i < this.items.Count; i++)
                {
                    this.items[i].SetActive(false);
                }
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            base.CloseView();
        }

        /// <summary>
        /// The handler is shared by all five toggles, and it fires for both turning on and turning
        /// off. Only the toggle being turned on rebuilds the list. UIToggle.current identifies
        /// which tab it is, and its index in toggles gives section index+1.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                int index = this.toggles.IndexOf(UIToggle.current);
                List<SysBraveDuelRankVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                // Keeps only the config rows for the selected section whose first rank element
                // equals 2. Those are the only rows this table lists.
                dataListByType = dataListByType.FindAll(e => (e.section == (index + 1)) && (e.rank[0] == 2));
                this.initItems(dataListByType);
                // The grid is repositioned after the rows are filled so that rows hidden or shown
                // this time are laid out again. Its onReposition callback then resets the scroll
                // view.
                this.grid.Reposition();
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        /// <summary>
        /// Sets the bottom labels from the mode's duel info. A section of 0 shows a fixed text
        /// instead of a section number, and a rankId of 0 shows a fixed no-rank text. Otherwise the
        /// config row matching both section and rankId supplies the displayed rank value. With no
        /// info at all, both labels are cleared.
        /// </summary>
        private void updateMyAreaInfo()
        {
            if (Singleton<BraveDuelMode>.Instance.braveDuelInfo != null)
            {
                this.section.text = (Singleton<BraveDuelMode>.Instance.braveDuelInfo.section != 0) ? string.Format(LanguageManager.GetWord("TrumpFightReward_200"), Singleton<BraveDuelMode>.Instance.braveDuelInfo.section) : LanguageManager.GetWord("TrumpFightReward_100");
                List<SysBraveDuelRankVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                if (Singleton<BraveDuelMode>.Instance.braveDuelInfo.rankId == 0)
                {
                    this.rank.text = LanguageManager.GetWord("BraveDuelRewardView_100");
                }
                else
                {
                    SysBraveDuelRankVo vo = dataListByType.Find(delegate (SysBraveDuelRankVo e) {
                        return (e.section == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section) && (e.rank_id == Singleton<BraveDuelMode>.Instance.braveDuelInfo.rankId);
                    });
                    this.rank.text = string.Format(LanguageManager.GetWord("BraveDuelRewardView_200"), vo.rank[1]);
                }
            }
            else
            {
                this.section.text = this.rank.text = string.Empty;
            }
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            // The unsubscribe must match the subscription in RegisterUpdateHandler, so a closed
            // view no longer receives mode updates.
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override string url =>
            "UI/BraveDuel/BraveDuelRewardView.assetbundle";

        public override ViewLayer layerType =>
            ViewLayer.MiddleLayer;

        public override bool isDestroy =>
            true;
    }
}
