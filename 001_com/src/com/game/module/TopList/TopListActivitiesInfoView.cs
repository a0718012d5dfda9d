/*
 * Shows the details of one ranking activity, chosen by an ID that OpenView stores before the view
 * opens. Init binds a header that shows one or two top players and builds reusable reward rows:
 * the "first" row plus three rows under the scroll grid. After opening, and on RankMode update
 * events, UpdateInfo looks up the activity in RankMode's two dictionaries. It fills the header,
 * one row per rank reward and a final goal row with a reward button. Update redraws the countdown
 * about once per second from the stored record, so nothing is shown until UpdateInfo has found the
 * ID.
 */
namespace Com.Game.Module.TopList
{
    using com.game.consts;
    using com.game.module.GiftSevenDay;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.TopList;
    using com.game.module.test;
    using com.game.utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TopListActivitiesInfoView : BaseView<TopListActivitiesInfoView>
    {
        /// <summary>
        /// Activity ID set by OpenView. It is the key into both RankMode dictionaries, filters
        /// parameterised events, and is passed to the rank, reward and guide actions.
        /// </summary>
        private uint m_RainID;
        /// <summary>
        /// Index 0 is the "first" row and indexes 1 to 3 are grid rows. GetItemObj appends more on
        /// demand, and rows are reused across refreshes, never removed.
        /// </summary>
        private List<TopActivitiesItemObj> m_ItemList = new List<TopActivitiesItemObj>();
        private UIGrid m_ItemListGrid;
        private UISprite spr_head;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_look;
        private GameObject doubleHead;
        private UISprite head1;
        private UISprite head2;
        private UILabel lab_name1;
        private UILabel lab_name2;
        /// <summary>
        /// Time.time threshold for the next countdown redraw; starting at 0 makes the first Update
        /// redraw at once.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Last record found for m_RainID. It stays null until UpdateInfo finds the ID and keeps
        /// its old value if a later lookup fails.
        /// </summary>
        private PCustomDataType.PRankActivity m_RankInfo;

        protected override void Init()
        {
            // Hidden until UpdateInfo decides between the single and double header layouts.
            this.doubleHead = base.FindChild("first/doublehead");
            this.doubleHead.SetActive(false);
            this.head1 = base.FindInChild<UISprite>("first/doublehead/head1");
            this.head2 = base.FindInChild<UISprite>("first/doublehead/head2");
            this.lab_name1 = base.FindInChild<UILabel>("first/doublehead/head1/lab_name");
            this.lab_name2 = base.FindInChild<UILabel>("first/doublehead/head2/lab_name");
            this.lab_time = base.FindInChild<UILabel>("lab_time");
            this.spr_head = base.FindInChild<UISprite>("first/singlehead");
            this.lab_name = base.FindInChild<UILabel>("first/singlehead/lab_name");
            this.spr_head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.head1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.head2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.lab_look = base.FindInChild<UILabel>("lab_look");
            // Closes the seven-day gift view if it is open, then opens the rank list for the
            // current ID.
            base.FindInChild<Button>("first/btn_rank").onClick = delegate (GameObject o) {
                if (Singleton<GiftSevenDayView>.Instance.IsOpened)
                {
                    Singleton<GiftSevenDayView>.Instance.CloseView();
                }
                TopListActivitiesView.OpenActivityRank(this.m_RainID);
            };
            // Cleared so the "first" row is always at index 0, where UpdateInfo puts the first
            // reward.
            this.m_ItemList.Clear();
            TopActivitiesItemObj item = new TopActivitiesItemObj();
            item.Init(base.FindChild("first"));
            this.m_ItemList.Add(item);
            this.m_ItemListGrid = base.FindInChild<UIGrid>("scrollview/grid");
            // Reuses existing grid children and clones the grid's first child for missing ones, so
            // the grid needs at least one child. With one child, i=0 uses it and i=1 and i=2 are
            // clones.
            for (int i = 0; i < 3; i++)
            {
                item = new TopActivitiesItemObj();
                if (i < this.m_ItemListGrid.transform.childCount)
                {
                    item.Init(this.m_ItemListGrid.transform.GetChild(i).gameObject);
                }
                else
                {
                    item.Init(NGUITools.AddChild(this.m_ItemListGrid.gameObject, this.m_ItemListGrid.transform.GetChild(0).gameObject));
                }
                this.m_ItemList.Add(item);
            }
            this.m_ItemListGrid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes these same two method delegates; -= matches them by
            // target and method.
            Singleton<RankMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.RankDataUpdatedWithParam);
            Singleton<RankMode>.Instance.dataUpdated += new DataUpateHandler(this.RankDataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.RankDataUpdatedWithParam);
            Singleton<RankMode>.Instance.dataUpdated -= new DataUpateHandler(this.RankDataUpdated);
        }

        public void RankDataUpdated(object sender, int code)
        {
            // Code 110 refreshes whatever activity is shown, with no ID check.
            if (code == 110)
            {
                this.UpdateInfo();
            }
        }

        public void RankDataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 0x6f refreshes only when the payload equals this view's ID; the payload is
            // unboxed as uint.
            if ((code == 0x6f) && (this.m_RainID == ((uint) param)))
            {
                this.UpdateInfo();
            }
        }

        public void OpenView(uint id)
        {
            // Set before base.OpenView so the UpdateInfo call in HandleAfterOpenView reads the new
            // ID.
            this.m_RainID = id;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateInfo();
        }

        private void UpdateTime()
        {
            if (this.m_RankInfo == null)
            {
                return;
            }
            // State 0 shows fixed text. Otherwise the remaining seconds are restTime + GetTime −
            // realtimeSinceStartup, truncated to int; for example 3600 + 100 − 700 gives 3000.
            if (this.m_RankInfo.state == 0)
            {
                this.lab_time.text = LanguageManager.GetWord("TopListActivitiesInfoView_900");
            }
            else
            {
                this.lab_time.text = string.Format(LanguageManager.GetWord("TopListActivitiesInfoView_400"), TimeUtil.GetCountdown((int) ((this.m_RankInfo.restTime + Singleton<RankMode>.Instance.GetTime) - Time.realtimeSinceStartup)));
            }
        }

        public override void Update()
        {
            // Throttles the redraw to once per second of scaled Time.time, while the countdown
            // itself uses real time.
            if (Time.time > this.nextTime)
            {
                this.nextTime = Time.time + 1f;
                this.UpdateTime();
            }
        }

        private void UpdateInfo()
        {
            // The normal dictionary is checked before the special one. If the ID is in neither,
            // the view is left exactly as it was.
            if (Singleton<RankMode>.Instance.m_AcitivitysDic.ContainsKey(this.m_RainID) || Singleton<RankMode>.Instance.m_AcitivitysDicSpecial.ContainsKey(this.m_RainID))
            {
                if (Singleton<RankMode>.Instance.m_AcitivitysDic.ContainsKey(this.m_RainID))
                {
                    this.m_RankInfo = Singleton<RankMode>.Instance.m_AcitivitysDic[this.m_RainID];
                }
                else
                {
                    this.m_RankInfo = Singleton<RankMode>.Instance.m_AcitivitysDicSpecial[this.m_RainID];
                }
                // One top role uses the single header. Two or more fill the double header with the
                // first two, and extras are ignored. With none, placeholder text is shown: in the
                // double layout for ID 0x4e40, otherwise in the single one.
                if (this.m_RankInfo.role.Count == 1)
                {
                    this.spr_head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.m_RankInfo.role[0].topJob);
                    this.lab_name.text = this.m_RankInfo.role[0].topRoleName;
                    NGUITools.SetActive(this.spr_head, true);
                    this.doubleHead.SetActive(false);
                }
                else if (this.m_RankInfo.role.Count > 1)
                {
                    this.head1.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.m_RankInfo.role[0].topJob);
                    this.lab_name1.text = this.m_RankInfo.role[0].topRoleName;
                    this.head2.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.m_RankInfo.role[1].topJob);
                    this.lab_name2.text = this.m_RankInfo.role[1].topRoleName;
                    NGUITools.SetActive(this.spr_head, false);
                    this.doubleHead.SetActive(true);
                }
                else if (this.m_RainID == 0x4e40)
                {
                    this.head1.spriteName = string.Empty;
                    this.lab_name1.text = LanguageManager.GetWord("TopListActivitiesInfoView_800");
                    this.head2.spriteName = string.Empty;
                    this.lab_name2.text = LanguageManager.GetWord("TopListActivitiesInfoView_800");
                    NGUITools.SetActive(this.spr_head, false);
                    this.doubleHead.SetActive(true);
                }
                else
                {
                    this.spr_head.spriteName = string.Empty;
                    this.lab_name.text = LanguageManager.GetWord("TopListActivitiesInfoView_800");
                    NGUITools.SetActive(this.spr_head, true);
                    this.doubleHead.SetActive(false);
                }
                this.UpdateTime();
                // index is the next free row. EnabledItemObj first hides every row so rows left
                // over from a longer earlier list stay hidden, and GetItemObj turns each used row
                // back on.
                int index = 0;
                this.EnabledItemObj();
                for (int i = 0; i < this.m_RankInfo.rankReward.Count; i++)
                {
                    TopActivitiesItemObj itemObj = this.GetItemObj(index);
                    // Only the first three rewards get a title. Later rows keep their previous
                    // title and colour, and row 0 keeps its existing colour.
                    switch (i)
                    {
                        case 0:
                            itemObj.lab_title.text = string.Format(LanguageManager.GetWord("TopListActivitiesInfoView_500"), this.m_RankInfo.rankName, this.m_RankInfo.rankReward[i].pos);
                            break;

                        case 1:
                            itemObj.lab_title.text = string.Format(LanguageManager.GetWord("TopListActivitiesInfoView_600"), this.m_RankInfo.rankName, this.m_RankInfo.rankReward[i].pos);
                            itemObj.lab_title.color = ColorConst.PURPLE_COLOR;
                            break;

                        case 2:
                            itemObj.lab_title.text = string.Format(LanguageManager.GetWord("TopListActivitiesInfoView_700"), this.m_RankInfo.rankName, this.m_RankInfo.rankReward[i].pos);
                            itemObj.lab_title.color = ColorConst.BLUE_COLOR;
                            break;
                    }
                    // Reward rows show the value object instead of a button.
                    itemObj.setBtn(false, 0);
                    itemObj.SetRewardList(this.m_RankInfo.rankReward[i].reward);
                    itemObj.m_gameobject.SetActive(true);
                    index++;
                }
                // The goal row follows the last reward row. With three rewards it gets index 3,
                // the third grid row; with no rewards it is the "first" row.
                TopActivitiesItemObj itemObj2 = this.GetItemObj(index);
                itemObj2.lab_title.text = TopListActivitiesView.GetActivityGoal(this.m_RankInfo);
                itemObj2.lab_title.color = ColorConst.GREEN_COLOR;
                // goalState 1 enables the button. 0 and any other value leave it disabled with
                // different labels.
                itemObj2.setBtn(true, this.m_RankInfo.goalState);
                // Assigning with = replaces the previous handler, so repeated refreshes do not
                // stack requests.
                itemObj2.btn_reward.onClick = delegate (GameObject o) {
                    Singleton<RankControl>.Instance.Send20_4(this.m_RainID);
                };
                itemObj2.SetRewardList(this.m_RankInfo.goalReward);
                itemObj2.m_gameobject.SetActive(true);
                index++;
                this.m_ItemListGrid.Reposition();
                // lab_look may be missing. It is hidden when the info text is empty, and clicking
                // it closes TopListActivitiesView and opens the guide for this ID.
                if (this.lab_look != null)
                {
                    this.lab_look.text = TopListActivitiesView.GetActivityInfo(this.m_RankInfo);
                    NGUITools.SetActive(this.lab_look, this.lab_look.text.Length > 0);
                    NGUITools.FindInChild<UIWidgetContainer>(this.lab_look.gameObject, null).onClick = delegate (GameObject o) {
                        Singleton<TopListActivitiesView>.Instance.CloseView();
                        TopListActivitiesView.OpenActivityGuideID(this.m_RainID);
                    };
                }
            }
        }

        private TopActivitiesItemObj GetItemObj(int index)
        {
            // Adds only one row per call, which is enough because UpdateInfo asks for indexes in
            // ascending order starting at 0. New rows are clones of the grid's first child.
            if (index >= this.m_ItemList.Count)
            {
                TopActivitiesItemObj item = new TopActivitiesItemObj();
                item.Init(NGUITools.AddChild(this.m_ItemListGrid.gameObject, this.m_ItemListGrid.transform.GetChild(0).gameObject));
                this.m_ItemList.Add(item);
            }
            this.m_ItemList[index].m_gameobject.SetActive(true);
            return this.m_ItemList[index];
        }

        private void EnabledItemObj()
        {
            for (int i = 0; i < this.m_ItemList.Count; i++)
            {
                this.m_ItemList[i].m_gameobject.SetActive(false);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public class TopActivitiesItemObj
        {
            public GameObject m_gameobject;
            public UILabel lab_title;
            public Button btn_reward;
            public List<ItemContainer> m_icList;
            public GameObject m_valueObj;
            public UIGrid m_Grid;

            /// <summary>
            /// Binds child widgets by name. btn_reward or m_Grid may be absent, and setBtn and
            /// SetRewardList check for that.
            /// </summary>
            public void Init(GameObject obj)
            {
                this.m_gameobject = obj;
                this.m_Grid = NGUITools.FindInChild<UIGrid>(this.m_gameobject, "grid");
                this.lab_title = NGUITools.FindInChild<UILabel>(this.m_gameobject, "lab_title");
                this.btn_reward = NGUITools.FindInChild<Button>(this.m_gameobject, "btn_reward");
                this.m_valueObj = NGUITools.FindChild(this.m_gameobject, "value");
                this.setBtn(false, 0);
            }

            /// <summary>
            /// Rows without btn_reward are left untouched. Otherwise the value object is visible
            /// exactly when the button is hidden. RewState 0 uses text 100, 1 uses text 200, and
            /// anything else uses text 300.
            /// </summary>
            public void setBtn(bool isActive, uint RewState = 0)
            {
                if (this.btn_reward != null)
                {
                    this.m_valueObj.SetActive(!isActive);
                    ((UIWidgetContainer) this.btn_reward).SetActive(isActive);
                    if (isActive)
                    {
                        this.btn_reward.isEnabled = RewState == 1;
                        this.btn_reward.label.text = (RewState == 0) ? LanguageManager.GetWord("TopListActivitiesInfoView_100") : ((RewState == 1) ? LanguageManager.GetWord("TopListActivitiesInfoView_200") : LanguageManager.GetWord("TopListActivitiesInfoView_300"));
                    }
                }
            }

            /// <summary>
            /// On first use, binds four slots named item0 to item3 under the grid, or under the row
            /// itself if there is no grid. goodlist may therefore hold at most four entries.
            /// </summary>
            public void SetRewardList(List<PCustomDataType.PKeyValue> goodlist)
            {
                int index;
                if (this.m_icList == null)
                {
                    this.m_icList = new List<ItemContainer>();
                    for (index = 0; index < 4; index++)
                    {
                        ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild((this.m_Grid == null) ? this.m_gameobject : this.m_Grid.gameObject, "item" + index)).initContainer();
                        this.m_icList.Add(item);
                    }
                }
                // All slots are hidden first, then the first goodlist.Count are shown and filled.
                // A shorter list leaves the trailing slots hidden.
                for (index = 0; index < this.m_icList.Count; index++)
                {
                    ((UIWidgetContainer) this.m_icList[index]).SetActive(false);
                }
                for (index = 0; index < goodlist.Count; index++)
                {
                    ((UIWidgetContainer) this.m_icList[index]).SetActive(true);
                    this.m_icList[index].setGoods(goodlist[index].key, 0, true, 0);
                    this.m_icList[index].updateGoodsSprite(true);
                    this.m_icList[index].setItemCount(goodlist[index].val, true, false);
                }
                if (this.m_Grid != null)
                {
                    this.m_Grid.Reposition();
                }
            }
        }
    }
}
