/*
 * Drives a pet panel with four top toggles: an owned-pet list, an all-pet list that also shows
 * obtainable and locked pets, a group editor, and a fetter panel run by FetterShowView. Init binds
 * NGUI children by fixed paths, and updateToggle is the central switch that shows panels and
 * refills the shared grid through SetTrumpsInfo. Selection is carried between calls in lefTrumpId,
 * curOperateGroup, groupName, current and petShowType. In the group editor, pets are dragged
 * between grid entries and the leader and six assist slots, and RequestChangeTeam rewrites a
 * PTrumpSet. Events from TrumpMode, GoodsMode and LingBaoGroupMode reach DataUpdated and redraw
 * the active view.
 */
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.Public.Message;
using System;
using System.Collections.Generic;
using com.game.module.Guide;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.module.ChangeName;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.consts;
using System.Linq;
using com.game.module.Mall;
using com.u3d.bases.consts;

namespace Com.Game.Module.Trump
{
	/// <summary>
	/// Singleton view built on BaseView; it reports ViewLayer.NoneLayer and isDestroy false to the
	/// base class, and is opened and closed through TrumpView and its own OpenToSelectPet entry
	/// point.
	/// </summary>
	class TrumpListView : BaseView<TrumpListView>
	{
        /// <summary>
        /// SelectPet is set only by OpenToSelectPet for a Temp group; HandleAfterOpenView then
        /// forces the group editor and hides the top toggle row. Clear puts it back to Other.
        /// </summary>
        private enum OpenType : byte
        {
            SelectPet,
            Other,
        }
	    /// <summary>
	    /// Handed to TrumpSkillTips.init from the skill click handlers in setBaseSkill whenever the
	    /// tips singleton is bound to a different object.
	    /// </summary>
	    public GameObject tipGo;
        /// <summary>
        /// Stored by OpenToSelectPet and invoked there straight away, before the group type is
        /// checked.
        /// </summary>
        public Action selectPetCallBack;
        /// <summary>
        /// Set to true by OnToggleChange whenever a top toggle turns on while btnPetGroup is on.
        /// OnGroupSelected reads it and clears it only after it finds a group toggle whose "tag"
        /// child is active, so with no tag it stays true.
        /// </summary>
        private bool isFirstShow = false;

        private GameObject left1Panel;
        private GameObject left2Panel;
        private GameObject rightPanel;

        /// <summary>
        /// Grid child named "0", hidden in Init and cloned by the list version of SetTrumpInfo
        /// whenever the grid has fewer children than entries to show.
        /// </summary>
        private GameObject gridItemBase;
	    /// <summary>
	    /// Group number as a string ("1" or "2"), taken from the selected group toggle's transform
	    /// name or passed to ShowOutGroup. It is parsed with int.Parse into TRUMP_GROUP_TYPE, and
	    /// ChangeBtnFight compares it as a string.
	    /// </summary>
	    private String groupName;
        private UIScrollView scrollView;
        private UIGrid grid;

        /// <summary>
        /// Group that every group read and edit uses through GetGroupData; it is reassigned
        /// whenever groupName is parsed in showPetGroupInfo or ShowOutGroup.
        /// </summary>
        private TRUMP_GROUP_TYPE curOperateGroup = TRUMP_GROUP_TYPE.First;

        /// <summary>
        /// Last top toggle accepted by OnToggleChange. DataUpdated and OnChangeTab redraw with it,
        /// and a refused fetter click turns it back on.
        /// </summary>
        private UIToggle current;
        private UIToggle btnPet;
        public UIToggle btnAllPet;
        public UIToggle btnFetter;
        public GameObject fetterGo;
        public UIToggle btnPetGroup;
        private GameObject goToggle;
        public Button btnDetails;

        /// <summary>
        /// Read by HandleAfterOpenView to choose between the group-only layout (SelectPet) and the
        /// full toggle row (Other).
        /// </summary>
        private OpenType curType = OpenType.Other;

        private GameObject tipsPet, tipsAllPet, tipsGroup;

        public Button CloseButton;
        private Button btnFollow;
        private SpinWithMouse modelSpin;
        private Button modelContianer;
        private PetDisplay petDisplay;

        /// <summary>
        /// Pet shown as a 3D model on the left panel: the real TrumpVo when owned, or one built by
        /// TrumpLogic.CreateTrumpVo when not. setModel reads its SysTrump and pTrump.grade to place
        /// and scale the model.
        /// </summary>
        private TrumpVo trumpModelVo;

        private Button rule;

        private bool subViewInit = false;
        private int currentState;

        private uint petId;

        private byte petGirdMaxPerLine = 2;
        private int cellWidth = 214, cellHeght = 85;

        private UIToggle tab_all, tab_physic, tab_magic;
        UIToggle[] groupToggles;
        private GameObject tabGo;
        /// <summary>
        /// Filter chosen by the three top tabs and passed to FilterType for every candidate entry
        /// in SetTrumpsInfo.
        /// </summary>
        private PetShowType petShowType;
	    private Button btnFight;

	    /// <summary>
	    /// Passed to LingBaoGroupMode.getPetHp when group entries are drawn; OpenToSelectPet sets
	    /// it and Clear resets it to NORMAL.
	    /// </summary>
	    private TRUMP_GROUP_TYPE curTrumpType = TRUMP_GROUP_TYPE.NORMAL;
        private LingBaoGroupVO curGroupVO;
	    /// <summary>
	    /// Rebuilt by each SetTrumpsInfo call with the config id of every entry shown, in the same
	    /// order as the grid positions.
	    /// </summary>
	    public List<uint> ShowTrumpIdList = new List<uint>();

	    /// <summary>
	    /// Drives the initial toggle in HandleAfterOpenView and the click behaviour in OnPetClick.
	    /// SetTrumpsInfo overwrites it with the list type it draws, and HandleBeforeCloseView
	    /// resets it to allpet.
	    /// </summary>
	    private TrumpListViewNav ViewNav = TrumpListViewNav.allpet;
        private enum PetShowType
        {
            All,
            Physic,
            Magic,
        }
        private Button btnChangeName, btnShow;
        private Button btnTrumpSetProp;
        /// <summary>
        /// One-shot: updateToggle calls it the first time the all-pet toggle is drawn and then
        /// clears it.
        /// </summary>
        public Action guideShowOwnTrumpListCallBack;
        private UILabel assistLevel;
        private Button btnAssistPorp;
        /// <summary>
        /// Stays null until a top tab turns on. While it is null, updateToggle only lays out the
        /// panels and calls InitSelectTopTab, then returns before any list is filled.
        /// </summary>
        private UIToggle topTabCurrent;

        /// <summary>
        /// When this and updateCallbackFabao are both non-null, SetTrumpsInfo invokes the callback
        /// once after a refill and clears it.
        /// </summary>
        public Button guideFabaoButton;
        public EventDelegate.Callback updateCallbackFabao;
        private bool IsGroupDataChange;


        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }


        /// <summary>
        /// 记录被选中的宠物ID
        /// </summary>
        private uint lefTrumpId = 0;
        /// <summary>
        /// Call before the view opens: HandleAfterOpenView reads the value to turn on the matching
        /// top toggle, and HandleBeforeCloseView resets it to allpet, so a setting lasts for one
        /// opening.
        /// </summary>
        public void SetOpenViewNav(TrumpListViewNav viewNav = TrumpListViewNav.allpet)
        {
            this.ViewNav = viewNav;
        }
        /// <summary>
        /// Binds every widget by a fixed hierarchy path and assigns click and state handlers. A
        /// path that is not found leaves a null that the following member access throws on, so
        /// these paths must match the prefab.
        /// </summary>
        protected override void Init()
        {

            // Clears the guide model's IsShowGuide flag whenever Init runs, before any widget
            // lookup.
            var mode = Singleton<com.game.module.Guide.GuideModel>.Instance;
            if (mode.IsShowGuide)
            {
                mode.IsShowGuide = false;
            }

            rule = this.FindInChild<Button>("panel/rule");
            rule.onClick = OnRuleTip;

            left1Panel = FindChild("panel/left_1");
            left2Panel = FindChild("panel/left_2");
            rightPanel = NGUITools.FindChild(this.gameObject, "panel/right");

            //显示阵容属性
            btnTrumpSetProp = NGUITools.FindInChild<Button>(left2Panel, "btn_property");
            btnTrumpSetProp.onClick = OnViewTrumpSetProperty;

            assistLevel = NGUITools.FindInChild<UILabel>(left2Panel, "assist/assistLevel");
            btnAssistPorp = NGUITools.FindInChild<Button>(left2Panel, "assist/assistLevel/btnAssist");
            btnAssistPorp.onClick = OnViewAssistProperty;

            scrollView = NGUITools.FindInChild<UIScrollView>(rightPanel, "container");
            grid = NGUITools.FindInChild<UIGrid>(rightPanel, "container/grid");

            // Every grid.Reposition, including the one at the end of SetTrumpsInfo, also calls
            // ResetPosition, so a refilled list scrolls back to its start.
            grid.onReposition = scrollView.ResetPosition;

            modelContianer = NGUITools.FindInChild<Button>(left1Panel, "modelContianer");
            modelContianer.onClick = onModelClick;

            modelSpin = NGUITools.FindInChild<SpinWithMouse>(left1Panel, "modelContianer");


            btnDetails = NGUITools.FindInChild<Button>(left1Panel, "btn_details");
            btnDetails.onClick = onBtnDetailsClick;
            // The template stays in the hierarchy but hidden; SetTrumpsInfo re-enables each child
            // it reuses.
            gridItemBase = NGUITools.FindChild(grid.gameObject, "0");
            gridItemBase.SetActive(false);

            btnAllPet = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/pet");
            btnPet = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/trump");
            btnPetGroup = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/lingbao");
            btnFetter = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/jiban");
            goToggle = NGUITools.FindChild(gameObject, "panel/function");
            
            // The fetter panel is a child of this view that is given to the FetterShowView
            // singleton here and kept hidden until updateToggle opens that view.
            Singleton<com.game.module.Trump.FetterShowView>.Instance.gameObject = FindChild("panel/fetter");
            Singleton<com.game.module.Trump.FetterShowView>.Instance.gameObject.SetActive(false);
            
            btnChangeName = NGUITools.FindInChild<Button>(left1Panel, "top/btn_gm");
            btnShow = NGUITools.FindInChild<Button>(left1Panel, "top/btn_zs");
            // Both buttons stay hidden until showLeftPetInfo selects an owned pet.
            btnChangeName.SetActive(false);
            btnShow.SetActive(false);
            btnChangeName.onClick = onChangeNameClick;
            btnShow.onClick = onShowClick;

            // Red-dot markers under three of the top toggles; SetTrumpsInfo, SetTrumpInfo,
            // HandleAfterOpenView and DataUpdated switch them on and off.
            tipsPet = NGUITools.FindChild(btnPet.gameObject, "tips");
            tipsAllPet = NGUITools.FindChild(btnAllPet.gameObject, "tips");
            tipsGroup = NGUITools.FindChild(btnPetGroup.gameObject, "tips");
            tipsPet.SetActive(false);
            tipsAllPet.SetActive(false);
            tipsGroup.SetActive(false);

            // All four top toggles share one handler; OnToggleChange finds the toggle that fired
            // through UIToggle.current.
            btnPet.onStateChange = OnToggleChange;
            btnAllPet.onStateChange = OnToggleChange;
            btnPetGroup.onStateChange = OnToggleChange;
            btnFetter.onStateChange = OnToggleChange;

            CloseButton = NGUITools.FindInChild<Button>(this.gameObject, "panel/btn_close");
            CloseButton.onClick = OnCloseClick;

            btnFight = FindInChild<Button>("panel/left_2/btnFight");
            btnFight.onClick = onBtnFight;

            tabGo = FindChild("panel/tab");
            tab_all = this.FindInChild<UIToggle>("panel/tab/btn_all");
            tab_physic = this.FindInChild<UIToggle>("panel/tab/btn_physic");
            tab_magic = this.FindInChild<UIToggle>("panel/tab/btn_magic");
            // Chained assignment: the three filter tabs share OnChangeTab.
            tab_all.onStateChange = tab_physic.onStateChange = tab_magic.onStateChange = OnChangeTab;

            // Group toggles are gathered from the children of left2Panel/tab. OnGroupSelected and
            // ChangeBtnFight index [0] and [1], so at least two must exist, and each transform
            // name must parse as an integer for showPetGroupInfo.
            groupToggles = NGUITools.FindChild(left2Panel, "tab").GetComponentsInChildren<UIToggle>();
            foreach (var singleTogg in groupToggles)
            {
                singleTogg.onStateChange = OnGroupSelected;
            }
        }

        /// <summary>
        /// Opens the rules window with the panel id of the TrumpView singleton.
        /// </summary>
        void OnRuleTip(GameObject go)
        {
            com.game.Public.Rules.RulesView.instance.ShowWindow(Singleton<TrumpView>.Instance.panelID);
        }

        /// <summary>
        /// Shows the assist-property view for the group being edited. With no group data or an
        /// empty assist list it shows a localized message instead and opens nothing.
        /// </summary>
        void OnViewAssistProperty(GameObject go)
        {
            PCustomDataType.PTrumpSet groupdata = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
            if (groupdata == null || groupdata.assistList.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpListView_1400"));
                return;
            }
            Singleton<TrumpSetPrivity>.Instance.OpenView(groupdata);
        }

        /// <summary>
        /// Same guard as OnViewAssistProperty, but here the set needs a leader (mainId not 0)
        /// before TrumpSetProperty opens.
        /// </summary>
        void OnViewTrumpSetProperty(GameObject go)
        {
            PCustomDataType.PTrumpSet groupdata = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
            if (groupdata == null || groupdata.mainId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpListView_1500"));
                return;
            }

            Singleton<TrumpSetProperty>.Instance.OpenView(groupdata);
        }

        /// <summary>
        /// Runs on every state change of a group toggle, both on and off; only the on event redraws
        /// the group. The isFirstShow block then jumps to whichever group toggle has its "tag"
        /// child active, checking the first toggle before the second.
        /// </summary>
        void OnGroupSelected(bool state)
        {
            if (state)
            {
                showPetGroupInfo();
            }

            // Example: if only the second toggle's tag is active, group "2" is drawn through
            // ShowOutGroup, the second toggle is switched on, the first off, and the flag is
            // cleared. If neither tag is active, nothing changes and the flag stays set.
            if (isFirstShow)
            {
                UIToggle firstT = this.groupToggles[0];
                UIToggle secondT = this.groupToggles[1];
                if (firstT.FindChild("tag").activeSelf)
                {
                    ShowOutGroup("1");
                    firstT.value = true;
                    secondT.value = false;
                    isFirstShow = false;
                }
                else if (secondT.FindChild("tag").activeSelf)
                {
                    ShowOutGroup("2");
                    firstT.value = false;
                    secondT.value = true;
                    isFirstShow = false;
                }
            }
        }

        /// <summary>
        /// Ignores off events, since turning one tab on turns another off and would otherwise
        /// redraw twice.
        /// </summary>
        void OnChangeTab(bool state)
        {
            if (!state)
            {
                return;
            }
            // Setting topTabCurrent here also lets later updateToggle calls go past the early
            // return that waits for a tab.
            topTabCurrent = UIToggle.current;
            if (topTabCurrent == tab_all)
            {
                petShowType = PetShowType.All;
            }
            else if (topTabCurrent == tab_physic)
            {
                petShowType = PetShowType.Physic;
            }
            else if (topTabCurrent == tab_magic)
            {
                petShowType = PetShowType.Magic;
            }

            // Redraws whichever top toggle is active so the new filter applies at once.
            updateToggle(current);
        }

        /// <summary>
        /// Turns on the "all" tab only when the view was opened on the owned-pet list; for other
        /// ViewNav values the tabs are left as they are.
        /// </summary>
        private void InitSelectTopTab()
        {
            if (ViewNav == TrumpListViewNav.pet)
            {
                tab_all.value = true;
            }
        }
	    /// <summary>
	    /// Updates the fight button's label and enabled state first, then requires a leader in the
	    /// current group before RequestActive is sent with the set id and 0.
	    /// </summary>
	    private void onBtnFight(GameObject go)
	    {
            ChangeBtnFight();
                PCustomDataType.PTrumpSet groupdata = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
	            if (groupdata == null || groupdata.mainId == 0)
	            {
                    MessageManager.Show(LanguageManager.GetWord("TrumpListView_1600"));
	                return;
	            }
            Singleton<LingBaoGroupControl>.Instance.RequestActive(groupdata.set, 0);

	    }
        /// <summary>
        /// Runs after the base open: chooses the starting toggle from ViewNav, refreshes the summon
        /// red dot, and applies the SelectPet layout when OpenToSelectPet asked for it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // With no owned pets, the owned list and group editor have nothing to show, so the
            // view always starts on the all-pet list.
            if (Singleton<TrumpMode>.Instance.AllTrumps.Count ==0)
            {
                ViewNav = TrumpListViewNav.allpet;
            }
            // startsActive and value are both set on the chosen toggle; a ViewNav value outside
            // these three cases turns on no toggle.
            switch (ViewNav)
            {
                case TrumpListViewNav.pet: btnPet.startsActive = true; btnPet.value = true; break;
                case TrumpListViewNav.allpet: btnAllPet.startsActive = true; btnAllPet.value = true; break;
                case TrumpListViewNav.group: btnPetGroup.startsActive = true; btnPetGroup.value = true; break;
            }

            resetOpenType();
            tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));
            // In SelectPet mode the group editor is drawn directly and stored as current, so later
            // DataUpdated and tab redraws stay on it.
            if (this.curType == OpenType.SelectPet)
            {
                updateToggle(btnPetGroup);
                current = btnPetGroup;
            }
            // The top toggle row is hidden in SelectPet mode, so the player cannot leave the group
            // editor from it.
            goToggle.SetActive(curType == OpenType.Other);
        }

        void resetOpenType()
        {



           
        }

        /// <summary>
        /// Clears the nav and selected pet so the next opening starts on the all-pet list with no
        /// pet selected; the base close runs last.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            ViewNav = TrumpListViewNav.allpet;
            lefTrumpId = 0;
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Subscribes DataUpdated to three models; the LingBaoGroupMode subscription goes through
        /// registerDouZhanFaChang. Each += adds one more subscription, and each -= in
        /// CancelUpdateHandler removes one.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            registerDouZhanFaChang();
        }

        /// <summary>
        /// Mirrors RegisterUpdateHandler, removing one DataUpdated subscription from each of the
        /// three models.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Also called from OpenToSelectPet for non-Temp groups, while the waiting view is shown.
        /// </summary>
        void registerDouZhanFaChang()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// Dispatches on sender and code: a trump-list or pet-goods change redraws the current
        /// toggle, a new trump only refreshes the all-pet summon red dot, and LingBaoGroupMode code
        /// 9001 redraws the group editor if it is the active toggle. All other codes from
        /// LingBaoGroupMode do nothing.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if ((sender == Singleton<TrumpMode>.Instance && code == TrumpMode.TrumpList) || (
      sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS))
            {
                updateToggle(current);
            }
            else if (sender == Singleton<TrumpMode>.Instance && code == TrumpMode.NewTrump)
            {
                tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));
            }
            else if (sender == Singleton<LingBaoGroupMode>.Instance)
            {
                switch (code)
                {
                    case 1:
                        break;
                    case 9001:
                        if (btnPetGroup.value)
                        {
                            showPetGroupInfo();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void UpdateBattleTeamTag()
        {
            
        }

        /// <summary>
        /// Walks the active grid entries, reads each entry's TrumpItem id from head/icon, and asks
        /// LingBaoGroupMode whether that pet is in battle for curOperateGroup. The answer drives
        /// the entry's "head/tag" marker and, when a drag component exists, turns dragging off for
        /// entries that are in battle.
        /// </summary>
        private void UpdateChuZhanTag()
        {
            Transform t = grid.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    Transform head = child.Find("head/icon");
                    uint id = head.GetComponent<TrumpItem>().id;
                    bool isInBattle = Singleton<LingBaoGroupMode>.Instance.CheckIsInBattle(id, curOperateGroup);
                    setGridItemChuZhan(child.gameObject, isInBattle);

                    MyUIDragDropItem drag = head.gameObject.GetComponent<MyUIDragDropItem>();
                    if (drag != null)
                    {
                        drag.enabled = !isInBattle;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the left-panel model before the base close so no model is left behind in the
        /// scene.
        /// </summary>
        public override void CloseView()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            base.CloseView();
        }

        public override void Destroy()
        {
            subViewInit = false;
            base.Destroy();
        }

        /// <summary>
        /// Returns guideButton, which the list version of SetTrumpInfo fills with the first grid
        /// entry that passes CanOwn2 while it is still null.
        /// </summary>
        public Button GetGuideButton()
        {
            return guideButton;
        }

        /// <summary>
        /// Disposes the model, cancels pending DelaySaveLingBaoGroup timers, and resets the open
        /// mode and group type before the base Clear.
        /// </summary>
        public override void Clear()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            removeDelaySaveLingbaoGroup();
            curType = OpenType.Other;
            curTrumpType = TRUMP_GROUP_TYPE.NORMAL;
            base.Clear();
        }
        
        /// <summary>
        /// Opens the operation view for the pet selected in lefTrumpId, passing true.
        /// </summary>
        private void onBtnDetailsClick(GameObject go)
        {
            Singleton<TrumpOperationView>.Instance.OpenView(lefTrumpId, true);
        }

        /// <summary>
        /// Reads the price from entry 4202 of the system price table (first diam value), then opens
        /// the rename view with the owned TrumpVo's Id. If the selected pet is not owned,
        /// GetTrumpByTrumpId returns null and nothing opens.
        /// </summary>
        private void onChangeNameClick(GameObject go)
        {
            ulong diam = BaseDataMgr.instance.GetSysPriceVos(4202).diam[0];
            var trumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId);
            if (trumpVo != null) Singleton<ChangeNameControl>.Instance.OpenChangePetNameView((uint)trumpVo.Id, diam);
        }

        /// <summary>
        /// Allows one show request per 5 seconds measured from TrumpControl.prevSendTime. Example:
        /// with prevSendTime at 100.0, a click at 104.0 shows the wait message and a click at 105.5
        /// goes ahead.
        /// </summary>
        public void onShowClick(GameObject go)
        {
            if (Time.time - Singleton<TrumpControl>.Instance.prevSendTime > 5)
            {
                // A player with a guild (guildId above 0) picks world or guild in a confirm
                // dialog; a player without one sends to world directly.
                if (MeVo.instance.guildId > 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"),
                        LanguageManager.GetWord("TrumpInfoView_1800"), sendToWorld,
                         LanguageManager.GetWord("TrumpInfoView_1900"), sendToGuild, LanguageManager.GetWord("TrumpInfoView_1800"));
                }
                else
                {
                    sendToWorld();
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"));
            }
        }

        /// <summary>
        /// Sends the selected owned pet to chat with channel value 3; with no owned pet selected it
        /// returns without sending.
        /// </summary>
        private void sendToGuild()
        {
            TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId);
            if (vo == null)
            {
                return;
            }
            // Convert.ToUInt32 throws OverflowException if Id is outside the uint range.
            Singleton<TrumpControl>.Instance.SendShowToChat(3, Convert.ToUInt32(vo.Id));
        }
        /// <summary>
        /// Same as sendToGuild, but with channel value 1.
        /// </summary>
        private void sendToWorld()
        {
            TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(lefTrumpId);
            if (vo == null)
            {
                return;
            }
            Singleton<TrumpControl>.Instance.SendShowToChat(1, Convert.ToUInt32(vo.Id));
        }

        /// <summary>
        /// Click handler on a grid entry's head/icon. Two parents up is the grid entry itself,
        /// whose name SetTrumpInfo set to the config id.
        /// </summary>
        private void OnPetClick(GameObject obj)
        {
            obj = obj.transform.parent.parent.gameObject;
            // In the group view a click does nothing, and any ViewNav other than group or allpet,
            // including pet, also falls through with no action.
            if (ViewNav == TrumpListViewNav.group)
            {
            }
            else if (ViewNav == TrumpListViewNav.allpet)
            {
                // uint.Parse relies on the entry name set by SetTrumpInfo; a name that is not a
                // number throws FormatException.
                uint id = uint.Parse(obj.name);
                SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
                // A pet that can be created but is not yet owned only shows a message; all other
                // entries become the left-panel selection.
                if (TrumpLogic.CanOwn(vo))
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpListView_700"));
                }
                else
                {
                    OnPetHeadClick(obj);
                }
            }
        }

        /// <summary>
        /// Selects a pet by grid entry. A null argument means "select the first entry", which
        /// happens after every list refill in updateToggle.
        /// </summary>
        private void OnPetHeadClick(GameObject go)
        {
            uint trumpId = 0;
            // If the grid is empty or its first child is hidden, trumpId stays 0 and
            // showLeftPetInfo hides the left panel.
            if (go == null)
            {
                if (grid.transform.childCount > 0 && grid.transform.GetChild(0).gameObject.activeSelf)
                {
                    trumpId = uint.Parse(grid.transform.GetChild(0).name);
                }
                showLeftPetInfo(trumpId);
                return;
            }
            trumpId = uint.Parse(go.transform.name);
            // Clicking the pet that is already selected does nothing, so its model is not
            // reloaded.
            if (trumpId == lefTrumpId)
            {
                return;
            }
            showLeftPetInfo(trumpId);
        }

        /// <summary>
        /// 显示左边宠物信息
        /// </summary>
        private void showLeftPetInfo(uint trumpId)
        {
            // An id of 0 hides the left panel and leaves lefTrumpId and the highlight as they are.
            if (trumpId == 0)
            {
                left1Panel.SetActive(false);
                return;
            }
            left1Panel.SetActive(true);
            // Moves the highlight from the previously selected entry to the new one before
            // lefTrumpId is updated; setPetHeadHighlight ignores ids that have no grid entry.
            setPetHeadHighlight(this.lefTrumpId, false);
            setPetHeadHighlight(trumpId, true);
            this.lefTrumpId = trumpId;

            var sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);

            UILabel nameLb = NGUITools.FindInChild<UILabel>(left1Panel, "top/name");
            UILabel fightValueLb = NGUITools.FindInChild<UILabel>(left1Panel, "fightValue");

            // Owned pets show their real data and get the show and rename buttons; other pets get
            // a temporary TrumpVo from CreateTrumpVo(trumpId, 1, 0, 0) and have both buttons
            // hidden.
            if (TrumpLogic.IsOwn(sysTrump))
            {
                trumpModelVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
                btnShow.SetActive(true);
                btnChangeName.SetActive(true);
            }
            else
            {
                trumpModelVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
                btnShow.SetActive(false);
                btnChangeName.SetActive(false);
            }

            int cop = 0;
            nameLb.text = TrumpLogic.GetPetName(cop, trumpModelVo.Name, true);

            // The fight value is shown only while the all-pet toggle is on; in any other view the
            // label is cleared.
            fightValueLb.text = btnAllPet.value ? LanguageManager.GetWord("TrumpListView_800")+ trumpModelVo.fight : string.Empty;
            
            loadTrumpModel();
        }

        /// <summary>
        /// Looks up "&lt;id&gt;/head/highlight" under the grid; when no entry has that name, for
        /// example id 0, nothing happens.
        /// </summary>
        private void setPetHeadHighlight(uint trumpId, bool active)
        {
            var petHeadHighLight = NGUITools.FindChild(grid.gameObject, trumpId + "/head/highlight");
            if (petHeadHighLight != null)
            {
                petHeadHighLight.SetActive(active);
            }
        }

	    /// <summary>
	    /// Draws the same group editor as showPetGroupInfo, but for a group number given by the
	    /// caller, and it always hides the assist level label. int.Parse throws FormatException if
	    /// num is not numeric.
	    /// </summary>
	    private void ShowOutGroup(string num)
	    {
	        groupName = num;
            PCustomDataType.PTrumpSet grouData = null;
            if (groupName != null)
            {
                TRUMP_GROUP_TYPE r = (TRUMP_GROUP_TYPE)int.Parse(groupName);
                grouData = Singleton<LingBaoGroupMode>.Instance.GetGroupData(r);
                curOperateGroup = r;
            }


	        SetTrumpsInfo(TrumpListViewNav.group);
	        UpdateChuZhanTag();

            TrumpVo trumpVo = grouData != null && grouData.mainId > 0 ? Singleton<TrumpMode>.Instance.GetTrumpById(grouData.mainId) : null;
	        GameObject girdLeader = NGUITools.FindChild(left2Panel, "leader/pet");
            SetTrumpInfo(girdLeader, trumpVo, 0);
            TrumpVo leaderVo = trumpVo;
 
	        UpdateTrumpGridLock(grouData == null ? 0 : grouData.mainId);

	        var assists = grouData == null ? null : grouData.assistList;
	        // Assist slots are item1 to item6. FindFromListByPos returns the pair whose position
	        // equals i, and its val is the trump id; slots with no pair are drawn empty.
	        for (int i = 1; i <= 6; i++)
	        {
	            var pair = Singleton<TrumpMode>.Instance.FindFromListByPos(assists, (uint)i);
	            GameObject girdAssist = NGUITools.FindChild(left2Panel, "assist/items/item" + i);
                trumpVo = pair != null ? Singleton<TrumpMode>.Instance.GetTrumpById(pair.val) : null;
                SetTrumpInfo(girdAssist, trumpVo, (uint)i);
	        }

            UILabel lbFightPoint = NGUITools.FindInChild<UILabel>(left2Panel, "assist/fightPoint");
            // Fight point and leader skills are shown only when the group has a leader.
            bool isShow = grouData != null && grouData.mainId != 0;
            NGUITools.SetActive(lbFightPoint, isShow);

            GameObject skillAreaGrid = NGUITools.FindChild(left2Panel, "leader/skills");
            skillAreaGrid.SetActive(isShow);
	        if (isShow)
	        {
                setBaseSkill(skillAreaGrid, leaderVo);
	            var dic = TrumpLogic.GetTrumpSetPropertyDic(grouData);
                
	        }

            // Unlike showPetGroupInfo, this path never shows the assist level.
            NGUITools.SetActive(assistLevel, false);

        }

        /// <summary>
        /// Off events are ignored. Turning on the group toggle sets isFirstShow so OnGroupSelected
        /// can jump to the tagged group.
        /// </summary>
        private void OnToggleChange(bool state)
        {
            if (state)
            {
                if (btnPetGroup.value)
                {
                    isFirstShow = true;
                }
                // When OpenLevelLimitManager reports that open check 190 fails, the fetter click
                // is refused by switching the previous toggle back on, and current keeps its
                // value.
                if (UIToggle.current == btnFetter && !OpenLevelLimitManager.CheckOpenState(190, true))
                {
                    current.value = true;
                }
                else
                {
                    updateToggle(UIToggle.current);
                    current = UIToggle.current;
                }
            }
        }

        /// <summary>
        /// Turns the all-pet red dot on if any pet config that is not display-closed passes CanOwn.
        /// </summary>
        private void showAllPetRedPoint()
        {
            tipsAllPet.SetActive(false);
            for (int i = 0; i < TrumpLogic.SysTrumps.Count; i++)
            {
                SysTrumpVo trump = TrumpLogic.SysTrumps[i];
                if (GameConfig.IsDisplayClose(trump.id, DisplayCloseType.Pet))
                {
                    continue;
                }
                bool isCanCreate = TrumpLogic.CanOwn(trump);
                if (isCanCreate)
                {
                    tipsAllPet.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Central redraw for a top toggle. Every panel and the fetter view are shut first; the
        /// fetter toggle then opens FetterShowView alone, and any other toggle rebuilds the list
        /// and left panels.
        /// </summary>
        private void updateToggle(UIToggle t)
        {
            Singleton<com.game.module.Trump.FetterShowView>.Instance.CloseView();

            left1Panel.SetActive(false);
            left2Panel.SetActive(false);
            rightPanel.SetActive(false);
            tabGo.SetActive(false);
            if (t == btnFetter)
            {
                Singleton<com.game.module.Trump.FetterShowView>.Instance.OpenView();
            }
            else
            {
                left1Panel.SetActive(true);
                left2Panel.SetActive(true);
                rightPanel.SetActive(true);
                tabGo.SetActive(true);
                // The two list toggles use the single-pet left panel; the group toggle uses the
                // group panel instead.
                left1Panel.SetActive(t == btnAllPet || t == btnPet);
                left2Panel.SetActive(!left1Panel.activeSelf);

                // Returns before anything is drawn until a filter tab has been chosen; this path
                // also skips the red-dot refresh at the end.
                if (topTabCurrent == null)
                {
                    InitSelectTopTab();
                    return;
                }

                // Pending DelaySaveLingBaoGroup timers are cancelled on every list redraw.
                removeDelaySaveLingbaoGroup();
                if (t == btnPet)
                {
                    SetTrumpsInfo(TrumpListViewNav.pet);
                }
                else if (t == btnAllPet)
                {
                    SetTrumpsInfo(TrumpListViewNav.allpet);
                }
                else if (t == btnPetGroup)
                {
                    showPetGroupInfo();
                }
                // After a list refill the first entry is selected through OnPetHeadClick(null).
                if (t == btnAllPet || t == btnPet)
                {
                    OnPetHeadClick(null);
                }
                if (t == btnAllPet && guideShowOwnTrumpListCallBack != null)
                {
                    guideShowOwnTrumpListCallBack();
                    guideShowOwnTrumpListCallBack = null;
                }
            }
            
            // Recomputes the all-pet summon red dot after every redraw that gets past the early
            // return.
            tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));
        }

        /// <summary>
        /// Delay in seconds used by DelaySaveLingBaoGroup when it schedules itself.
        /// </summary>
        private int saveLingBaoTime = 10;
        private void removeDelaySaveLingbaoGroup()
        {
            // Cancels pending vp_Timer events registered for the method named
            // DelaySaveLingBaoGroup.
            vp_Timer.CancelAll("DelaySaveLingBaoGroup");
        }

        /// <summary>
        /// Schedules itself again after saveLingBaoTime seconds, so once started it repeats every
        /// 10 seconds until removeDelaySaveLingbaoGroup cancels it.
        /// </summary>
        private void DelaySaveLingBaoGroup()
        {
            vp_Timer.In(saveLingBaoTime, DelaySaveLingBaoGroup);
        }

        /// <summary>
        /// 显示进入灵宝窗口
        /// </summary>
        /// <param name="type"></param>
        /// <param name="callBack"></param>
        public void OpenToSelectPet(TRUMP_GROUP_TYPE type, Action callBack = null)
        {
            // Entry point for opening the group editor for a given group type. The callback is
            // stored and run at once.
            selectPetCallBack = callBack;
            if (selectPetCallBack != null)
            {
	            selectPetCallBack();
            }
            this.curTrumpType = type;
            // Only a Temp group clears the temp VO and opens TrumpView in SelectPet mode on the
            // group nav. Any other type shows the waiting view, subscribes to LingBaoGroupMode and
            // returns without opening TrumpView.
            if (curTrumpType == TRUMP_GROUP_TYPE.Temp)
            {
                Singleton<LingBaoGroupMode>.Instance.clearTempVO();
            }
            else
            {
                Singleton<WaitingView>.Instance.OpenView();
                registerDouZhanFaChang();
                return;
            }
            SetOpenViewNav(TrumpListViewNav.group);
            this.curType = OpenType.SelectPet;
            Singleton<TrumpView>.Instance.OpenView(true,1,1);
        }

        /// <summary>
        /// 列表初始化显示
        /// </summary>
        private void SetTrumpsInfo(TrumpListViewNav type = TrumpListViewNav.pet)
        {
            // Fills the grid for one list type in a fixed order: owned pets first (sorted by group
            // position for the group list), then obtainable unowned pets, then pets that cannot
            // yet be obtained. The last two parts appear only for allpet. num is the running grid
            // index, so grid children are reused by position and new ones are cloned only past the
            // end. While the guide is showing and its type is 27, the list is left untouched.
            if (Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide && GuideScriptManager.Instance.curGuideType == 27)
            {
                return;
            }
            this.ViewNav = type;

	        #region //一些初始化工作
            //列表刷新 遍历所有列表的元素  删除或显示它
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                // Every child is hidden first; only the entries written below are shown again, so
                // leftovers from a longer previous list stay hidden.
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            int num = 0;
            if (type == TrumpListViewNav.pet)
            {
                tipsPet.SetActive(false);
            }
            else if (type == TrumpListViewNav.allpet)
            {
                tipsAllPet.SetActive(false);
            }
            // The red dots cleared above are switched back on by SetTrumpInfo for each entry that
            // qualifies.
            ShowTrumpIdList.Clear();
            List<SysTrumpVo> sysOwnTs = new List<SysTrumpVo>();
	        #endregion
            //得到已经拥有了的Vo集合
            List<TrumpVo> trumpVoList = Singleton<TrumpMode>.Instance.AllTrumps;
            // For the group list, a copy of the owned list is sorted and drawn, so the AllTrumps
            // list itself keeps its order, and SortGroupTrump uses it to break ties.
            if (type == TrumpListViewNav.group)
            {
                // GetRange(0, Count) gives a new list holding the same TrumpVo references.
                List<TrumpVo> cloWorth = trumpVoList.GetRange(0, trumpVoList.Count);
                SortGroupTrump(trumpVoList, cloWorth);
                trumpVoList = cloWorth;
            }
	        // Example: 3 owned pets, 2 obtainable and 4 locked give grid indexes 0–2, 3–4 and 5–8;
	        // a grid with 6 children gets 3 clones.
	        foreach (TrumpVo trumpVo in trumpVoList)
	        {
                if (!FilterType(trumpVo.SysTrump, petShowType))
                {
                    continue;
                }
                ShowTrumpIdList.Add(SetTrumpInfo(type, trumpVo.SysTrump, num, true, grid.transform, true, trumpVo.pTrump.trumpId));
	            num++;
	        }
            //显示默认可以拥有的Vo
            if (type == TrumpListViewNav.allpet)
            {
                // Pets marked display-closed for DisplayCloseType.Pet and pets already owned are
                // skipped; the rest are split into obtainable pets, drawn now, and the others,
                // kept in sysOwnTs for the last part.
                for (int i = 0; i < TrumpLogic.SysTrumps.Count; i++)
                {
                    SysTrumpVo trump = TrumpLogic.SysTrumps[i];
                    if (GameConfig.IsDisplayClose(trump.id, DisplayCloseType.Pet))
                    {
                        continue;
                    }
                    if (TrumpLogic.IsOwn(trump)) //如果是已经拥有了的宠物
                    {
                        continue;
                    }
                    //判断‘是否可以拥有’该宠物
                    if (TrumpLogic.CanOwn(trump))
                    {
                        if (!FilterType(trump, petShowType))
                        {
                            continue;
                        }
                        ShowTrumpIdList.Add(SetTrumpInfo(type, trump, num, true, grid.transform));
                        num++;
                    }
                    else
                    {
                        sysOwnTs.Add(trump);
                    }
                }
            }
            //显示‘不可以’拥有的宠物
            if (type == TrumpListViewNav.allpet)
            {
                // These entries are drawn with own=false, so they appear grayed with a shard
                // progress bar.
                foreach (SysTrumpVo sys in sysOwnTs)
                {
                    if (!FilterType(sys, petShowType))
                    {
                        continue;
                    }
                    ShowTrumpIdList.Add(SetTrumpInfo(type, sys, num, false, grid.transform));
                    num++;
                }
            }
            // Lays the shown entries out again; through onReposition this also resets the scroll
            // view.
            grid.Reposition();

            // guideButton may have been set while the entries were filled; the guide callback then
            // runs once and is cleared.
            if (updateCallback != null && guideButton != null)
            {
                updateCallback();
                updateCallback = null;
            }
            if (updateCallbackFabao != null && guideFabaoButton != null)
            {
                updateCallbackFabao();
                updateCallbackFabao = null;
            }

        }

	    /// <summary>
	    /// Orders the clone so the current group's leader comes first, then its assists by
	    /// position, then all other pets in their order in src. With no group data the clone is
	    /// left in its copied order.
	    /// </summary>
	    private void SortGroupTrump(List<TrumpVo> src, List<TrumpVo> clone)
	    {
            var group = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
            if (group == null)
            {
                return;
            }
	        clone.Sort((a, b) =>
	        {
	            // Example: leader 12 and assists {pos 1: 7, pos 2: 3} give the order 12, 7, 3,
	            // followed by the remaining pets in their AllTrumps order.
	            if (a == b)
	                return 0;
                if (a.pTrump.trumpId == group.mainId)
                    return -1;
                if (b.pTrump.trumpId == group.mainId)
                    return 1;
                // FindFromList looks up each pet's assist pair by trump id; the pair's key is its
                // slot position.
                PCustomDataType.PKeyValue aP = Singleton<TrumpMode>.Instance.FindFromList(group.assistList, a.pTrump.trumpId);
                PCustomDataType.PKeyValue bP = Singleton<TrumpMode>.Instance.FindFromList(group.assistList, b.pTrump.trumpId);
	            if (aP != null && bP != null)
	            {
                    return aP.key < bP.key ? -1 : 1;
	            }
                if (aP != null && bP == null)
                {
                    return -1;
                }
                if (aP == null && bP != null)
                {
                    return 1;
                }
	            // Pets outside the group keep their source order; IndexOf scans src on each such
	            // comparison.
	            int aIndex = src.IndexOf(a);
	            int bIndex = src.IndexOf(b);
	            if (aIndex != bIndex)
	            {
	                return aIndex < bIndex ? -1 : 1;
	            }
	            return 0;
	        });
	    }

        /// <summary>
        /// Passes every pet only for PetShowType.All; for Physic and Magic it returns false, so
        /// SetTrumpsInfo shows no entries under those tabs.
        /// </summary>
        private bool FilterType(SysTrumpVo vo, PetShowType type)
        {
            if (type == PetShowType.All)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a star count onto five star sprites using the four entries in colors, with "star03"
        /// as the base colour.
        /// </summary>
        private void UpdateStars(GameObject stars, int star)
        {
            int maxStar = 5;
            const string gray = "star03";
            string[] colors = { 
                                  "star07", 
                                  "star08", 
                                  "star05", 
                                  "star06",
                               };
            // Tier = max(ceil(star / 5) - 1, 0), clamped to 3. Example: star 7 gives (7 + 4) / 5 -
            // 1 = 1, and star 20 gives 3.
            star = Math.Max((star + maxStar - 1) / maxStar - 1, 0);
            if (star >= colors.Length)
            {
                star = colors.Length - 1;
            }
            // Sprites above lastIndex use the previous tier's colour, or gray at tier 0. Example:
            // at tier 1, sprite 1 gets colors[1] and sprites 2–5 get colors[0]; at tier 0, all
            // five get gray.
            string last = star > 0 ? colors[star - 1] : gray;
            int lastIndex = star % maxStar;
            if (lastIndex == 0 && star != 0)
                lastIndex = 5;
            for (int i = 1; i <= maxStar; i++)
            {
                var sp = NGUITools.FindInChild<UISprite>(stars, i.ToString());
                if (i <= lastIndex)
                    sp.spriteName = colors[star];
                else
                    sp.spriteName = last;
            }
        }

        /// <summary>
        /// Draws one group slot. pos 0 is the leader slot and 1–6 are assist slots; the TeamItem
        /// stamped here is what drag handlers and FindGameObjectFromTeam read back.
        /// </summary>
        private void SetTrumpInfo(GameObject petobj, TrumpVo trump, uint pos)
        {
            GameObject head = NGUITools.FindChild(petobj, "head");
            // team.id becomes 0 for an empty slot, which FindNullGrid and OnDragTrumpEnd treat as
            // an empty slot.
            TeamItem team = NGUITools.AddMissingComponent<TeamItem>(petobj);
            team.id = trump == null ? 0 : trump.pTrump.trumpId;
            team.pos = pos;

            UISprite headIconTex = NGUITools.FindInChild<UISprite>(petobj, "head/icon");
            UISlider progress = NGUITools.FindInChild<UISlider>(petobj, "stone");
            UILabel stoneNum = NGUITools.FindInChild<UILabel>(petobj, "stone/num");
            GameObject levelGo = NGUITools.FindChild(petobj, "level");
            UILabel level = NGUITools.FindInChild<UILabel>(petobj, "level/label");
            UISprite attackType = NGUITools.FindInChild<UISprite>(petobj, "head/attackType");
            GameObject starsGo = NGUITools.FindChild(petobj, "stars");

            var isShow = trump != null;
            levelGo.SetActive(isShow);
            NGUITools.SetActive(attackType, isShow);
            starsGo.SetActive(isShow);
             NGUITools.FindChild(petobj, "head/pzk").SetActive(isShow);

            // A filled slot gets a clone-on-drag component so its pet can be dragged out to
            // another slot.
            if (isShow)
            {
                Singleton<ItemManager>.Instance.InitItemByUId(head, trump.pTrump.trumpId, 2);
                MyUIDragDropItem drag = NGUITools.AddMissingComponent<MyUIDragDropItem>(headIconTex.gameObject);
                drag.cloneOnDrag = true;
                drag.onDragCloneStart = OnDragTrumpStart;
                drag.onDragCloneEnd = OnDragTrumpEnd;
                

                UISprite quality = NGUITools.FindInChild<UISprite>(petobj, "head/pzk");
            }
            else
            {
                // An empty slot loses its drag component so nothing can be dragged out of it.
                headIconTex.spriteName = string.Empty;
                NGUITools.RemoveComponent<MyUIDragDropItem>(headIconTex.gameObject);
            }
            // Every slot, filled or empty, accepts drops.
            NGUITools.AddMissingComponent<UIDragDropContainer>(petobj);
        }

        /// <summary>
        /// Finds the slot currently holding id, checking the leader first and then item1 to item6;
        /// returns null if no slot holds it.
        /// </summary>
        private GameObject FindGameObjectFromTeam(uint id)
        {
            GameObject girdLeader = NGUITools.FindChild(left2Panel, "leader/pet");
            if (girdLeader.GetComponent<TeamItem>().id == id)
            {
                return girdLeader;
            }
            for (int i = 1; i <= 6; i++)
            {
                girdLeader = NGUITools.FindChild(left2Panel, "assist/items/item" + i);
                if (girdLeader.GetComponent<TeamItem>().id == id)
                {
                    return girdLeader;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles a drop of a dragged clone. OnDragTrumpStart named the clone after the trump id,
        /// and a clone that lacks TrumpItem came from a team slot rather than the grid.
        /// </summary>
        private void OnDragTrumpEnd(GameObject go, GameObject dropContainer)
        {
            TrumpItem trumpItem = go.GetComponent<TrumpItem>();
            bool srcFromTeam = trumpItem == null;
            uint id = uint.Parse(go.name);
            GameObject srcGo = srcFromTeam ? FindGameObjectFromTeam(id) : null;
            TeamItem tarItem = dropContainer.GetComponent<TeamItem>();
            uint tarId = tarItem.id;
            bool isLeaderUI = tarItem.pos == 0;
            PCustomDataType.PTrumpSet group = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
            bool isLeader = (group != null && id == group.mainId);
            // Dropping a pet onto the slot that already holds it does nothing.
            if (id == tarId)
            {
                return;
            }
            // With no group yet, only the leader slot accepts a drop, and that drop creates the
            // group.
            if (group == null)
            {
                if (!isLeaderUI) //没有主人再创建副宠
                {
                    MessageManager.Show(LanguageManager.GetWord("TrumpListView_2200"));
                    return;
                }
                group = Singleton<LingBaoGroupMode>.Instance.CreateGorup(curOperateGroup);
            }
            else if (isLeaderUI)//代表换主宠
            {
                // Replacing the leader can lower the assist limit. Example: with 4 assists and a
                // new leader whose limit is 3, a confirm dialog quotes 3, and the change runs only
                // if the player confirms.
                uint max = Singleton<TrumpMode>.Instance.GetMaxAssistCount(id);
                //如果当前辅助个数多于新主宠的最大值 替主宠会引起个数超取警告
                if (group.assistList.Count > max)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("TrumpListView_2300"),max)
                        , "OK_CANCEL", () =>
                        {
                            RequestChangeTeam(group, srcGo, dropContainer, id, tarId, srcFromTeam, isLeaderUI, tarItem.pos);
                        });
                    return;
                }
            }
            else if (isLeader && tarId == 0)
            {
                // Dragging the current leader onto an empty slot is refused.
                MessageManager.Show(LanguageManager.GetWord("TrumpListView_2400")); //不能从队伍中删除主宠
                return;
            }
            
            // Drops that pass every check above are applied immediately.
            RequestChangeTeam(group, srcGo, dropContainer, id, tarId, srcFromTeam, isLeaderUI, tarItem.pos);
        }

        /// <summary>
        /// Applies a slot change to the group: redraws the affected slots, moves trump ids between
        /// mainId and the assist pairs, then trims the assist list to the leader's limit.
        /// </summary>
        private void RequestChangeTeam(PCustomDataType.PTrumpSet set, GameObject src, GameObject tar, uint srcId, uint targetId, bool fromTeam, bool isToLeader, uint pos)
        {
            // All edits below go to the set returned by ClonePTrumpSet, not to the set passed in.
            set = Singleton<TrumpMode>.Instance.ClonePTrumpSet(set);

            // The target slot always shows the dragged pet straight away.
            TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(srcId);
            SetTrumpInfo(tar, trumpVo, pos);
            PCustomDataType.PKeyValue srcPair = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, srcId);
            PCustomDataType.PKeyValue tarPair = Singleton<TrumpMode>.Instance.FindFromList(set.assistList, targetId);
                        
            //从队伍列表拉取
            if (fromTeam)
            {
                // When the pet came from a team slot, the source slot takes the target's previous
                // pet (possibly none), so a drop between slots is a swap. Example: assist 7
                // dropped on leader 12 puts 12 in 7's assist pair and makes 7 the leader.
                trumpVo = Singleton<TrumpMode>.Instance.GetTrumpById(targetId);
                SetTrumpInfo(src.transform.gameObject, trumpVo, tarPair == null ? 0 : tarPair.key);

                //原来在辅助位上
                if (srcPair != null)
                {
                    //与目标交换位置
                    if (targetId == 0)
                    {
                        // The source assist pair is removed when the target slot was empty.
                        Singleton<TrumpMode>.Instance.RemoveFromList(set.assistList, srcPair);
                    }
                    else
                    {
                        srcPair.val = targetId;
                    }
                }
                else //原来在主宠位上
                {
                    set.mainId = targetId;
                }
            }

            //代表换主宠
            if (isToLeader)
            {
                // For a drop onto the leader slot, the assist lists are not touched here.
                set.mainId = srcId;
            }
            else
            {
                // An existing target pair keeps its position and takes the new id; otherwise a new
                // pair is added at the drop position.
                if (tarPair != null)
                {
                    tarPair.val = srcId;
                }
                else
                {
                    tarPair = new PCustomDataType.PKeyValue();
                    tarPair.key = pos;
                    tarPair.val = srcId;
                    set.assistList.Add(tarPair);
                }
            }
            // The limit comes from the leader after the change.
            uint max = Singleton<TrumpMode>.Instance.GetMaxAssistCount(set.mainId);
            bool containBiger = false;
            foreach (var item in set.assistList)
            {
                if (item.key > max)
                {
                    containBiger = true;
                    break;
                }
            }
            //如果辅助集合中的数量大于最大值 或者有位置大于最大值 那么就要重新排序
            if (set.assistList.Count > max || containBiger)
            {
                // Keeps the first max assists by position and renumbers them 1..max. Example: max
                // 2 with assists at positions 1, 3 and 5 gives positions 1 and 2, and the one at 5
                // is dropped.
                Singleton<TrumpMode>.Instance.SortByPos(set.assistList);//注意：这里要求按 按位置重新排序
                List<PCustomDataType.PKeyValue> clone = new List<PCustomDataType.PKeyValue>();
                uint cur = 1;
                foreach (var item in set.assistList)
                {
                    clone.Add(item);
                    item.key = cur;//重新排序
                    cur += 1;
                    // The break comes after the max-th entry has been added, so the clone holds at
                    // most max pairs.
                    if (cur > max)
                    {
                        break;
                    }
                }
                set.assistList = clone;
            }
        }
        
        /// <summary>
        /// 根据trumpVo，显示左边我的宠物列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sysTrump"></param>
        /// <param name="num"></param>
        /// <param name="own"></param>
        /// <param name="paret"></param>
        private uint SetTrumpInfo(TrumpListViewNav type, SysTrumpVo sysTrump, int num, bool own, Transform paret, bool IsOwn = false, uint id = 0)
        {
            // Fills grid entry num for one pet and returns its config id. An entry is reused when
            // the grid already has that many children; otherwise the template is cloned and
            // parented under paret at scale one.
            GameObject obj;
            if (num >= paret.transform.childCount)
            {
                obj = UnityEngine.Object.Instantiate(gridItemBase) as GameObject;
                obj.transform.parent = paret.transform;
                obj.transform.localScale = Vector3.one;
            }
            else
            {
                obj = paret.transform.GetChild(num).gameObject;
            }
            GameObject head = NGUITools.FindChild(obj, "head");
            UISprite headIconTex = NGUITools.FindInChild<UISprite>(obj, "head/icon");
            // Each reused entry has its click collider re-enabled and dragging switched off, since
            // the group branch below may have changed both on an earlier fill.
            headIconTex.GetComponent<BoxCollider>().enabled = true;
            var drag = headIconTex.gameObject.GetComponent<MyUIDragDropItem>();
            if (drag != null)
            {
                drag.enabled = false;
            }
            // TrumpItem.id carries the owned trump id; it stays 0 for pets that are not owned.
            var GoodsHeadIcon = NGUITools.AddMissingComponent<TrumpItem>(headIconTex.gameObject);
            GoodsHeadIcon.id = id;
            UISlider progress = NGUITools.FindInChild<UISlider>(obj, "stone");
            UILabel stoneNum = NGUITools.FindInChild<UILabel>(obj, "stone/num");
            GameObject levelGo = NGUITools.FindChild(obj, "level");
            UILabel level = NGUITools.FindInChild<UILabel>(obj, "level/label");
            UISprite attackType = NGUITools.FindInChild<UISprite>(obj, "head/attackType");
            GameObject starsGo = NGUITools.FindChild(obj, "stars");
            // OnPetClick is attached to the icon, which is why it climbs two parents to reach the
            // entry.
            headIconTex.GetComponent<Button>().onClick = OnPetClick;
            obj.SetActive(true);
            // The entry is named after the config id, which OnPetClick, OnPetHeadClick and
            // setPetHeadHighlight look up.
            obj.name = sysTrump.id.ToString();
            setPetHeadHighlight(sysTrump.id, false);
            UISprite fourground = NGUITools.FindInChild<UISprite>(obj, "stone/foreground");
            fourground.GetComponent<TweenAlpha>().enabled = false;
            // The in-battle tag is cleared here; UpdateChuZhanTag sets it again for the group
            // list.
            setGridItemChuZhan(obj, false);
            // Owned pets that still pass CanOwn are drawn like unowned ones: grayed, without level
            // or stars, with a shard progress bar.
            if (!own || TrumpLogic.CanOwn(sysTrump)) //如果不是属于本人的宠物
            {
                Singleton<ItemManager>.Instance.InitItemToObj(head, sysTrump.id, 2);
                headIconTex.IsGray = true;
                levelGo.SetActive(false);
                starsGo.SetActive(false);
                progress.SetActive(true);
                //方法改变， 进度条发生改变时stoneNum.text 也得到进度
                int has = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysTrump.soul_id);
                // Example: 12 shards in the bag and 40 needed give a bar at 0.3 and the text
                // "12/40".
                int need = TrumpLogic.GetNeedStone(sysTrump, 0, false);
                progress.value = (float)has / (float)need;

                stoneNum.text = has + "/" + need;
                // A pet that can be created replaces the count with a localized word.
                if (TrumpLogic.CanOwn(sysTrump)) //拥有去却未获得
                {
                    stoneNum.text = LanguageManager.GetWord("TrumpListView_400");
                    // Pets passing CanOwn2 also get a pulsing bar, turn on the all-pet red dot,
                    // and become the guide button if none is set yet.
                    if (TrumpLogic.CanOwn2(sysTrump))
                    {
                        (fourground.GetComponent<TweenAlpha>()).enabled = true;
                        tipsAllPet.SetActive(true);
                        if (guideButton == null)
                        {
                            guideButton = obj.GetComponent<Button>();
                        }
                    }
                }
            }
            else // -------------------拥有
            {
                // Owned entries look up the runtime trump by the id passed in and draw its icon,
                // level and stars without the progress bar.
                TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(id);
                PTrump p = vo.pTrump;

                Singleton<ItemManager>.Instance.InitItemByUId(head, p.trumpId, 2);

                headIconTex.IsGray = false;
                NGUITools.SetActive(attackType, true);
                levelGo.SetActive(true);
                starsGo.SetActive(true);
                progress.SetActive(false);


                // In the owned list, a pet that can be upgraded or evolved turns on the owned-list
                // red dot.
                if (type == TrumpListViewNav.pet)
                {
                    if (TrumpLogic.CanUpgradeOrTopoTips(p)
                        || TrumpLogic.CanEvolve(p))
                    {
                        tipsPet.SetActive(true);
                    }
                }
                else if (type == TrumpListViewNav.group)
                {
                    // In the group list, entries can be dragged onto team slots, and a pet with no
                    // hp left for curTrumpType is grayed and loses its click collider.
                    MyUIDragDropItem drag2 = NGUITools.AddMissingComponent<MyUIDragDropItem>(headIconTex.gameObject);
                    drag2.enabled = true;
                    drag2.cloneOnDrag = true;
                    drag2.onDragCloneStart = OnDragTrumpStart;
                    drag2.onDragCloneEnd = OnDragTrumpEnd;

                    if (Singleton<LingBaoGroupMode>.Instance.getPetHp(curTrumpType, p.trumpId) <= 0)
                    {
                        headIconTex.IsGray = true;
                        headIconTex.GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        headIconTex.IsGray = false;
                    }
                }
            }

            UISprite quality = NGUITools.FindInChild<UISprite>(obj, "head/pzk");
            // The returned config id is what SetTrumpsInfo stores in ShowTrumpIdList.
            return sysTrump.id;
        }

        private void OnCloseClick(GameObject obj)
        {
            Singleton<TrumpView>.Instance.CloseView();
        }

        /// <summary>
        /// Replaces the left-panel model: disposes the old display, subscribes to the vo's load
        /// callback, then starts creating the new display.
        /// </summary>
        private void loadTrumpModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);
        }

        /// <summary>
        /// Unsubscribes from the vo so the callback runs once per load. A model that finishes
        /// loading after the view has closed is disposed instead of being placed.
        /// </summary>
        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            petDisplay = go as PetDisplay;
            go.GetVo().ModelLoadCallBack -= onTrumpModelLoadBack;
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }
            setModel();
        }

        private void setModel()
        {
            // Mouse spin rotates the first child of the model root at speed 3.
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            // The display scale comes from the trump id, and the Y offset from the config id.
            float scale = TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            int yoffset = TrumpView.ModelDisplayYOffset(trumpModelVo.SysTrump.id);
            // The model sits 60 units below the container centre plus the per-model offset, and is
            // turned to the config's show_angle around Y.
            petDisplay.GoBase.transform.localPosition = new Vector3(0, -60 + yoffset, 0);
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            // Uniform scale = model_ratio[grade] × display scale; example: ratio 1.2 and scale 0.5
            // give 0.6 on every axis. The grade must be a valid index into model_ratio.
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * scale,
                                                                trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * scale,
                                                                trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * scale);

            // The model goes to the "Mode" layer, and its own collider is disabled so clicks reach
            // the container button.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }
        /// <summary>
        /// Action states played on model clicks; Random.Range with int bounds excludes the upper
        /// bound, so indexes 0–2 give state 3, 4 or 5.
        /// </summary>
        int[] actionArr = new int[3] { 3, 4, 5 };
        private void onModelClick(GameObject go)
        {
            if (petDisplay != null && petDisplay.GoBase != null && trumpModelVo != null)
            {
                // Plays only when a display, its root object and a model vo all exist.
                int index = actionArr[UnityEngine.Random.Range(0,actionArr.Length)];
                petDisplay.Controller.ACTControler.SetState(index);
            }
        }

        /// <summary>
        /// Scrolls the pet list back to its start.
        /// </summary>
        public void resetScrollViewPosition()
        {
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Names the drag clone after the trump id so OnDragTrumpEnd can parse it. A grid icon
        /// carries a TrumpItem; a team slot icon does not, and its id is read from the slot's
        /// TeamItem two parents up (icon, head, slot).
        /// </summary>
        private void OnDragTrumpStart(GameObject go, GameObject cloneGo)
        {
            uint id = 0;
            TrumpItem trumpItem = go.GetComponent<TrumpItem>();
            if (trumpItem != null)
            {
                id = trumpItem.id;
            }
            else
            {
                id = go.transform.parent.parent.GetComponent<TeamItem>().id;
            }

            cloneGo.name = id.ToString();
        }

        /// <summary>
        /// Finds the grid entry named after trumpId anywhere under the scroll view and sets its
        /// in-battle tag.
        /// </summary>
        private void setPetItemChuZhanUI(uint trumpId, bool boo)
        {
            GameObject obj = NGUITools.FindChild(scrollView.gameObject, trumpId.ToString());
            if (obj != null)
            {
                setGridItemChuZhan(obj, boo);
            }

        }

        /// <summary>
        /// Shows or hides the "head/tag" child of a grid entry.
        /// </summary>
        private void setGridItemChuZhan(GameObject petObj, bool boo)
        {
            NGUITools.FindChild(petObj, "head/tag").SetActive(boo);
        }

        /// <summary>
        /// Empties a TrumpContainer slot, clears the grid tag of the pet it held, and writes the
        /// container state back into curGroupVO.
        /// </summary>
        private void onGroupHeadClick(GameObject go)
        {

            TrumpContainer container = go.GetComponent<TrumpContainer>();
            if (container != null && container.trumpVo != null)
            {
                setPetItemChuZhanUI(container.trumpVo.trumpId, false);
                container.setTrumpVO(null);
                setGroupdata();
            }
        }

        /// <summary>
        /// Writes every container's pet into curGroupVO: row i and column j map to the child
        /// "&lt;i+1&gt;/head&lt;j+1&gt;" under left2Panel, and an empty container stores lingbaoID
        /// 0. curGroupVO must be set before this runs.
        /// </summary>
        private void setGroupdata()
        {
            IsGroupDataChange = true;
            LingBaoGroupVO groupVO = curGroupVO;
            for (int i = 0; i < groupVO.group.Count; i++)
            {
                for (int j = 0; j < groupVO.group[i].Count; j++)
                {
                    GameObject go = NGUITools.FindChild(left2Panel, (i + 1) + "/head" + (j + 1));
                    TrumpContainer con = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer();
                    if (con != null && con.trumpVo != null)
                    {
                        // long2int converts the container's trump Id before it is stored as
                        // lingbaoID.
                        groupVO.group[i][j].lingbaoID = TrumpVo.long2int(con.trumpVo.Id);
                    }
                    else
                    {
                        groupVO.group[i][j].lingbaoID = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Locks assist slots beyond the leader's limit: slots 1..max get their colliders on, the
        /// others show the "suo" lock and lose both colliders. Example: max 3 opens item1–item3 and
        /// locks item4–item6.
        /// </summary>
        private void UpdateTrumpGridLock(uint id)
        {
            // Callers pass 0 when there is no group, and the limit for that id decides how many
            // slots stay open.
            uint max = Singleton<TrumpMode>.Instance.GetMaxAssistCount(id);
            for (int i = 1; i <= 6; i++)
            {
                var obj = NGUITools.FindChild(left2Panel, "assist/items/item" + i);
                var icon = NGUITools.FindChild(obj, "head/icon");
                BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
                bool boo = max >= i;
                icon.GetComponent<BoxCollider>().enabled = boo;
                boxCollider.enabled = boo;
                NGUITools.FindChild(obj, "head/suo").SetActive(max < i);
            }
        }

        /// <summary>
        /// Returns the next free slot for a pet: the leader slot when the group has no leader, null
        /// when the assist count has reached the leader's limit, otherwise the first assist slot
        /// whose TeamItem id is 0.
        /// </summary>
        private GameObject FindNullGrid()
        {
            GameObject girdLeader = NGUITools.FindChild(left2Panel, "leader/pet");
            PCustomDataType.PTrumpSet group = Singleton<LingBaoGroupMode>.Instance.GetGroupData(curOperateGroup);
            if (group == null || group.mainId == 0)
            {
                return girdLeader;
            }
            uint max = Singleton<TrumpMode>.Instance.GetMaxAssistCount(group.mainId);
            if ((uint)group.assistList.Count >= max)
            {
                return null;
            }
            for (int i = 1; i <= 6; i++)
            {
                girdLeader = NGUITools.FindChild(left2Panel, "assist/items/item" + i);
                if (girdLeader.GetComponent<TeamItem>().id == 0)
                {
                    return girdLeader;
                }
            }
            return null;
        }

	    /// <summary>
	    /// Sets the fight button for group "1" or "2" from that group toggle's "tag" child: with
	    /// the tag shown, the button is greyed, sized 130×40, loses its collider and gets one
	    /// label; without it, the button is enabled with another label. Any other groupName leaves
	    /// the button unchanged.
	    /// </summary>
	    private void ChangeBtnFight()
	    {
	        if (groupName == "1" && !groupToggles[0].FindChild("tag").activeSelf)
	        {
                NGUITools.SetActive(btnFight.GetComponent<Button>().disable, false);
	            btnFight.GetComponent<Collider>().enabled = true;
                btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_2500");
	        }
	        else if (groupName == "1" && groupToggles[0].FindChild("tag").activeSelf)
	        {
                NGUITools.SetActive(btnFight.GetComponent<Button>().disable, true);
                btnFight.GetComponent<Button>().disable.GetComponent<UISprite>().SetDimensions(130, 40);
	            btnFight.GetComponent<Collider>().enabled = false;
                btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_2600");
	        }
	        else if (groupName == "2" && !groupToggles[1].FindChild("tag").activeSelf)
	        {
                NGUITools.SetActive(btnFight.GetComponent<Button>().disable, false);
	            btnFight.GetComponent<Collider>().enabled = true;
                btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_2700");
	        }
	        else if (groupName == "2" && groupToggles[1].FindChild("tag").activeSelf)
	        {
                NGUITools.SetActive(btnFight.GetComponent<Button>().disable, true);
                btnFight.GetComponent<Button>().disable.GetComponent<UISprite>().SetDimensions(130, 40);
	            btnFight.GetComponent<Collider>().enabled = false;
                btnFight.GetComponent<Button>().label.text = LanguageManager.GetWord("TrumpListView_2800");
	        }
	    }


        private void showPetGroupInfo()
        {
            // Runs once with the previous groupName and again after groupName is taken from the
            // toggle that is on.
            ChangeBtnFight();

            // The first group toggle that is on supplies groupName; if none is on, the previous
            // value stays.
            foreach (UIToggle toggle in groupToggles)
            {
                if (toggle.value)
                {
                    groupName = toggle.transform.name;
                    ChangeBtnFight(); 
                    break;
                }
            }

            PCustomDataType.PTrumpSet grouData = null;
            if (groupName != null)
            {

                // A null groupName skips this block, so grouData stays null and curOperateGroup
                // keeps its previous value.
                TRUMP_GROUP_TYPE r = (TRUMP_GROUP_TYPE)int.Parse(groupName);
                grouData = Singleton<LingBaoGroupMode>.Instance.GetGroupData(r);
                curOperateGroup = r;
            }

	        SetTrumpsInfo(TrumpListViewNav.group);
	        UpdateChuZhanTag();

            TrumpVo trumpVo = grouData != null && grouData.mainId > 0 ? Singleton<TrumpMode>.Instance.GetTrumpById(grouData.mainId) : null;
	        GameObject girdLeader = NGUITools.FindChild(left2Panel, "leader/pet");
	        SetTrumpInfo(girdLeader, trumpVo, 0);
	        TrumpVo leaderVo = trumpVo;
	        // Without a group, 0 is passed as the leader id to set the slot locks.
	        UpdateTrumpGridLock(grouData == null ? 0 : grouData.mainId);

	        var assists = grouData == null ? null : grouData.assistList;
	        for (int i = 1; i <= 6; i++)
	        {
	            var pair = Singleton<TrumpMode>.Instance.FindFromListByPos(assists, (uint)i);
	            GameObject girdAssist = NGUITools.FindChild(left2Panel, "assist/items/item" + i);
                trumpVo = pair != null ? Singleton<TrumpMode>.Instance.GetTrumpById(pair.val) : null;
                SetTrumpInfo(girdAssist, trumpVo, (uint)i);
	        }

            UILabel lbFightPoint = NGUITools.FindInChild<UILabel>(left2Panel, "assist/fightPoint");
            bool isShow = grouData != null && grouData.mainId != 0;
            NGUITools.SetActive(lbFightPoint, isShow);

            GameObject skillAreaGrid = NGUITools.FindChild(left2Panel, "leader/skills");
            skillAreaGrid.SetActive(isShow);
	        if (isShow)
	        {
                setBaseSkill(skillAreaGrid, leaderVo);
	            var dic = TrumpLogic.GetTrumpSetPropertyDic(grouData);
                
	        }

            // The assist level label appears only with a leader and at least one assist, and
            // always formats the value 0.
            if (isShow && grouData.assistList.Count > 0)
            {
                NGUITools.SetActive(assistLevel, true);
                uint assistLevelInit = 0;
                assistLevel.text = string.Format(LanguageManager.GetWord("TrumpListView_3000"), assistLevelInit);
            }
            else
            {
                NGUITools.SetActive(assistLevel, false);
            }

        }

	    /// <summary>
	    /// Fills "skill1", "skill2" and so on under parent from the trump's normal skills, marking
	    /// skills that are not open as locked. trumpVo must be non-null.
	    /// </summary>
	    public void setBaseSkill(GameObject parent, TrumpVo trumpVo)
	    {
	        PTrump pTrump = trumpVo.pTrump;
	        SysTrumpVo shenqiVo = trumpVo.SysTrump;
            for (int i = 0; i < trumpVo.normalSkillList.Count; i++)
	        {
                TrumpNormalSkillVo normalSkillVo = trumpVo.normalSkillList[i];
	            int index = i + 1;
                GameObject skillItem = NGUITools.FindChild(parent, "skill" + index);
                TrumpLogic.setSkillItem(normalSkillVo.skillInfo, skillItem, !normalSkillVo.isOpen, false);
                // index and normalSkillVo are declared inside the loop, so each click handler
                // keeps its own skill and position.
                skillItem.GetComponent<UIWidgetContainer>().onClick = (GameObject obj) =>
                {
                    if (TrumpSkillTips.Instance.skillGo != tipGo)
                    {
                        TrumpSkillTips.Instance.init(tipGo);
                    }
                    TrumpSkillTips.Instance.ShowNormalSkillTips(normalSkillVo, index,0,0);
                };
	        }
	    }
        //判断当前阵容中第一个没有侠客的位置 
        private TrumpContainer getCurentNoCZdata()
        {
            // Walks curGroupVO row by row and returns the TrumpContainer of the first slot whose
            // config is open and whose lingbaoID is 0, or null when every open slot is filled.
            // IsGroupDataChange is set even when nothing is found.
            IsGroupDataChange = true;
            LingBaoGroupVO groupVO = curGroupVO;
            TrumpContainer con = null;
            for (int i = 0; i < groupVO.group.Count; i++)
            {
                for (int j = 0; j < groupVO.group[i].Count; j++)
                {
                    GameObject go = NGUITools.FindChild(left2Panel, (i + 1) + "/head" + (j + 1));
                    con = go.GetComponent<TrumpContainer>();
                    // The container was read before this check, so it may be null when the slot
                    // object has no TrumpContainer component.
                    if (groupVO.group[i][j].config.isOpen == true && groupVO.group[i][j].lingbaoID == 0)
                    {
                        return con;
                    }
                }
            }
            return null;
        }
	}
}
