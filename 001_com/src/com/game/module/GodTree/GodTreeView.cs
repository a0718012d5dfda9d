/*
 * Drives the tree activity panel: the current level with its experience bar, the cost of one or
 * ten requestPGodtreeWater calls, the rewards tied to the current level, a scrollable list of
 * level rewards that can be claimed, a countdown to the activity end, and a free-use countdown.
 * Init finds the widgets, builds one right-hand row per level that has lvlReward entries, and
 * keeps the reward templates as the first entries of reusable pools. HandleAfterOpenView starts
 * the end countdown and fills every section. Later refreshes come from GodTreeMode's update code 3
 * through DataUpdated, and Update re-checks the free state once per server second.
 */
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GodTree
{
    class GodTreeView : BaseView<GodTreeView>
    {
        private UILabel time_label;
        private UILabel nextnamelvl_label;
        private UILabel nownamelvl_label;
        private UILabel slider_label;
        private Button btn_one;
        private Button btn_ten;
        private Button rule;
        private UISlider progress_slider;
        private UIGrid nextAward_grid;
        private UIGrid nowAward_grid;
        private UIGrid right_grid;
        private GameObject nextAwardItem;
        private GameObject nowAwardItem;
        private GameObject rightItem;
        private UIScrollView right_scrollview;
        private List<GameObject> nowAwardList;
        private List<GameObject> nextAwardList;
        private List<GameObject> rightList;
        private UIArrowScrollMove ScrollArrow;
        private UILabel lab_cost;
        private UILabel lab_costone;
        private UILabel lab_costten;
        private GameObject hhhd;
        private GameObject sprite_costone;
        private UISprite nextaward_bg;
        private UILabel lab_freetips;
        /// <summary>
        /// Config row for the player's current level, set by UpdateViewData; Update reads its cost
        /// when it rewrites the one-use label.
        /// </summary>
        private PGodtreeLvl nowlvlinfo;
        /// <summary>
        /// Last server timestamp Update acted on; it starts at 0, so the first Update after opening
        /// always runs its checks.
        /// </summary>
        private int time;

        public GodTreeView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/GodTree/GodTreeView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // Same id that the rule button passes to RulesView.
                return 0x147;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Every widget is looked up by its child path in the loaded prefab, so renaming a node
            // in the asset breaks the matching lookup here.
            this.sprite_costone = this.FindChild("left/btn_one/type");
            this.hhhd = this.FindChild("left/btn_one/hhhd");
            this.lab_cost = this.FindInChild<UILabel>("left/cost");
            this.lab_freetips = this.FindInChild<UILabel>("left/freetips");
            this.nextaward_bg = this.FindInChild<UISprite>("left/nextbg");
            Button button = this.FindInChild<Button>("btn_close");
            button.onClick = delegate (GameObject o) {
                this.CloseView();
            };
            this.lab_costone = this.FindInChild<UILabel>("left/btn_one/costone");
            this.lab_costten = this.FindInChild<UILabel>("left/btn_ten/costten");
            this.btn_one = this.FindInChild<Button>("left/btn_one");
            // Both action buttons first show a confirmation keyed "GODTREE_WATER". The one button
            // sends 0 and the ten button sends 1 as the second argument.
            this.btn_one.onClick = delegate (GameObject o) {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GodTreeView_700"), "GODTREE_WATER", new ClickCallback(() => {
                    GodTreeControl.Instance.requestPGodtreeWater(GodTreeMode.Instance.pGodTreeData.id, 0);
                    // IsFree is set to true by Update once the free countdown reaches zero; in
                    // that case the view also asks for fresh tree info after the request.
                    if (GodTreeMode.Instance.IsFree)
                    {
                        GodTreeControl.Instance.requestPGodtreeInfo();
                    }
                }), LanguageManager.GetWord("ConfirmView.Ok"), null, string.Empty);
            };
            this.btn_ten = this.FindInChild<Button>("left/btn_ten");
            this.btn_ten.onClick = delegate (GameObject o) {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GodTreeView_700"), "GODTREE_WATER", new ClickCallback(() => {
                    GodTreeControl.Instance.requestPGodtreeWater(GodTreeMode.Instance.pGodTreeData.id, 1);
                    if (GodTreeMode.Instance.IsFree)
                    {
                        GodTreeControl.Instance.requestPGodtreeInfo();
                    }
                }), LanguageManager.GetWord("ConfirmView.Ok"), null, string.Empty);
            };
            this.rule = this.FindInChild<Button>("rule");
            this.rule.onClick = delegate (GameObject o) {
                RulesView.instance.ShowWindow(0x147, null);
            };
            this.time_label = this.FindInChild<UILabel>("left/time");
            this.nextnamelvl_label = this.FindInChild<UILabel>("left/nextnamelvl");
            this.nownamelvl_label = this.FindInChild<UILabel>("left/nowgradelvl");
            this.slider_label = this.FindInChild<UILabel>("left/progress/txt");
            // The chained assignment blanks all four text labels until UpdateViewData and
            // SetTimeValue fill them.
            this.time_label.text = this.nextnamelvl_label.text = this.nownamelvl_label.text = this.slider_label.text = string.Empty;
            this.progress_slider = this.FindInChild<UISlider>("left/progress");
            this.nextAward_grid = this.FindInChild<UIGrid>("left/nextAward");
            this.nowAward_grid = this.FindInChild<UIGrid>("left/nowAward");
            this.right_grid = this.FindInChild<UIGrid>("right/ScrollView/Grid");
            // The async creator's itemList receives every right-hand row below and is handed to
            // ScrollArrow, so the arrows and the grid work on the same set of rows.
            ItemAsynCreater component = NGUITools.AddMissingComponent<ItemAsynCreater>(this.right_grid.gameObject);
            this.right_scrollview = this.FindInChild<UIScrollView>("right/ScrollView");
            this.nextAwardItem = NGUITools.FindChild(this.nextAward_grid.gameObject, "item");
            this.nowAwardItem = NGUITools.FindChild(this.nowAward_grid.gameObject, "item");
            this.rightItem = NGUITools.FindChild(this.right_grid.gameObject, "item");
            // The right template stays hidden and serves only as the source for AddChild clones.
            this.rightItem.SetActive(false);
            (this.ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(this.FindChild("right/scrollmove")).Init(this.right_scrollview.gameObject, component)).autoHideBtn = false;
            this.nowAwardList = new List<GameObject>();
            // Each reward template counts as pooled entry 0, and the update methods clone more
            // only when a level has more rewards than the pool holds.
            this.nowAwardList.Add(this.nowAwardItem);
            this.nextAwardList = new List<GameObject>();
            this.nextAwardList.Add(this.nextAwardItem);
            this.rightList = new List<GameObject>();
            // The row count is the number of levels with at least one lvlReward entry. UpdateRight
            // pairs row i with pGodTreeDatalist[i + 1] by position, not with this filtered list.
            List<PGodtreeLvl> rewardLevels = GodTreeMode.Instance.pGodTreeDatalist.FindAll(o => o.lvlReward.Count > 0);
            int count = rewardLevels.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject item = NGUITools.AddChild(this.right_grid.gameObject, this.rightItem);
                // The 1-based row position becomes the object name, and OnState parses that name
                // back into a level byte.
                item.name = (i + 1).ToString();
                item.GetComponent<UIToggle>().onStateChange = new UIToggle.OnStateChange(this.OnState);
                item.SetActive(false);
                this.rightList.Add(item);
                component.itemList.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Called once at once so the label is filled before the first timer tick. CancelAll
            // drops any earlier SetTimeValue timer before a new one is scheduled.
            this.SetTimeValue();
            vp_Timer.CancelAll("SetTimeValue");
            // Repeats SetTimeValue every second. The repeat count is the number of seconds left:
            // an end time of 1000 with a server time of 940 gives 60 calls.
            vp_Timer.In((float) 1f, new vp_Timer.Callback(this.SetTimeValue), GodTreeMode.Instance.activityOverTime - ServerTime.Instance.Timestamp, (float) 1f, null);
            this.UpdateViewData();
            this.UpdateRight();
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler, which removes the same DataUpdated
            // handler.
            GodTreeMode.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            GodTreeMode.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdated);
        }

        public void DataUpdated(object sender, int code, object param = null)
        {
            // Ignores events from other senders and other codes. The right list is rebuilt only
            // when the model's up flag is set, while the left side is refreshed on every code-3
            // event.
            if ((sender == GodTreeMode.Instance) && (code == GodTreeMode.Instance.UPDATE_CODE_3))
            {
                if (GodTreeMode.Instance.up)
                {
                    this.UpdateRight();
                }
                this.UpdateViewData();
            }
        }

        private void UpdateViewData()
        {
            // Looks up the row whose lvl equals the current level; its expSum and cost feed the
            // labels below.
            this.nowlvlinfo = GodTreeMode.Instance.pGodTreeDatalist.Find(o => o.lvl == GodTreeMode.Instance.pGodTreeInfo.lvl);
            this.nownamelvl_label.text = string.Format(LanguageManager.GetWord("GodTreeView_300"), GodTreeMode.Instance.pGodTreeInfo.lvl);
            this.slider_label.text = GodTreeMode.Instance.pGodTreeInfo.exp + "/" + this.nowlvlinfo.expSum;
            // The slider gets the fraction of the level filled, for example exp 30 of expSum 120
            // gives 0.25.
            this.progress_slider.value = ((float)GodTreeMode.Instance.pGodTreeInfo.exp) / ((float)this.nowlvlinfo.expSum);
            this.lab_cost.text = string.Format(LanguageManager.GetWord("GodTreeView_200"), this.nowlvlinfo.cost);
            this.lab_costone.text = string.Format(LanguageManager.GetWord("GodTreeView_1100"), this.nowlvlinfo.cost);
            // The ten-use cost is shown as ten times the single cost, for example cost 15 shows
            // 150.
            this.lab_costten.text = string.Format(LanguageManager.GetWord("GodTreeView_1100"), this.nowlvlinfo.cost * 10);
            // The last level is taken to be lvl equal to the list count minus one, for example lvl
            // 10 in an 11-entry list. At that level with a full bar, both action buttons are
            // hidden.
            if ((GodTreeMode.Instance.pGodTreeInfo.lvl == (GodTreeMode.Instance.pGodTreeDatalist.Count - 1)) && ((float)GodTreeMode.Instance.pGodTreeInfo.exp == (float)this.nowlvlinfo.expSum))
            {
                this.btn_one.SetActive(false);
                this.btn_ten.SetActive(false);
            }
            this.updateWaterAwardItem(GodTreeMode.Instance.pGodTreeInfo.lvl);
        }

        /// <summary>
        /// Fills the current-reward grid from the waterReward list of the given level. All pooled
        /// items are hidden first, index j reuses pool slot j or clones the template past the end,
        /// and leftover slots stay hidden. For example, a pool of 2 and 3 rewards clones one item.
        /// </summary>
        private void updateWaterAwardItem(byte lvl)
        {
            PGodtreeLvl levelInfo = GodTreeMode.Instance.pGodTreeDatalist.Find(o => o.lvl == lvl);
            for (int i = 0; i < this.nowAwardList.Count; i++)
            {
                this.nowAwardList[i].SetActive(false);
            }
            for (int j = 0; j < levelInfo.waterReward.Count; j++)
            {
                GameObject gameObject = null;
                if (j >= this.nowAwardList.Count)
                {
                    gameObject = NGUITools.AddChild(this.nowAward_grid.gameObject, this.nowAwardItem);
                    this.nowAwardList.Add(gameObject);
                }
                else
                {
                    gameObject = this.nowAwardList[j];
                }
                // AddMissingComponent attaches ItemContainer only once per pooled object, so
                // reused items keep their container. The reward key sets the goods and val sets
                // the count.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
                container.setGoods(levelInfo.waterReward[j].key, 0, true, 0);
                container.setItemCount(levelInfo.waterReward[j].val, true, false);
                container.updateGoodsSprite(true);
                gameObject.SetActive(true);
            }
            // Reposition lays out the grid again after children are activated.
            this.nowAward_grid.Reposition();
        }

        /// <summary>
        /// Shows the lvlReward list of the given level in the next-reward area. UpdateRight calls
        /// it for level current + 1, and OnState calls it for the clicked row. It uses the same
        /// pool rules as updateWaterAwardItem. If no row matches lvl, the label and grid are hidden
        /// but the background stays shown.
        /// </summary>
        private void updateNextAwardItem(byte lvl)
        {
            NGUITools.SetActive(this.nextaward_bg, true);
            this.nextAward_grid.SetActive(true);
            NGUITools.SetActive(this.nextnamelvl_label, true);
            for (int i = 0; i < this.nextAwardList.Count; i++)
            {
                this.nextAwardList[i].SetActive(false);
            }
            PGodtreeLvl levelInfo = GodTreeMode.Instance.pGodTreeDatalist.Find(o => o.lvl == lvl);
            if (levelInfo != null)
            {
                this.nextnamelvl_label.text = string.Format(LanguageManager.GetWord("GodTreeView_100"), lvl);
                NGUITools.SetActive(this.nextnamelvl_label, true);
                for (int j = 0; j < levelInfo.lvlReward.Count; j++)
                {
                    GameObject gameObject = null;
                    if (j >= this.nextAwardList.Count)
                    {
                        gameObject = NGUITools.AddChild(this.nextAward_grid.gameObject, this.nextAwardItem);
                        this.nextAwardList.Add(gameObject);
                    }
                    else
                    {
                        gameObject = this.nextAwardList[j];
                    }
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(gameObject).initContainer();
                    container.setGoods(levelInfo.lvlReward[j].key, 0, true, 0);
                    container.setItemCount(levelInfo.lvlReward[j].val, true, false);
                    container.updateGoodsSprite(true);
                    gameObject.SetActive(true);
                }
                this.nextAward_grid.SetActive(true);
                this.nextAward_grid.Reposition();
            }
            else
            {
                NGUITools.SetActive(this.nextnamelvl_label, false);
                this.nextAward_grid.SetActive(false);
            }
        }

        private void UpdateRight()
        {
            bool flag = true;
            int index = 0;
            for (int i = 0; i < this.rightList.Count; i++)
            {
                // Row i shows entry i + 1 of the level list, so entry 0 never gets a row.
                PGodtreeLvl levelInfo = GodTreeMode.Instance.pGodTreeDatalist[i + 1];
                GameObject item = this.rightList[i];
                NGUITools.FindInChild<UILabel>(item, "grade").text = string.Format(LanguageManager.GetWord("GodTreeView_400"), levelInfo.lvl);
                // Levels already in pGodTreeInfo.lvlReward show "open". Other rows show "close",
                // and the hhhd marker appears only when the level has been reached. The first such
                // claimable row is remembered as the scroll target.
                if (!GodTreeMode.Instance.pGodTreeInfo.lvlReward.Contains(levelInfo.lvl))
                {
                    NGUITools.FindChild(item, "close").SetActive(true);
                    NGUITools.FindChild(item, "open").SetActive(false);
                    if (levelInfo.lvl > GodTreeMode.Instance.pGodTreeInfo.lvl)
                    {
                        NGUITools.FindChild(item, "hhhd").SetActive(false);
                    }
                    else
                    {
                        NGUITools.FindChild(item, "hhhd").SetActive(true);
                        if (flag)
                        {
                            index = i;
                            flag = false;
                        }
                    }
                }
                else
                {
                    NGUITools.FindChild(item, "close").SetActive(false);
                    NGUITools.FindChild(item, "open").SetActive(true);
                    NGUITools.FindChild(item, "hhhd").SetActive(false);
                }
                // highbg marks the row for level current + 1. At the final level it marks the last
                // row instead.
                if (levelInfo.lvl == (GodTreeMode.Instance.pGodTreeInfo.lvl + 1))
                {
                    NGUITools.FindChild(item, "highbg").SetActive(true);
                }
                else if ((i == (this.rightList.Count - 1)) && (GodTreeMode.Instance.pGodTreeInfo.lvl == GodTreeMode.Instance.pGodTreeDatalist[GodTreeMode.Instance.pGodTreeDatalist.Count - 1].lvl))
                {
                    NGUITools.FindChild(item, "highbg").SetActive(true);
                }
                else
                {
                    NGUITools.FindChild(item, "highbg").SetActive(false);
                }
                item.SetActive(true);
            }
            // With no claimable row, scrolling falls back to the current level's row. For example,
            // lvl 4 gives index 3 and a scroll to position 4, while lvl 0 leaves index 0.
            if (flag && (GodTreeMode.Instance.pGodTreeInfo.lvl != 0))
            {
                index = GodTreeMode.Instance.pGodTreeInfo.lvl - 1;
            }
            this.right_grid.Reposition();
            // The scroll helper is given a 1-based row position.
            this.ScrollArrow.AutoMoveAppointedPosionY(index + 1);
            // Below the last level, the next level's rewards are shown. At the last level the
            // whole next-reward block is hidden.
            if (GodTreeMode.Instance.pGodTreeInfo.lvl != (GodTreeMode.Instance.pGodTreeDatalist.Count - 1))
            {
                this.updateNextAwardItem((byte) (GodTreeMode.Instance.pGodTreeInfo.lvl + 1));
            }
            else
            {
                NGUITools.SetActive(this.nextaward_bg, false);
                this.nextAward_grid.SetActive(false);
                NGUITools.SetActive(this.nextnamelvl_label, false);
            }
        }

        /// <summary>
        /// Only the toggle turning on is handled. The row name gives the level. A level that has
        /// been reached but not claimed sends requestPGodtreeLvlReWard and flips the row to "open"
        /// at once, without waiting for the reply. Every click then shows that level's rewards and
        /// leaves highbg on the clicked row only.
        /// </summary>
        private void OnState(bool state)
        {
            if (state)
            {
                GameObject gameObject = UIToggle.current.gameObject;
                byte key = byte.Parse(gameObject.name);
                if ((key <= GodTreeMode.Instance.pGodTreeInfo.lvl) && !GodTreeMode.Instance.pGodTreeInfo.lvlReward.Contains(key))
                {
                    GodTreeControl.Instance.requestPGodtreeLvlReWard(GodTreeMode.Instance.pGodTreeData.id, key);
                    NGUITools.FindChild(gameObject, "open").SetActive(true);
                    NGUITools.FindChild(gameObject, "hhhd").SetActive(false);
                }
                this.updateNextAwardItem(byte.Parse(gameObject.name));
                for (int i = 0; i < this.rightList.Count; i++)
                {
                    if (this.rightList[i].name == gameObject.name)
                    {
                        NGUITools.FindChild(this.rightList[i], "highbg").SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(this.rightList[i], "highbg").SetActive(false);
                    }
                }
            }
        }

        private void SetTimeValue()
        {
            // The remaining seconds are clamped at zero, so after the end time the label switches
            // to the ended text instead of counting down.
            int num = GodTreeMode.Instance.activityOverTime - ServerTime.Instance.Timestamp;
            if (num < 0)
            {
                num = 0;
            }
            string timeDdHhmmss = TimeUtil.GetTimeDdHhmmss(num);
            if (num == 0)
            {
                this.time_label.text = LanguageManager.GetWord("GodTreeView_600");
            }
            else
            {
                this.time_label.text = string.Format(LanguageManager.GetWord("GodTreeView_500"), timeDdHhmmss);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Stops the countdown timer so it does not keep writing to the closed view's label.
            vp_Timer.CancelAll("SetTimeValue");
        }

        public override void Update()
        {
            // Timestamp is compared with the stored time, so the body runs at most once per change
            // of server time, not every frame.
            if ((ServerTime.Instance.Timestamp - this.time) > 0)
            {
                this.time = ServerTime.Instance.Timestamp;
                // The free countdown runs only while isFreeEmpty is 1 and the activity end is
                // still ahead. The seconds left are FreeCountTime minus the server time.
                if ((GodTreeMode.Instance.pGodTreeInfo.isFreeEmpty == 1) && (GodTreeMode.Instance.activityOverTime > ServerTime.Instance.Timestamp))
                {
                    int timestamp = GodTreeMode.Instance.FreeCountTime - ServerTime.Instance.Timestamp;
                    // When the countdown is done, IsFree is set for the confirm callbacks, the
                    // free tip and the hhhd marker are shown, the cost label uses the
                    // "GodTreeView_1200" format, and the cost icon is hidden.
                    if (timestamp <= 0)
                    {
                        timestamp = 0;
                        GodTreeMode.Instance.IsFree = true;
                        this.lab_freetips.text = LanguageManager.GetWord("GodTreeView_900");
                        this.hhhd.SetActive(true);
                        this.lab_costone.text = string.Format(LanguageManager.GetWord("GodTreeView_1200"), this.nowlvlinfo.cost);
                        this.sprite_costone.SetActive(false);
                    }
                    else
                    {
                        // While counting down, the tip adds the remaining time as hours, minutes
                        // and seconds, and the normal cost label and icon come back.
                        this.hhhd.SetActive(false);
                        this.lab_freetips.text = LanguageManager.GetWord("GodTreeView_800") + TimeUtil.GetTimeHhmmss(timestamp);
                        if (this.nowlvlinfo != null)
                        {
                            this.lab_costone.text = string.Format(LanguageManager.GetWord("GodTreeView_1100"), this.nowlvlinfo.cost);
                            this.sprite_costone.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Without a free countdown, or after the activity end, the marker is hidden
                    // and the "GodTreeView_1000" tip and normal cost are shown.
                    this.hhhd.SetActive(false);
                    this.lab_freetips.text = LanguageManager.GetWord("GodTreeView_1000");
                    if (this.nowlvlinfo != null)
                    {
                        this.lab_costone.text = string.Format(LanguageManager.GetWord("GodTreeView_1100"), this.nowlvlinfo.cost);
                        this.sprite_costone.SetActive(true);
                    }
                }
            }
        }
    }
}
