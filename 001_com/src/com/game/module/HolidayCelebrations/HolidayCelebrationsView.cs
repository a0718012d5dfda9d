/*
 * Builds the holiday celebration window: one tab per holiday config row, each tab driving one
 * sub-view, with a banner described by the selected row. Init creates every tab hidden and shows
 * only the copy-double tab, and only while server time is inside its configured window. After
 * opening, the view has HolidayCelebrationsMode request data from several modules. UpdateHandler
 * then reveals a tab when the matching module reports an open activity, and ResetToggle keeps some
 * visible tab selected. Selecting a tab runs onToggleChange, which swaps the visible sub-view, and
 * Update refreshes the tab markers about once per second.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Activity;
using com.game.module.HolidayCelebrations;
using com.game.module.InvestPlan;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Exchange;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.HolidayCelebrations
{
    internal class HolidayCelebrationsView : BaseView<HolidayCelebrationsView>
    {
        public override string url
        {
            get
            {
                return "UI/HolidayCelebrations/HolidayCelebrationsView.assetbundle";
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
            get { return ViewType.NormalView; }
        }

        public override int panelID
        {
            get
            {
                return 344;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        private UIScrollView functionScroll;
        private UIGrid grid;
        private GameObject functionItem;
        private UILabel font1;
        private UILabel font2;
        private GameObject texture;
        private List<GameObject> textures;

        private GameObject hhhd1;
        private GameObject hhhd2;
        private GameObject hhhd5;
        private GameObject hhhd6;
        private Dictionary<int, SimpleView> viewDic = new Dictionary<int, SimpleView>();

        public Dictionary<int, UIToggle> Toggles = new Dictionary<int, UIToggle>();
        private LandingView landingV;
        private HPayView hpayV;
        private FireworksView fireworksV;
        private CostView costV;
        private CelebrationCrazyView CelebrationCrazyV;
        public CelebrationDuihuanView CelebrationDuihuanV;
        private CopydoubleView copydoubleV;

        private SysHoliday holidayCopyDouble;
        private uint CopyDoubleStartTime;
        private uint CopyDoubleEndTime;

        protected override void Init()
        {
            font1 = FindInChild<UILabel>("Texture/font");
            font2 = FindInChild<UILabel>("Texture/font2");
            texture = FindChild("Texture");
            texture.SetActive(false);
            textures = new List<GameObject>();
            // The banner pictures are the children Texture1 to Texture3, stored at indices 0 to 2,
            // so photo number n maps to textures[n - 1].
            for (int i = 1; i <= 3; i++)
            {
                this.textures.Add(NGUITools.FindChild(texture, "Texture" + i));
            }
            FindInChild<Button>("btn_close").onClick =
                delegate (GameObject o)
                {
                    this.CloseView();
                };

            this.functionScroll = FindInChild<UIScrollView>("function");
            this.grid = FindInChild<UIGrid>("function/grid");
            this.functionItem = NGUITools.FindChild(this.grid.gameObject, "0btn_tz");
            this.functionItem.SetActive(false);
            // Tabs are matched by position: grid child "1" serves the first record, "2" the
            // second, and any missing child is cloned from the hidden template.
            var list = BaseDataMgr.instance.GetDataListByType<SysHoliday>();
            for (var i = 0; i < list.Count; i++)
            {
                var o = NGUITools.FindChild(this.grid.gameObject, (i + 1).ToString());
                if (o == null)
                {
                    o = NGUITools.AddChild(this.grid.gameObject, this.functionItem);
                    o.name = (i + 1).ToString();
                }
                var toggle = o.GetComponent<UIToggle>();
                NGUITools.FindInChild<UILabel>(toggle.gameObject, "name").text = list[i].tab;
                NGUITools.FindInChild<UILabel>(toggle.gameObject, "nameselect").text = list[i].tab;
                // Renaming the toggle renames its GameObject to the record id, which
                // onToggleChange later parses. For example, a third row with id 8 ends up named
                // "8".
                toggle.name = list[i].id.ToString();
                toggle.onStateChange = onToggleChange;
                toggle.value = false;
                // Toggles is keyed by record id, so the lookups of ids 1, 2, 5, 6 and 8 below and
                // in UpdateHandler require those rows to exist in the config.
                this.Toggles[(int)list[i].id] = toggle;
                // Every tab starts hidden and is revealed only by the copy-double check below or
                // by UpdateHandler.
                o.SetActive(false);
            }
            this.grid.Reposition();

            // Each sub-view is bound to its named child and stays hidden until its tab is
            // selected.
            this.landingV = new LandingView();
            this.landingV.buildView(NGUITools.FindChild(this.gameObject, "landing"));
            this.landingV.Hide();

            this.hpayV = new HPayView();
            this.hpayV.buildView(NGUITools.FindChild(this.gameObject, "pay"));
            this.hpayV.Hide();

            this.fireworksV = new FireworksView();
            this.fireworksV.buildView(NGUITools.FindChild(this.gameObject, "fireworks"));
            this.fireworksV.Hide();

            this.costV = new CostView();
            this.costV.buildView(NGUITools.FindChild(this.gameObject, "cost"));
            this.costV.Hide();

            this.CelebrationCrazyV = new CelebrationCrazyView();
            this.CelebrationCrazyV.buildView(NGUITools.FindChild(this.gameObject, "celebrationCrazy"));
            this.CelebrationCrazyV.Hide();

            this.CelebrationDuihuanV = new CelebrationDuihuanView();
            this.CelebrationDuihuanV.buildView(NGUITools.FindChild(this.gameObject, "celebrationDuihuan"));
            this.CelebrationDuihuanV.Hide();

            this.copydoubleV = new CopydoubleView();
            this.copydoubleV.buildView(NGUITools.FindChild(this.gameObject, "copyDouble"));
            this.copydoubleV.Hide();

            this.holidayCopyDouble = BaseDataMgr.instance.GetDataById<SysHoliday>(8u);
            this.CopyDoubleStartTime = TimeUtil.ConvertDateTimeInt(new DateTime(holidayCopyDouble.time[0][0],
                holidayCopyDouble.time[0][1],
                holidayCopyDouble.time[0][2],
                holidayCopyDouble.time[0][3],
                holidayCopyDouble.time[0][4],
                holidayCopyDouble.time[0][5]));

            this.CopyDoubleEndTime = TimeUtil.ConvertDateTimeInt(new DateTime(holidayCopyDouble.time[1][0],
                holidayCopyDouble.time[1][1],
                holidayCopyDouble.time[1][2],
                holidayCopyDouble.time[1][3],
                holidayCopyDouble.time[1][4],
                holidayCopyDouble.time[1][5]));
            // Both bounds are exclusive, the same test HolidayCelebrationsMode.IsOpen uses for
            // this window.
            if (ServerTime.Instance.Timestamp > this.CopyDoubleStartTime && ServerTime.Instance.Timestamp < this.CopyDoubleEndTime)
            {
                this.Toggles[8].SetActive(true);
            }
            else
            {
                this.Toggles[8].SetActive(false);
            }

            if (this.Toggles[8].gameObject.activeSelf)
            {
                // Shown directly, without selecting the tab or setting oldOpenView, so
                // ResetToggle's first call hides it explicitly before selecting a tab.
                this.copydoubleV.Show();
            }

            // Only tabs 1, 2, 5 and 6 carry a marker; Update switches each one on its module's
            // flag.
            this.hhhd1 = NGUITools.FindChild(this.Toggles[1].gameObject, "hhhd");
            this.hhhd2 = NGUITools.FindChild(this.Toggles[2].gameObject, "hhhd");
            this.hhhd5 = NGUITools.FindChild(this.Toggles[5].gameObject, "hhhd");
            this.hhhd6 = NGUITools.FindChild(this.Toggles[6].gameObject, "hhhd");
        }

        protected override void HandleAfterOpenView()
        {
            // Replies arrive later through UpdateHandler, which has to be subscribed by
            // RegisterUpdateHandler to receive them.
            Singleton<HolidayCelebrationsMode>.Instance.RequestData();
        }

        /// <summary>
        /// Every subscription here has a matching removal in CancelUpdateHandler; keep the two
        /// lists in step so the handler never stays attached to a singleton.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<InvestPlanMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<MallMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<HolidayCelebrationsMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<ExchangeMode>.Instance.dataUpdated += UpdateHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<InvestPlanMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<MallMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<HolidayCelebrationsMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<ExchangeMode>.Instance.dataUpdated -= UpdateHandler;
        }
        /// <summary>
        /// Maps each (sender, code) pair to one tab: login limit to 1, activity info to 2, mall
        /// limit info to 3, pay rank list to 4, gift tasks to 5 and exchange to 6. InvestPlanMode
        /// feeds two tabs and is told apart only by code. A tab is only ever shown here, never
        /// hidden.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (sender == Singleton<ActivityMode>.Instance && code == ActivityMode.UPDATE_LOGIN_LIMIT_TIME)
            {
                if (Singleton<ActivityMode>.Instance.isOpenHolidayCelebrations)
                {
                    this.Toggles[1].SetActive(true);
                    this.ResetToggle();
                }
            }
            else if (sender == Singleton<InvestPlanMode>.Instance && code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITY)
            {
                if (Singleton<InvestPlanMode>.Instance.isOpenHolidayCelebrations)
                {
                    this.Toggles[2].SetActive(true);
                    this.ResetToggle();
                }
            }
            else if (sender == Singleton<MallMode>.Instance && code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
            {
                if (Singleton<MallMode>.Instance.isOpenHolidayCelebrations)
                {
                    this.Toggles[3].SetActive(true);
                    this.ResetToggle();
                }
            }
            else if (sender == Singleton<InvestPlanMode>.Instance && code == Singleton<InvestPlanMode>.Instance.UPDATE_PAYTOPLIST)
            {
                if (Singleton<InvestPlanMode>.Instance.isOpenHolidayCelebrationsPayRank)
                {
                    this.Toggles[4].SetActive(true);
                    this.ResetToggle();
                }
            }
            else if (sender == Singleton<HolidayCelebrationsMode>.Instance && code == Singleton<HolidayCelebrationsMode>.Instance.UPDATE_CODE_GiftHolidayTaskMsg)
            {
                if (Singleton<HolidayCelebrationsMode>.Instance.isOpenHolidayCelebrations)
                {
                    this.Toggles[5].SetActive(true);
                    this.ResetToggle();
                }
            }
            else if (sender == Singleton<ExchangeMode>.Instance && code == ExchangeMode.UPDATE_ACT_EXCHANGE)
            {
                if (Singleton<ExchangeMode>.Instance.isOpenHolidayCelebrations)
                {
                    this.Toggles[6].SetActive(true);
                    this.ResetToggle();
                }
            }
        }

        /// <summary>
        /// Stays true until the first ResetToggle call, that is, until the first module reports an
        /// open activity.
        /// </summary>
        private bool isOpen = true;
        /// <summary>
        /// The sub-view currently shown for the selected tab; it is hidden before the next one is
        /// shown.
        /// </summary>
        private SimpleView oldOpenView;

        /// <summary>
        /// The first call hides the copy-double view Init may have shown, then selects the first
        /// visible unselected tab in the dictionary's enumeration order. Later calls select a tab
        /// only if no visible tab is already selected, so an existing selection survives when more
        /// tabs appear.
        /// </summary>
        private void ResetToggle()
        {
            bool hasOpenAct = false;
            if (this.isOpen)
            {
                copydoubleV.Hide();
                this.isOpen = false;
                foreach (var item in this.Toggles.Values)
                {
                    if (item.gameObject.activeSelf && !item.value)
                    {
                        item.value = true;
                        break;
                    }
                }
                // Re-lays the grid because a tab has just been made visible.
                this.grid.Reposition();
            }
            else
            {
                foreach (var item in this.Toggles.Values)
                {
                    if (item.gameObject.activeSelf && item.value)
                    {
                        hasOpenAct = true;
                        break;
                    }
                }
                if (!hasOpenAct)
                {
                    foreach (var item in this.Toggles.Values)
                    {
                        if (item.gameObject.activeSelf && !item.value)
                        {
                            item.value = true;
                            break;
                        }
                    }
                }
                this.grid.Reposition();
            }
        }

        private void onToggleChange(bool state)
        {
            // Only the newly selected toggle acts; the old toggle's deselect event is ignored, and
            // the old sub-view is hidden through oldOpenView instead.
            if (state)
            {
                // The toggle's name holds the record id that Init assigned.
                var data = BaseDataMgr.instance.GetDataById<SysHoliday>(Convert.ToUInt32(UIToggle.current.name));
                // photo 0 means no banner. Otherwise the banner shows the first two
                // comma-separated parts of language, so language must contain at least two parts.
                if (data.photo != 0)
                {
                    string[] langs = StringUtils.SplitVoString(data.language, ",");
                    this.font1.text = langs[0];
                    this.font2.text = langs[1];

                    // Only the picture matching photo is shown: photo 2 enables textures[1] and
                    // disables textures[0] and textures[2].
                    for (var i = 1; i <= this.textures.Count; i++)
                    {
                        this.textures[i - 1].SetActive(data.photo == i);
                    }
                    this.texture.SetActive(true);
                }
                else
                {
                    this.texture.SetActive(false);
                }

                if (oldOpenView != null)
                {
                    oldOpenView.Hide();
                    oldOpenView = null;
                }

                switch (Int32.Parse(UIToggle.current.name))
                {
                    case 1:
                        this.landingV.Show();
                        oldOpenView = this.landingV;
                        break;
                    case 2:
                        this.hpayV.Show();
                        oldOpenView = this.hpayV;
                        break;
                    case 3:
                        this.fireworksV.Show();
                        oldOpenView = this.fireworksV;
                        break;
                    case 4:
                        this.costV.Show();
                        oldOpenView = this.costV;
                        break;
                    case 5:
                        this.CelebrationCrazyV.Show();
                        oldOpenView = this.CelebrationCrazyV;
                        break;
                    case 6:
                        this.CelebrationDuihuanV.Show();
                        oldOpenView = this.CelebrationDuihuanV;
                        break;
                    case 7:

                        break;
                    case 8:
                        this.copydoubleV.Show();
                        oldOpenView = this.copydoubleV;
                        break;
                }
            }
        }

        float lastUpdateDownCountTime = -1;
        public override void Update()
        {
            // lastUpdateDownCountTime starts at -1, so the first frame refreshes at once; after
            // that the markers refresh at most about once per second of real time.
            if (Time.realtimeSinceStartup - this.lastUpdateDownCountTime > 1)
            {
                this.lastUpdateDownCountTime = Time.realtimeSinceStartup;

                this.hhhd1.SetActive(Singleton<ActivityMode>.Instance.ShowHHHdHolidayCelebrations);
                this.hhhd2.SetActive(Singleton<InvestPlanMode>.Instance.ShowHHHdHolidayCelebrations);
                this.hhhd5.SetActive(Singleton<HolidayCelebrationsMode>.Instance.ShowHHHdHolidayCelebrationsCrazy);
                this.hhhd6.SetActive(Singleton<ExchangeMode>.Instance.ShowHHHdHolidayCelebrations);
            }
        }

        /// <summary>
        /// Hides every sub-view, including ones never selected, so none is left visible when the
        /// window closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            landingV.Hide();
            hpayV.Hide();
            fireworksV.Hide();
            costV.Hide();
            CelebrationCrazyV.Hide();
            CelebrationDuihuanV.Hide();
            copydoubleV.Hide();
        }
    }
}
