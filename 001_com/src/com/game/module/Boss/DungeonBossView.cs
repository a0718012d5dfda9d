/*
 * Runs a boss hub window that hosts several boss sub-panels, each a singleton view whose
 * gameObject Init binds to a child of this window. Three left toggles (server, my, cross-server)
 * pick which set of function tabs OnChangeFunction shows. Picking a function tab runs onFunChange,
 * which checks that tab's unlock state, sets the title, opens that sub-view and closes the others,
 * or falls back to the last accepted tab. OpenView(guidID) stores defaultGuideID,
 * HandleAfterOpenView uses it to choose the left toggle, and OnChangeFunction uses it once to
 * preselect a tab and then clears it. OpenLog fills a reusable list of drop log rows, and Update
 * refreshes the wild boss hint about once a second.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.utils;
using com.game.module.WildBoss;
using com.game.data;
using com.game.module.CrossBoss;
using com.game.manager;
using com.game.consts;
using com.game.module.main;
using Assets.Scripts.com.game.module.Tips;

namespace Com.Game.Module.Boss
{
	class DungeonBossView : BaseView<DungeonBossView>
	{
		public override string url
		{
			get
			{
				return "UI/Boss/DungeonBossView.assetbundle";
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
		/// <summary>
		/// Function tabs along the top; all seven send their state changes to onFunChange, which
		/// tells them apart through UIToggle.current.
		/// </summary>
		UIToggle tag_RandEvel;
		UIToggle tag_WildBoss;
		UIToggle tag_RandomBoss;
		UIToggle tag_WorldBoss;
		UIToggle tag_HellBoss;
		UIToggle tag_BossHome;
        UIToggle tag_CrossServer;
        /// <summary>
        /// Left-column toggle; with tag_my and tag_crossServer it sets curLeftToggle, and that
        /// decides which function tabs OnChangeFunction leaves visible.
        /// </summary>
        UIToggle tag_server;

		UIToggle tag_my;
        UIToggle tag_crossServer;
		/// <summary>
		/// Hint object under the "my" toggle, shown by UpdateTabHHHd while HellBossMode.ShowTips is
		/// true.
		/// </summary>
		GameObject tag_my_hhhd;

		UILabel lab_title;
		UIGrid fcGrid;
		private GameObject log;
		private UIGrid gri_log;
		private GameObject go_logItem;
        /// <summary>
        /// Hint object under the wild boss tab; Update shows it while WildBossMode.ShowTips is true
        /// and the tab has not been clicked.
        /// </summary>
        private GameObject wildBossHHHd;

		/// <summary>
		/// Last accepted left toggle. The locked-module handlers set it back on to undo a rejected
		/// switch.
		/// </summary>
		private UIToggle curLeftToggle;
        /// <summary>
        /// Last function tab that passed its unlock check; it stays null until the first tab is
        /// accepted, so a locked tab can't be reverted before then.
        /// </summary>
        private UIToggle tog_last;

        /// <summary>
        /// Starts at -1 so that once any positive time has passed, the first Update sees a gap of
        /// more than one second and refreshes the hint at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Holds either a NewbieGuideType or a ModuleID value passed to OpenView;
        /// HandleAfterOpenView and OnChangeFunction read it, and OnChangeFunction resets it to 0
        /// after one use.
        /// </summary>
        private int defaultGuideID;

        public override int panelID
		{
			get { return (int)PanelConst.NUM_Boss_Main; }
		}
        public override bool IsShowMoney
        {
            get { return true; }
        }
        protected override void Init()
		{
			log = FindChild("log");
			go_logItem = FindChild("log/scrollView/grid/0");
			this.FindInChild<Button>("log/btn_close").onClick = delegate(GameObject o) { log.SetActive(false); };
			gri_log = this.FindInChild<UIGrid>("log/scrollView/grid");
			// Each time OpenLog repositions the grid, the log scroll view is reset to its start
			// position.
			gri_log.onReposition = this.FindInChild<UIScrollView>("log/scrollView").ResetPosition;

			this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
			{
				CloseView();
			};
			lab_title = this.FindInChild<UILabel>("title_bg/title");
			this.fcGrid = this.FindInChild<UIGrid>("function");
			this.tag_RandEvel = this.FindInChild<UIToggle>("function/randevel");
			this.tag_WildBoss = this.FindInChild<UIToggle>("function/wordboss");
			this.tag_RandomBoss = this.FindInChild<UIToggle>("function/randboss");
			this.tag_WorldBoss = this.FindInChild<UIToggle>("function/WorldBoss");
			this.tag_HellBoss = this.FindInChild<UIToggle>("function/hellBoss");
            this.tag_BossHome = this.FindInChild<UIToggle>("function/bossHome");
            this.tag_CrossServer = this.FindInChild<UIToggle>("function/crossServer");

            // One handler serves every function tab; it acts only on the toggle being switched on.
            this.tag_CrossServer.onStateChange = this.tag_BossHome.onStateChange = this.tag_HellBoss.onStateChange = this.tag_RandEvel.onStateChange = this.tag_WildBoss.onStateChange = this.tag_RandomBoss.onStateChange = this.tag_WorldBoss.onStateChange = onFunChange;

			this.tag_server = this.FindInChild<UIToggle>("left/server");
			this.tag_my = this.FindInChild<UIToggle>("left/my");
			this.tag_my_hhhd = FindChild("left/my/tips");
			this.tag_crossServer = this.FindInChild<UIToggle>("left/crossServer");

			// Left toggles respond only to being switched on; switching off is left to the toggle
			// group.
			this.tag_server.onStateChange = delegate (bool s)
			{
				if (s)
				{
					this.curLeftToggle = this.tag_server;
					this.OnChangeFunction();
				}
			};

			this.tag_my.onStateChange = delegate (bool s)
			{
				if (s)
				{
					// If the module is locked, the previous left toggle is turned back on so the
					// selection snaps back; with no previous toggle the rejected one simply is not
					// recorded.
					if (!OpenLevelLimitManager.CheckOpenState((int)ModuleID.VIP_BOSS, true))
					{
						if (null != this.curLeftToggle)
							this.curLeftToggle.value = true;
						return;
					}
					this.curLeftToggle = this.tag_my;
					this.OnChangeFunction();
				}
			};
            this.tag_crossServer.onStateChange = delegate (bool s)
            {
                if (s)
                {
                    if (!OpenLevelLimitManager.CheckOpenState((int)ModuleID.OTHERBOSS, true))
                    {
                        if (null != this.curLeftToggle)
                            this.curLeftToggle.value = true;
                        return;
                    }
                    this.curLeftToggle = this.tag_crossServer;
                    this.OnChangeFunction();
                }
            };
            
            // Each boss sub-view singleton gets a child of this window as its gameObject, so the
            // tab handlers can switch panels with OpenView and CloseView on those singletons.
            Singleton<RandEvelView>.Instance.gameObject = FindChild("evil");
			Singleton<BossRandomNewView>.Instance.gameObject = FindChild("random");
            Singleton<WildBossNewView>.Instance.gameObject = FindChild("wild");
			Singleton<BossView>.Instance.gameObject = FindChild("WorldBossView");
			Singleton<HellBossView>.Instance.gameObject = FindChild("hell");
            Singleton<BossHomeView>.Instance.gameObject = FindChild("home");
            Singleton<CrossServerBossView>.Instance.gameObject = FindChild("crossServer");

			// The random and wild boss tab hints start hidden; Update drives the wild boss hint
			// from then on.
			NGUITools.FindChild(tag_RandomBoss.gameObject, "tips").SetActive(false);
			wildBossHHHd = FindChild("function/wordboss/tips");
			wildBossHHHd.SetActive(false);
		}

		/// <summary>
		/// type is passed to BossMode.GetBossLog to pick which log list is shown; grid rows named
		/// "0", "1", … are created on demand from the template and reused on later calls.
		/// </summary>
		public void OpenLog(byte type)
		{
			log.SetActive(true);
			List<PVipBossLog> logList = Singleton<BossMode>.Instance.GetBossLog(type);
			// go_logItem is both the template and row "0", so it is hidden when the log is empty.
			go_logItem.SetActive(logList.Count > 0);
			for (int i = 0; i < logList.Count; i++)
			{
				// Rows are reused by name; rows beyond logList.Count are hidden after the loop.
				GameObject b = gri_log.FindChild(i.ToString());
				if (b == null)
				{
					b = NGUITools.AddChild(gri_log.gameObject, go_logItem);
					b.name = i.ToString();
				}
				b.SetActive(true);

				// Only the first wild boss row for the log's map is used. If no row matches, the
				// entry's row is hidden.
				List<SysWildBossVo> vos = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => { return o.map == logList[i].mapId; });
				SysWildBossVo bvo = null;
				if (vos.Count > 0)
				{
					bvo = vos[0];
				}
				if (bvo == null)
				{
					b.SetActive(false);
					continue;
				}
				// The row shows that wild boss's map name and monster name, taken from the
				// matching map and monster records.
				SysMapVo mvo = BaseDataMgr.instance.GetMapVo((uint)bvo.map);
				SysMonsterVo mm = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bvo.monster);
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(logList[i].goodsId);
				// goodsId is looked up as an item first; if no item matches, it is treated as
				// equipment, and clicking the text opens the matching tips view for that id.
				string pname;
				if (itemVo != null)
				{
					pname = string.Format(GoodsConst.ConvertColorFormat(itemVo.color), itemVo.name);
					NGUITools.FindInChild<Button>(b, "desc").onClick = delegate (GameObject o) { Singleton<GoodsTipsView>.Instance.openViewByGoodsId((uint)itemVo.id, 0); };
				}
				else
				{
					SysEquipVo equip = BaseDataMgr.instance.getEquipVo(logList[i].goodsId);
					pname = string.Format(GoodsConst.ConvertColorFormat(equip.color), equip.name);
					NGUITools.FindInChild<Button>(b, "desc").onClick = delegate (GameObject o) { Singleton<EquiptTipsView>.Instance.OpenViewById((uint)equip.id, 0); };
				}
				NGUITools.FindInChild<UILabel>(b, "desc").text = string.Format("[5b3818]{0}[9d7354]    {1}[5b3818]{2}{3}[dc36ff]{4}[u]{5}", TimeUtil.GetTimeYyyymmddHhmmss5(logList[i].mTime), logList[i].roleName, string.Format(LanguageManager.GetWord("HellBossView_700"), mvo.name), mm.name, LanguageManager.GetWord("HellBossView_800"), pname);
				// Backgrounds alternate by index: even rows use liebiaodi2 and odd rows use
				// liebiaodi1.
				NGUITools.FindInChild<UISprite>(b, "diban").spriteName = i % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
			}
			// Hides rows left over from a longer earlier log, stopping at the first missing name;
			// for example, 5 old rows and 3 new entries hide rows "3" and "4".
			for (int j = logList.Count; gri_log.FindChild(j.ToString()) != null; j++)
			{
				gri_log.FindChild(j.ToString()).SetActive(false);
			}
			gri_log.Reposition();
		}

		/// <summary>
		/// Shows the function tabs that belong to curLeftToggle, turns one of them on (which runs
		/// onFunChange), and turns off and hides the rest.
		/// </summary>
		void OnChangeFunction()
		{
			if (this.curLeftToggle == this.tag_server)
			{
				this.tag_WildBoss.SetActive(true);
				this.tag_RandomBoss.SetActive(true);
				this.tag_WorldBoss.SetActive(true);
				this.tag_BossHome.SetActive(true);
				this.tag_RandEvel.SetActive(true);

                // A boss-type guide id preselects its own tab; any other value, including one
                // already cleared to 0, opens the RandEvel tab.
                if (defaultGuideID == (int)NewbieGuideType.BOSS)
                {
                    this.tag_WildBoss.value = true;
                }
                else if (defaultGuideID == (int)NewbieGuideType.RANDOM_BOSS)
                {
                    this.tag_RandomBoss.value = true;
                }
                else if (defaultGuideID == (int)NewbieGuideType.BOSS_WORLD)
                {
                    this.tag_WorldBoss.value = true;
                }
                else if (defaultGuideID == (int)NewbieGuideType.BOSS_HOME)
                {
                    this.tag_BossHome.value = true;
                }
                else {
                    this.tag_RandEvel.value = true;
                }

                // Cleared so the guide preselection applies only to the first column switch after
                // OpenView.
                defaultGuideID = 0;

                this.SetToggleFalse(this.tag_HellBoss);
                this.SetToggleFalse(this.tag_CrossServer);

			}
			else if (this.curLeftToggle == this.tag_my)
			{
				// Entering the "my" column clears firstShowTips and refreshes that column's hint
				// before the tab is opened.
				Singleton<HellBossMode>.Instance.firstShowTips = false;
				UpdateTabHHHd();
				this.tag_HellBoss.SetActive(true);
				this.tag_HellBoss.value = true;
				defaultGuideID = 0;

				this.SetToggleFalse(this.tag_RandEvel);
				this.SetToggleFalse(this.tag_WildBoss);
				this.SetToggleFalse(this.tag_RandomBoss);
                this.SetToggleFalse(this.tag_WorldBoss);
                this.SetToggleFalse(this.tag_BossHome);
                this.SetToggleFalse(this.tag_CrossServer);
                

            }
            else if (this.curLeftToggle == this.tag_crossServer)
            {
                this.tag_CrossServer.SetActive(true);
                this.tag_CrossServer.value = true;

               if (defaultGuideID == (int)NewbieGuideType.BOSS)
               {
                   this.tag_WildBoss.value = true;
               }
               defaultGuideID = 0;

                this.SetToggleFalse(this.tag_RandEvel);
                this.SetToggleFalse(this.tag_WildBoss);
                this.SetToggleFalse(this.tag_RandomBoss);
                this.SetToggleFalse(this.tag_WorldBoss);
                this.SetToggleFalse(this.tag_BossHome);
                this.SetToggleFalse(this.tag_HellBoss);
            }

			// The tab grid is repositioned after tabs were shown or hidden, so the visible tabs
			// close up.
			this.fcGrid.Reposition();
		}

		/// <summary>
		/// With optionCanBeNone on during the assignment, the toggle can be switched off even when
		/// no other toggle in its group is on; it is turned back off before the tab is hidden.
		/// </summary>
		void SetToggleFalse(UIToggle tog)
		{
			tog.optionCanBeNone = true;
			tog.value = false;
			tog.optionCanBeNone = false;
			tog.SetActive(false);
		}
		/// <summary>
		/// Every accepted branch records tog_last, sets the title, opens its own sub-view and
		/// closes all the others; a locked tab instead turns tog_last back on.
		/// </summary>
		void onFunChange(bool t)
		{
			if (t)
			{
                UIToggle current = UIToggle.current;
                if (current == this.tag_RandEvel)
                {
                    tog_last = current;

                    this.lab_title.text = LanguageManager.GetWord("DungeonBossView_100");

                    Singleton<BossRandomNewView>.Instance.CloseView();
                    Singleton<WildBossNewView>.Instance.CloseView();
                    Singleton<HellBossView>.Instance.CloseView();
                    Singleton<RandEvelView>.Instance.OpenView();
                    Singleton<BossView>.Instance.CloseView();
                    Singleton<BossHomeView>.Instance.CloseView();
                    Singleton<CrossServerBossView>.Instance.CloseView();

                }
                else if (current == this.tag_WildBoss)
                {
                    // Each tab's gate is the unlock state of the panelID of the sub-view it opens.
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<WildBossNewView>.Instance.panelID, true))
                    {
                        tog_last = current;

                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_200");

                        Singleton<RandEvelView>.Instance.CloseView();
                        Singleton<BossRandomNewView>.Instance.CloseView();
                        Singleton<WildBossNewView>.Instance.OpenView();
                        Singleton<HellBossView>.Instance.CloseView();
                        Singleton<BossView>.Instance.CloseView();
                        Singleton<BossHomeView>.Instance.CloseView();
                        Singleton<CrossServerBossView>.Instance.CloseView();

                        if (Singleton<WildBossMode>.Instance.ShowTips)
                        {
                            // Marking the view as clicked makes Update hide the wild boss hint
                            // even while ShowTips stays true.
                            Singleton<WildBossMode>.Instance.isViewOnClick = true;
                        }

                    }
                    else {

                        // Before any tab has been accepted there is nothing to restore.
                        if (null != tog_last)
                            tog_last.value = true;

                    }
                   
                }

                else if (current == this.tag_RandomBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<BossRandomNewView>.Instance.panelID, true))
                    {
                        tog_last = current;

                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_300");

                        Singleton<RandEvelView>.Instance.CloseView();
                        Singleton<WildBossNewView>.Instance.CloseView();
                        Singleton<HellBossView>.Instance.CloseView();
                        Singleton<BossRandomNewView>.Instance.OpenView();
                        Singleton<BossView>.Instance.CloseView();
                        Singleton<BossHomeView>.Instance.CloseView();
                        Singleton<CrossServerBossView>.Instance.CloseView();
                        // The random boss tab hint is hidden once its panel is opened.
                        NGUITools.FindChild(tag_RandomBoss.gameObject, "tips").SetActive(false);

                    }
                    else {

                        if (null != tog_last)
                            tog_last.value = true;
                    }

                    


                }
                else if (current == this.tag_WorldBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<BossView>.Instance.panelID, true))
                    {
                        tog_last = current;

                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_400");

                        Singleton<RandEvelView>.Instance.CloseView();
                        Singleton<WildBossNewView>.Instance.CloseView();
                        Singleton<HellBossView>.Instance.CloseView();
                        Singleton<BossRandomNewView>.Instance.CloseView();
                        Singleton<BossView>.Instance.OpenView();
                        Singleton<BossHomeView>.Instance.CloseView();
                        Singleton<CrossServerBossView>.Instance.CloseView();

                    }
                    else {

                        if (null != tog_last)
                            tog_last.value = true;
                    }
					
				}
                else if (current == this.tag_HellBoss)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<HellBossView>.Instance.panelID, true))
                    {
                        tog_last = current;

                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_500");

                        Singleton<RandEvelView>.Instance.CloseView();
                        Singleton<WildBossNewView>.Instance.CloseView();
                        Singleton<HellBossView>.Instance.OpenView();
                        Singleton<BossRandomNewView>.Instance.CloseView();
                        Singleton<BossView>.Instance.CloseView();
                        Singleton<BossHomeView>.Instance.CloseView();
                        Singleton<CrossServerBossView>.Instance.CloseView();

                    }else {

                        if (null != tog_last)
                            tog_last.value = true;
                    }

				}
				else if (current == this.tag_BossHome)
				{
					if (OpenLevelLimitManager.CheckOpenState(Singleton<BossHomeView>.Instance.panelID, true))
					{
                        tog_last = current;

                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_600");


						Singleton<RandEvelView>.Instance.CloseView();
						Singleton<WildBossNewView>.Instance.CloseView();
						Singleton<HellBossView>.Instance.CloseView();
						Singleton<BossRandomNewView>.Instance.CloseView();
                        Singleton<BossView>.Instance.CloseView();
                        Singleton<BossHomeView>.Instance.OpenView();
                        Singleton<CrossServerBossView>.Instance.CloseView();

                    }
                    else
					{

						if (null != tog_last)
							tog_last.value = true;
					}

				}
                else if (current == this.tag_CrossServer)
                {
                    // The cross-server tab is gated by the cross-server unlock state.
                    if (OpenLevelLimitManager.CheckOpenState((int)ModuleID.OTHERBOSS, true))
                    {
                        tog_last = current;
                        this.lab_title.text = LanguageManager.GetWord("DungeonBossView_700");
                        Singleton<RandEvelView>.Instance.CloseView();
                        Singleton<WildBossNewView>.Instance.CloseView();
                        Singleton<HellBossView>.Instance.CloseView();
                        Singleton<BossRandomNewView>.Instance.CloseView();
                        Singleton<BossView>.Instance.CloseView();
                        Singleton<BossHomeView>.Instance.CloseView();
                        Singleton<CrossServerBossView>.Instance.OpenView();
                    }
                    else {

						if (null != tog_last)
							tog_last.value = true;
					}

				}
            }
        }
		/// <summary>
		/// Shows the "my" column hint only while HellBossMode.ShowTips is true.
		/// </summary>
		void UpdateTabHHHd()
		{
			tag_my_hhhd.SetActive(Singleton<HellBossMode>.Instance.ShowTips);
		}
        
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateTabHHHd();
            // Any open MoneyView is closed once this window has opened.
            if (Singleton<MoneyView>.Instance.IsOpened)
            {
                 Singleton<MoneyView>.Instance.CloseView();
            }


          // The four server-side boss guide ids select the server column, the VIP_BOSS and
          // OTHERBOSS module ids select the "my" and cross-server columns, and any other value
          // falls back to the server column.
          if (defaultGuideID == (int)NewbieGuideType.BOSS || defaultGuideID == (int)NewbieGuideType.RANDOM_BOSS
                    || defaultGuideID == (int)NewbieGuideType.BOSS_WORLD ||defaultGuideID == (int)NewbieGuideType.BOSS_HOME)
            {
                tag_server.value = true;
            }
            else if (defaultGuideID == (int)ModuleID.VIP_BOSS) {
                tag_my.value = true;
            }
            else if (defaultGuideID == (int)ModuleID.OTHERBOSS) {
                tag_crossServer.value = true;
            }
            else {
                tag_server.value = true;
            }
        }

        /// <summary>
        /// Refreshes the wild boss hint at most about once per second of real time, using
        /// realtimeSinceStartup so time scaling does not affect it.
        /// </summary>
        public override void Update()
        {
            if (Time.realtimeSinceStartup - this.lastUpdateDownCountTime > 1.0f)
            {                
                wildBossHHHd.SetActive(Singleton<WildBossMode>.Instance.ShowTips && !Singleton<WildBossMode>.Instance.isViewOnClick);                   
                this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }
        /// <summary>
        /// Closes every sub-view bound in Init before the base teardown; the wild, RandEvel and
        /// random views are also cleared.
        /// </summary>
        public override void Destroy()
        {
            Singleton<CrossServerBossView>.Instance.CloseView();
            Singleton<BossView>.Instance.CloseView();
            Singleton<BossRandomNewView>.Instance.CloseView();
            Singleton<WildBossNewView>.Instance.CloseView();
            Singleton<RandEvelView>.Instance.CloseView();
            Singleton<WildBossNewView>.Instance.Clear();
           Singleton<RandEvelView>.Instance.Clear();
            Singleton<BossRandomNewView>.Instance.Clear();
            Singleton<HellBossView>.Instance.CloseView();
            Singleton<BossHomeView>.Instance.CloseView();
            base.Destroy();
        }
        /// <summary>
        /// guidID goes through CheckOpenState with the same true flag as the tab checks; if the
        /// check fails, the window is not opened and defaultGuideID keeps the value.
        /// </summary>
        public void OpenView(int guidID = 0)
        {
            defaultGuideID = guidID;
            if (!OpenLevelLimitManager.CheckOpenState(defaultGuideID, true))
            {
                return;
            }
            base.OpenView();
        }
    }
}
