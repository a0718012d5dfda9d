/*
 * Drives the dancer advancement panel, which shows a 3D model, a stage title, attribute rows with
 * fight points, stars and a bless bar, talent and normal skills, four equipment slots and stage
 * rewards. Init caches every widget and wires the handlers. HandleAfterOpenView then sends
 * Send_124_1, and from there the panel is redrawn in DataUpdated whenever DancerMode or GoodsMode
 * raise an update code. UpdateMountInfo is the central rebuild: it sets m_CurDancerInfo and
 * m_CurDancerAdvanceVo, and most other methods read both, so it must run before them. The arrows
 * browse m_CurViewDancerLvl between stage 1 and one past the owned stage. Advancing goes through
 * OnJJClick, or through OnAutoJJClick, which repeats on each advance result until the materials
 * run short, the stage changes or the player stops it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.u3d.bases.display;
using com.game.manager;
using com.game.data;
using Proto;
using PCustomDataType;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.ShenBing;
using com.game.module.SystemData;
using com.game.module.Mall;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Team;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.StormDay;
using com.game.module.effect;

namespace Com.Game.Module.Dancer

{
    /// <summary>
    /// Callbacks reach the panel through Singleton&lt;DancerAdvanceView&gt;.Instance and check its
    /// gameObject before they touch the model, because timers can fire after the panel is gone.
    /// </summary>
    class DancerAdvanceView : BaseView<DancerAdvanceView>
	{
        /// <summary>
        /// Asset bundle holding the panel's UI; every child path used in Init must exist under its
        /// root.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Dancer/DancerAdvanceView.assetbundle";
            }
        }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        /// <summary>
        /// Init uses the same number 333 to look up the SysGuideLimitVo level shown in the
        /// first-day hint.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 333;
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

        /// <summary>
        /// Maps an equipment slot position p to idList[p - 1] in OnEquipClick, so slot 1 passes
        /// 46001 and slot 4 passes 46301.
        /// </summary>
        private List<uint> idList = new List<uint>() {
            46001,46101,46201,46301
        };
        private GameObject go_aptitudeTips;
        private GameObject go_growupTips;
        private GameObject desc;
        private Button btn_equip;
        private Button btn_left;
        private Button btn_right;
        private Button btnaptitude;
        private Button btngrowup;
        private Button btn_FirstDay;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        private DancerDisplay PetModel;
        private GameObject modelContainer;
        private GameObject gridItemBase;
        private GameObject wingListGo;
        private UILabel wingjieshu;
        private UILabel zhanlivalue;
        private UIGrid attrgrid;
        private GameObject advancejl1;
        private GameObject advancejl2;
        private UILabel valuetext;
        private UILabel usetext;
        private UILabel txt;
        private UILabel talentName;
        private UISprite spr_useIcon;
        private UISlider slider;
        private UIToggle btn_Autobuy;
        private Button btn_up;
        private Button btn_upauto;
        private Button btn_stop;
        private List<ItemContainer> adjianglis;
        private List<GameObject> m_SkillItems;
        private List<GameObject> m_EquipItems;
        private List<UISprite> m_SkillSprite;
        private List<Button> m_SkillBtns;
        private List<Button> m_NormalSkillBtns;
        private GameObject none;
        private GameObject advancejiangli;
        private GameObject advance;
        private UISprite fengxian;
        private UISprite hhhd_up;
        private UILabel btn_FirstDayLabel;
        private UISprite btn_FirstDayIcon;
        private UILabel wordtips;
        /// <summary>
        /// Diamond cost that Update writes into the first-day button label while the free
        /// activation is not available.
        /// </summary>
        private uint firstdaydiamcost = 1;
        private UIGrid starGrid;
        /// <summary>
        /// Filled in Init from starGrid's children in hierarchy order; UpdateStar lights index i
        /// when i &lt; star - 1.
        /// </summary>
        private UISprite[] stars;
        /// <summary>
        /// One label per attribute row, taken from the row's "linshinum" child, in the same order
        /// as m_AttrNames; UpdateLinShi writes the temporary gain from the current bless into it.
        /// </summary>
        private UILabel[] lab_LinShis;
        private GameObject changeNameView;
        private UIInput ipt_txt;
        private List<UILabel> m_AttrNames;
        private List<UILabel> m_AttrNum;
        private List<UISprite> m_AttrSprites;
        private List<UILabel> m_AttrAddnum;
        /// <summary>
        /// Stage recorded at the end of the last UpdateMountInfo. If the server's stage later
        /// differs from it and is non-zero, an advance has reached a new stage, so auto mode ends
        /// and the full info is requested again.
        /// </summary>
        private int jinjiechenggong;
        /// <summary>
        /// Star count last handled in the UPDATE_DANCER_ADVANCE branch. UpdateMountInfo never sets
        /// it and it starts at 0, so the first advance result after the view is created always
        /// counts as a star change.
        /// </summary>
        private int oldStar;
        /// <summary>
        /// Owned stage info. While no stage is owned (server lvl 0), UpdateMountInfo builds a local
        /// object with lvl 1 and star 1 so that lookups by stage and by star - 1 stay in range.
        /// </summary>
        private DancerAdvanceInfoMsg_124_1 m_CurDancerInfo;
        /// <summary>
        /// Config row for the owned stage, or for stage 1 when none is owned. goods holds [itemId,
        /// count] for one advance attempt, and bless_value[star - 1] is the bless needed at each
        /// star.
        /// </summary>
        private SysDancerAdvanceVo m_CurDancerAdvanceVo;
        /// <summary>
        /// Stage number sent with the rename and deploy requests. The arrow handlers set it from
        /// the viewed stage's config level, and UpdateMountInfo resets it to the owned stage.
        /// </summary>
        public uint CurSeclectMountLvl;
        /// <summary>
        /// Stage browsed with the arrows. LoadMode and the arrow handlers keep it between 1 and the
        /// owned lvl + 1, and HandleBeforeCloseView resets it to 0.
        /// </summary>
        private int m_CurViewDancerLvl;
        /// <summary>
        /// Both flags are set inside the slot loop of UpdateEquipInfo. Each holds the result for
        /// the last slot of its kind (worn for this one, empty for the next) that the loop
        /// evaluated.
        /// </summary>
        private bool trumpEquipTip1;
        private bool trumpEquipTip2;
        /// <summary>
        /// Slot position clicked last in OnEquipClick; an equip update uses it to refresh the open
        /// equipment chooser for that slot.
        /// </summary>
        private byte equippos;
        /// <summary>
        /// True while auto-advance runs. Each UPDATE_DANCER_ADVANCE then calls OnAutoJJClick for
        /// the next attempt.
        /// </summary>
        private bool m_IsAtuojj;
        /// <summary>
        /// Makes OnAutoJJClick swap the buttons only on the first call of an auto run; OnStopClick
        /// sets it back to true.
        /// </summary>
        private bool buttonac = true;
        /// <summary>
        /// Top stage taken as the number of SysDancerAdvanceVo rows, so stages are expected to be
        /// numbered 1 to that count (10 rows makes stage 10 the top).
        /// </summary>
        private int DANCER_ADVANCE_MAX_LVL;
        /// <summary>
        /// Vo of the model on display. LoadMode compares its SysAdvance.level with the browsed
        /// stage to decide whether to rebuild the model, and UpdateUpTips reads the stage from it.
        /// </summary>
        private DancerVo DancerModelVo;

        /// <summary>
        /// Caches widgets and wires the handlers. It reads the config tables (the
        /// SysDancerAdvanceVo count, price row 4907 and guide limit row 333), so those must be
        /// loaded first.
        /// </summary>
        protected override void Init()
        {
            DANCER_ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysDancerAdvanceVo>().Count;
			desc = FindChild ("desc");

            changeNameView = FindChild("changeName");
            ipt_txt = FindInChild<UIInput>("changeName/notelist");
            changeNameView.SetActive(false);
            // Opening the rename box clears the input every time.
            NGUITools.FindInChild<Button>(gameObject, "advanced/new/btn_change").onClick = delegate (GameObject o)
            {
                changeNameView.SetActive(true);
                ipt_txt.value = string.Empty;
            };
            NGUITools.FindInChild<Button>(gameObject, "changeName/btn_close").onClick = delegate (GameObject o)
            {
                changeNameView.SetActive(false);
            };
            NGUITools.FindInChild<Button>(gameObject, "changeName/btn_change").onClick = delegate (GameObject o)
            {
                // Sends the rename for CurSeclectMountLvl cast to byte. The box closes only when
                // DataUpdated later receives UPDATE_DANCER_NAME.
                Singleton<DancerControl>.Instance.Send_124_13((byte)CurSeclectMountLvl, ipt_txt.value);
            };
            // Rename cost label shows the first diamond entry of price row 4907.
            NGUITools.FindInChild<UILabel>(gameObject, "changeName/price").text = BaseDataMgr.instance.GetDataById<SysPriceVo>(4907).diam[0].ToString();

            wordtips = FindInChild<UILabel>("left/btn_FirstDay/wordtips");
            // Fills the hint's placeholder with the level from guide limit row 333.
            wordtips.text = string.Format(LanguageManager.GetWord("DancerAdvanceView_1400"), BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(333).lvl);
            btn_FirstDay = FindInChild<Button>("left/btn_FirstDay");
            // First-day activation request; UpdateMountInfo shows this button only while no stage
            // is owned.
            btn_FirstDay.onClick = delegate (GameObject f)
            {
                Singleton<DancerControl>.Instance.Send_124_10();
            };
            btn_FirstDayLabel = NGUITools.FindInChild<UILabel>(btn_FirstDay.gameObject, "label");
            btn_FirstDayIcon = NGUITools.FindInChild<UISprite>(btn_FirstDay.gameObject, "diam");

            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            adjianglis = new List<ItemContainer>();
            talentName = FindInChild<UILabel>("left/skill/Grid/item/bg/Label");
            wingListGo = FindChild("list");
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");
            // Tapping the model plays its "show" clip if the model has one, then returns it to
            // "idel" after the clip's length.
            modelSpin.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject o)
            {
                if (Singleton<DancerAdvanceView>.Instance.gameObject)
                {
                    if (PetModel != null && PetModel.GoBase != null)
                    {
                        // The Animation component lives on the first child of the model root, not
                        // on the root itself.
                        Animation anim = PetModel.GoBase.transform.GetChild(0).transform.GetComponent<Animation>();
                        bool flag = false;
                        // Enumerating the Animation yields its states; the scan makes sure a
                        // "show" clip exists before Play and GetClip use that name.
                        foreach (AnimationState anit in anim)
                        {
                            if (anit.name == "show")
                            {
                                flag = true;
                            }
                        }
                        if (flag && !anim.IsPlaying("show"))
                        {
                            // All animation timers share vp_timeh, so cancelling it drops a
                            // pending return to idle from an earlier play before a new one is
                            // scheduled.
                            vp_timeh.Cancel();
                            anim.Play("show");
                            vp_Timer.In(anim.GetClip("show").length, new vp_Timer.Callback(() =>
                            {

                                // The timer can fire after the panel or model is gone, so each
                                // object is checked again before playing.
                                if (Singleton<DancerAdvanceView>.Instance.gameObject)
                                {
                                    if (PetModel != null && PetModel.GoBase != null && anim)
                                    {
                                        anim.Play("idel");
                                    }
                                }
                            }), vp_timeh);

                        }
                    }

                }
            };
            btn_equip = FindInChild<Button>("left/btn_equip");
            btn_equip.label.text = LanguageManager.GetWord("DancerAdvanceView_100");
            // Stays hidden until UpdateMountInfo finds an owned stage.
            btn_equip.SetActive(false);
            btn_equip.onClick = onGoOutDancerClick;

            btn_left = FindInChild<Button>("left/btn_leftthing");
            btn_left.onClick = OnLeftClick;

            btn_right = FindInChild<Button>("left/btn_rightthing");
            btn_right.onClick = OnRightClick;

            btnaptitude = FindInChild<Button>("left/aptitude");
            btnaptitude.onClick = OnaptitudeClick;
            go_aptitudeTips = NGUITools.FindChild(btnaptitude.gameObject, "tips");

            btngrowup = FindInChild<Button>("left/growup");
            btngrowup.onClick = OngrowupClick;
            go_growupTips = NGUITools.FindChild(btngrowup.gameObject, "tips");

            m_SkillSprite = new List<UISprite>();
            m_SkillItems = new List<GameObject>();
            m_SkillBtns = new List<Button>();
            m_NormalSkillBtns = new List<Button>();

            // Only one talent skill slot exists; UpdateTalentSkillInfo uses index 0 of m_SkillBtns
            // and m_SkillSprite.
            m_SkillBtns.Add(FindInChild<Button>("left/skill/Grid/item"));
            m_SkillSprite.Add(FindInChild<UISprite>("left/skill/Grid/item/icon"));
            m_NormalSkillBtns.Add(FindInChild<Button>("left/normalskill/Grid/item1"));
            m_NormalSkillBtns.Add(FindInChild<Button>("left/normalskill/Grid/item2"));
            // Four normal-skill slots, which UpdateNormalSkill fills in the order of the server's
            // normalSkills list.
            m_SkillItems.Add(FindChild("left/normalskill/Grid/item1"));
            m_SkillItems.Add(FindChild("left/normalskill/Grid/item2"));
            m_SkillItems.Add(FindChild("left/normalskill/Grid/item3"));
            m_SkillItems.Add(FindChild("left/normalskill/Grid/item4"));

            m_EquipItems = new List<GameObject>();
            // The slots are the equip grid's children in hierarchy order; slot i stands for
            // equipment position i + 1.
            m_EquipItems = NGUITools.GetChildren(FindInChild<UIGrid>("left/equip/Grid").gameObject);

            wingjieshu = FindInChild<UILabel>("left/name/jieshu");
            zhanlivalue = FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            zhanlivalue.text = string.Empty;
            attrgrid = FindInChild<UIGrid>("advanced/new/attr/Grid");
            advancejiangli = FindChild("advanced/new/advancejiangli");
            advancejl1 = FindChild("advanced/new/advancejiangli/1");
            advancejl2 = FindChild("advanced/new/advancejiangli/2");

            // Attaches an ItemContainer to each reward holder if it has none; UpdateRewards writes
            // rewards[i] into adjianglis[i].
            adjianglis.Add(NGUITools.AddMissingComponent<ItemContainer>(advancejl1));
            adjianglis.Add(NGUITools.AddMissingComponent<ItemContainer>(advancejl2));

            foreach (var item in adjianglis)
            {
                item.initContainer();
            }

            valuetext = FindInChild<UILabel>("advanced/new/advance/Label");
            usetext = FindInChild<UILabel>("advanced/new/advance/use/Label");
            spr_useIcon = FindInChild<UISprite>("advanced/new/advance/use/icon");
            slider = FindInChild<UISlider>("advanced/new/advance/zhi");
            txt = FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            btn_Autobuy = FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            // Auto-buy starts unchecked. Unchecking it later ends any running auto-advance through
            // OnStateAuto.
            btn_Autobuy.value = false;
            btn_Autobuy.onStateChange = OnStateAuto;
            btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
            btn_up.onClick = OnJJClick;
            hhhd_up = FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
            btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
            btn_upauto.onClick = OnAutoJJClick;
            btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
            btn_stop.onClick = OnStopClick;
            // The stop button is visible only during auto-advance; UpdateButton swaps it with the
            // two advance buttons.
            btn_stop.SetActive(false);

            starGrid = FindInChild<UIGrid>("advanced/new/advance/stars");

            stars = new UISprite[starGrid.transform.childCount];
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                var item = starGrid.transform.GetChild(i);
                stars[i] = item.GetComponent<UISprite>();
            }

            none = FindChild("advanced/new/none");
            advance = FindChild("advanced/new/advance");
            fengxian = FindInChild<UISprite>("advanced/new/bg/fengexian");


            // 属性加成
            m_AttrNames = new List<UILabel>();
            m_AttrNum = new List<UILabel>();
            m_AttrSprites = new List<UISprite>();
            m_AttrAddnum = new List<UILabel>();

            // Each attribute row is a label with "num", "Sprite", "addnum" and "linshinum"
            // children. The four lists and lab_LinShis stay aligned by row index, and the increase
            // icon and added value start hidden until a higher stage is previewed.
            lab_LinShis = new UILabel[attrgrid.transform.childCount];
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                var item = attrgrid.transform.GetChild(i);
                m_AttrNames.Add(item.GetComponent<UILabel>());
                var num = NGUITools.FindInChild<UILabel>(item.gameObject, "num");
                num.text = string.Empty;
                var spr = NGUITools.FindInChild<UISprite>(item.gameObject, "Sprite");
                NGUITools.SetActive(spr, false);
                var addnum = NGUITools.FindInChild<UILabel>(item.gameObject, "addnum");
                NGUITools.SetActive(addnum, false);
                m_AttrNum.Add(num);
                m_AttrSprites.Add(spr);
                m_AttrAddnum.Add(addnum);

                lab_LinShis[i] = NGUITools.FindInChild<UILabel>(item.gameObject, "linshinum");
            }
        }

        /// <summary>
        /// Only unchecking has an effect here: it ends auto-advance. A checked box is read later by
        /// OnJJClick and OnAutoJJClick to offer a purchase when materials run short.
        /// </summary>
        private void OnStateAuto(bool state)
        {
            if (!state)
            {
                OnStopClick(null);
                return;
            }
        }

        /// <summary>
        /// Refreshes the three hint markers: aptitude and growth from DancerMode, and the advance
        /// button from UpdateUpTips.
        /// </summary>
        private void UpdateTips()
        {
            go_aptitudeTips.SetActive(Singleton<DancerMode>.Instance.CheckAptitudeTips(null));
            go_growupTips.SetActive(Singleton<DancerMode>.Instance.CheckGrowupTips(null));

            NGUITools.SetActive(hhhd_up, UpdateUpTips());
        }

        /// <summary>
        /// Shows the advance hint only for owned stages 1 to 5 that have a next config row and
        /// enough of the current row's material. The stage comes from DancerModelVo, so LoadMode
        /// must have set it first. With goods = [itemId, 5], holding 7 gives true and holding 4
        /// gives false.
        /// </summary>
        private bool UpdateUpTips()
        {
            if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl <= 0)
            {
                return false;
            }

            if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl >= 6)
            {
                return false;
            }

            var curAdvance = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)DancerModelVo.SysAdvance.level);
            if (curAdvance == null)
            {
                return false;
            }

            var nextAdvance = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)(DancerModelVo.SysAdvance.level + 1));
            if (nextAdvance == null)
            {
                return false;
            }

            var goods = curAdvance.goods;
            var curItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            var hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)curItem.id,-1);
            return goods[1] <= hasCount;
        }

        /// <summary>
        /// Shows the waiting overlay and requests the stage info. The top-stage check below uses
        /// whatever m_CurDancerInfo holds before the reply arrives; on the first open it is null
        /// and the check is skipped.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            WaitingView.Instance.OpenView(true, null);

            // The description is visible only while StormDayMode reports id 10005 open.
            desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10005));
			Singleton<DancerControl>.Instance.Send_124_1();
			if (m_CurDancerInfo != null && m_CurDancerInfo.lvl == DANCER_ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
            }
        }

        /// <summary>
        /// Only the browsed stage is reset; UpdateMountInfo sets it again on the next rebuild.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            m_CurViewDancerLvl = 0;
        }

        /// <summary>
        /// Both models feed DataUpdated. GoodsMode changes refresh the material count and the
        /// hints.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DancerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;          
        }

        /// <summary>
        /// Must remove exactly what RegisterUpdateHandler added, so that no handler stays
        /// subscribed after closing.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<DancerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;           
        }

        /// <summary>
        /// Dispatches on sender, then on update code. Talent and growth changes do not patch the
        /// view; they request the full info again with Send_124_1.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<DancerMode>.Instance)
            {
                if (code == DancerMode.UPDATE_DANCER_ADVANCE_INFO)
                {
                    UpdateMountInfo();
                }
                else if (code == DancerMode.UPDATE_DANCER_NAME)
                {
                    // A name update is handled only while the rename box is open. The title is
                    // redrawn for the browsed stage, and the config name is used when the stored
                    // name is empty.
                    if (changeNameView.activeSelf)
                    {
                        var info = Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl);
                        var nameinfo = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.nameList.Find(i => i.key == m_CurViewDancerLvl);

                        wingjieshu.text = ColorUtils.GetEquipColor(info.color, string.IsNullOrEmpty(nameinfo.val) ? info.name : nameinfo.val);

                        changeNameView.SetActive(false);
                        MessageManager.Show(LanguageManager.GetWord("DancerAdvanceView_1500"), MessageManager.ShowType.NORMAL);
                    }
                }
                else if (code == DancerMode.UPDATE_DANCER_STOPAUTO)
                {
                    OnStopClick(null);
                }
                else if (code == DancerMode.UPDATE_DANCER_SKILL)
                {
                    UpdateNormalSkill();
                    MountSkillTipsView.Instance.Update();
                }
                else if (code == DancerMode.UPDATE_DANCER_OUT)
                {
                    UpdateEquipBtn();
                }
                else if (code == DancerMode.UPDATE_DANCER_ADVANCE)
                {
                    // During auto-advance every result starts the next attempt; OnAutoJJClick ends
                    // the run itself once the stage changes.
                    if (m_IsAtuojj)
                    {
                        OnAutoJJClick(null);
                    }
                    else
                    {
                        //判断当前lvl
                        if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl != jinjiechenggong && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl != 0)
                        {
                            m_IsAtuojj = false;
                            Singleton<DancerControl>.Instance.Send_124_1();
                        }
                    }
                    // The remaining steps update bless, stars and the material count in place,
                    // without a full rebuild.
                    UpdateLinShi();

                    UpdateStar(Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.star);
                    // The bar fraction uses the requirement for the current star. For example,
                    // bless 30 at star 2 with bless_value {50, 100, ...} gives 30 / 100 = 0.3.
                    // star must be at least 1 for the index.
                    slider.value = (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.bless) * 1.0f / m_CurDancerAdvanceVo.bless_value[Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.star-1];
                    txt.text = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.bless.ToString();

                    if (oldStar != Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.star)
                    {
                        // The effect and the attribute refresh run only when the star count
                        // changed since the last result.
                        ShowStarEffect(Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.star);
                        UpdateDancerAttr();
                        oldStar = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.star;
                    }
                    UpdateGoodsNum();
                }
                else if (code == DancerMode.UPDATE_DANCER_ADVANCE_TALENT)
                {
                    Singleton<DancerControl>.Instance.Send_124_1();
                }
                else if (code == DancerMode.UPDATE_DANCER_ADVANCE_GET_REWARD)
                {
                    UpdateMountInfo();
                }
                else if (code == DancerMode.UPDATE_DANCER_ADVANCE_EQUIP)
                {
                    // Refreshes the equipment chooser with the bag's candidates for the slot
                    // clicked last, then redraws the attributes and the slot icons.
                    ChoiceequipView.Instance.pGoods = GetEquip(equippos);
                    ChoiceequipView.Instance.Update();
                    UpdateDancerAttr();
                    UpdateEquipInfo();
                }
                else if (code == DancerMode.UPDATE_DANCER_ADVANCE_GROWUP)
                {
                    Singleton<DancerControl>.Instance.Send_124_1();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change affects the material count and every hint marker.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                    UpdateGoodsNum();
                }
            }
        }

        /// <summary>
        /// Lights the stars below the current one. For star 3, indices 0 and 1 become star02 and
        /// the rest star01; for star 1, none are lit.
        /// </summary>
        private void UpdateStar(int star)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < star - 1)
                {
                    stars[i].spriteName = "star02";
                }
                else
                {
                    stars[i].spriteName = "star01";
                }
            }
        }

        /// <summary>
        /// Plays effect 30063 on the star just lit. newStar 3 gives idx 2 and places the effect at
        /// stars[1], the highest index UpdateStar lights; newStar 0 or 1 plays nothing.
        /// </summary>
        private void ShowStarEffect(byte newStar)
        {
            var idx = newStar - 1;
            if (idx > 0)
            {
                EffectMgr.Instance.CreateUIEffect(30063.ToString(), stars[idx - 1].transform.position);
            }
		}

        /// <summary>
        /// Shows "have/need" for the advance material, in red when have is below need: 3/5 is red,
        /// 5/5 uses the normal colour. Nothing changes when there is no config row or goods is
        /// empty.
        /// </summary>
        private void UpdateGoodsNum()
        {
            if (m_CurDancerAdvanceVo != null && m_CurDancerAdvanceVo.goods.Length > 0)
            {
                var has = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurDancerAdvanceVo.goods[0]);
                var vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)m_CurDancerAdvanceVo.goods[0]);
                spr_useIcon.SetItemIcon(vo.icon);

                if (has < m_CurDancerAdvanceVo.goods[1])
                {
                    usetext.text = ColorConst.RedText(has + "/" + m_CurDancerAdvanceVo.goods[1]);
                }
                else
                {
                    usetext.text = ColorConst.Color1Text(has + "/" + m_CurDancerAdvanceVo.goods[1]);
                }
            }
        }

		/// <summary>
		/// Central rebuild. While nothing is owned (lvl 0), the advance, growth and aptitude
		/// buttons are disabled, the first-day button is shown, and the right arrow and deploy
		/// button are hidden. m_CurDancerInfo and m_CurDancerAdvanceVo are set first because every
		/// later call reads them, and LoadMode runs before UpdateTips because UpdateUpTips reads
		/// DancerModelVo.
		/// </summary>
		private void UpdateMountInfo()
		{
			if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl == 0)
			{
				btn_up.isEnabled = false;
				btn_upauto.isEnabled = false;
				btngrowup.isEnabled = false;
				btnaptitude.isEnabled = false;
				btn_FirstDay.SetActive (true);
				btn_right.SetActive (false);
				btn_equip.SetActive (false);
			}
			else
			{
				btn_up.isEnabled = true;
				btn_upauto.isEnabled = true;
				btngrowup.isEnabled = true;
				btnaptitude.isEnabled = true;
				btn_FirstDay.SetActive (false);
				btn_right.SetActive (true);
				btn_equip.SetActive (true);
			}

			if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl == 0)
			{
				m_CurDancerInfo = new DancerAdvanceInfoMsg_124_1();
				m_CurDancerInfo.lvl = 1;
				m_CurDancerInfo.star = 1;
				m_CurViewDancerLvl = m_CurDancerInfo.lvl;
				// The value set here is overwritten with m_CurDancerInfo.lvl at the end of this
				// method.
				CurSeclectMountLvl = (uint)Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl).level;
			}
			else
			{
				m_CurDancerInfo = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo;
				m_CurViewDancerLvl = m_CurDancerInfo.lvl;
			}

			m_CurDancerAdvanceVo = Singleton<DancerMode>.Instance.GetDancerAdvanceInfo (m_CurDancerInfo.lvl);

			UpdateDancerAttr();
            UpdateRewards();

            // At the top stage the advance controls and rewards are swapped for the "none" panel,
            // and the material and bless info is not refreshed.
            if (m_CurDancerInfo.lvl == DANCER_ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
            }
            else
            {
                UpdateGoodsInfo();
            }
            UpdateTalentSkillInfo();
            UpdateAdvanceView();
            UpdateEquipInfo();
            LoadMode();
            // Records the stage so later advance results can tell whether a new stage was reached.
            jinjiechenggong = m_CurDancerInfo.lvl;
            CurSeclectMountLvl = m_CurDancerInfo.lvl;
            UpdateTips();
            UpdateNormalSkill();
        }

        /// <summary>
        /// Fills slot i for each normal skill in server order. The icon comes from the SkillIcon
        /// atlas at 60x60, is grey unless skill_lvl is above 0, and gets an upgrade hint when the
        /// bag holds goods_need[1] of item goods_need[0]. The slot is renamed to the skill id so
        /// that OnSkillClick can parse it back.
        /// </summary>
        private void UpdateNormalSkill()
        {
            var normalSkills = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.normalSkills;

            for (int i = 0; i < normalSkills.Count; i++)
            {
                var pKey = normalSkills[i];
                var skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(pKey.val);
                var go = m_SkillItems[i];
                var icon = NGUITools.FindInChild<UISprite>(m_SkillItems[i].gameObject, "icon");
                var uptip = NGUITools.FindInChild<UISprite>(m_SkillItems[i].gameObject, "uptips");
				icon.atlas = AtlasManager.Instance.GetAtlas ("SkillIcon");
				icon.spriteName = skillVo.icon.ToString ();
				icon.width = 60;
				icon.height = 60;
                NGUITools.SetActive(uptip, false);
                if (skillVo.skill_lvl > 0)
                {
                    icon.IsGray = false;
                }
                else
                {
                    icon.IsGray = true;
                }
                if (skillVo != null && skillVo.goods_need.Length > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillVo.goods_need[0]) >= skillVo.goods_need[1])
                {
                    NGUITools.SetActive(uptip, true);
                }
                go.name = pKey.val.ToString();
                go.GetComponent<Button>().onClick = OnSkillClick;
            }
        }

        /// <summary>
        /// Shows the talent skill of the browsed stage. When talent_skill is 0, the name label
        /// keeps its previous text.
        /// </summary>
        private void UpdateTalentSkillInfo()
        {
            SysDancerAdvanceVo vo = Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl);
            m_SkillSprite[0].atlas = AtlasManager.Instance.GetAtlas("SkillIcon");

            // The placeholder icon is used when the stage has no talent skill.
            if (vo.talent_skill == 0)
            {
                m_SkillSprite[0].spriteName = BaseDataMgr.instance.GetSysSkillBaseVo(61000).icon.ToString();
            }
            else
            {
			m_SkillSprite[0].spriteName = BaseDataMgr.instance.GetSysSkillBaseVo(vo.talent_skill).icon.ToString();
            talentName.text = BaseDataMgr.instance.GetSysSkillBaseVo(vo.talent_skill).name;
            }
			m_SkillBtns[0].name = vo.talent_skill.ToString();
            // The handler captures vo, so it opens tips for the stage that was shown when it was
            // set; each refresh replaces it.
            m_SkillBtns[0].onClick = delegate (UnityEngine.GameObject f) {
                this.OnSkillClick(vo.talent_skill, false);
            };
        }

        /// <summary>
        /// Parses the slot name written by UpdateNormalSkill back into a skill id, and passes that
        /// skill's key from normalSkills to the tips view.
        /// </summary>
        private void OnSkillClick(GameObject go)
        {
            uint skillid = uint.Parse(go.name);
            MountSkillTipsView.Instance.OpenView(skillid, (int)Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.normalSkills.Find(o => o.val == (int)skillid).key, AdvancetipsView.Tipstype.Dancer);
        }

        /// <summary>
        /// Fills the attribute rows through DancerAdvancetipsMode.AllAttr. With the default 0 the
        /// fight-point label is also recomputed from the returned totals; a non-zero stage, as
        /// passed by OnRightClick, leaves the fight points unchanged.
        /// </summary>
        private void UpdateDancerAttr(uint ilvl = 0)
        {
            Dictionary<PropertyConst, int> av = DancerAdvancetipsMode.AllAttr(ilvl, m_AttrNames, m_AttrNum, m_AttrAddnum);
            if (ilvl == 0)
            {
                zhanlivalue.text = GoodsConst.CalcFightPoint(av).ToString();
            }
        }

        /// <summary>
        /// Titles the browsed stage with its stored custom name if there is one, otherwise with the
        /// config name, both in the stage's colour. It then updates the bless gain labels and the
        /// preview markers.
        /// </summary>
        private void UpdateAdvanceView()
        {
            SysDancerAdvanceVo vo = Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl);
            var nameinfo = Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.nameList.Find(i => i.key == m_CurViewDancerLvl);
            if (nameinfo == null || string.IsNullOrEmpty(nameinfo.val))
            {
                wingjieshu.text = ColorUtils.GetEquipColor(vo.color, vo.name);
            }
            else
            {
                wingjieshu.text = ColorUtils.GetEquipColor(vo.color, nameinfo.val);
            }

            // With owned stage 3, viewing 4 shows the increase icons and added values; viewing 3
            // or lower hides them.
            bool detailsactive = m_CurViewDancerLvl > m_CurDancerInfo.lvl ? true : false;
            UpdateLinShi();
            foreach (var item in m_AttrSprites)
            {
                NGUITools.SetActive(item, detailsactive);
            }
            foreach (var item in m_AttrAddnum)
            {
                NGUITools.SetActive(item, detailsactive);
            }
        }

        /// <summary>
        /// Gain labels are visible only while browsing at or below the owned stage and bless is
        /// non-zero. Each gain is bless divided by the bless needed at this star, times the
        /// difference between this star's attribute and the previous star's. At star 1 the previous
        /// value is the last star of the previous stage; at stage 1 star 1 the full value is used.
        /// </summary>
        private void UpdateLinShi()
        {
            for (int i = 0; i < lab_LinShis.Length; i++)
            {
                if (m_CurViewDancerLvl <= (int)m_CurDancerInfo.lvl && m_CurDancerInfo.bless != 0)
                {
                    NGUITools.SetActive(lab_LinShis[i], true);
                }
                else
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            var curAdvanceVo = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)m_CurDancerInfo.lvl);
            float blessvalue = curAdvanceVo.bless_value[m_CurDancerInfo.star - 1];
            // att[star - 1][i][1] is the value of attribute row i, so the config rows must follow
            // the label order. Example: bless 25 of 100 with 400 now and 200 before gives 0.25 ×
            // 200 = 50.
            var allattr_cur = curAdvanceVo.att[m_CurDancerInfo.star - 1];
            uint[][] allattr_premore = null;
            if (m_CurDancerInfo.star == 1 && m_CurDancerInfo.lvl > 1)
            {
                var curPreAdvanceVo = BaseDataMgr.instance.GetDataById<SysDancerAdvanceVo>((uint)m_CurDancerInfo.lvl - 1);
                allattr_premore = curPreAdvanceVo.att[curPreAdvanceVo.att.Length - 1];
            }
            else if (m_CurDancerInfo.star > 1)
            {
                allattr_premore = curAdvanceVo.att[m_CurDancerInfo.star - 2];
            }
            if (allattr_premore != null)
            {
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((m_CurDancerInfo.bless / blessvalue) * (allattr_cur[i][1] - allattr_premore[i][1])));
                }
            }
            else
            {
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((m_CurDancerInfo.bless / blessvalue) * allattr_cur[i][1]));
                }
            }
        }      

        /// <summary>
        /// Each reward row is [itemId, count]. The item goes into the matching container, shown
        /// unbound and with its count in the number label.
        /// </summary>
        private void UpdateRewards()
        {
            var rewards = m_CurDancerAdvanceVo.rewards;
            for (int i = 0; i < rewards.Length; i++)
            {
                var reward = rewards[i];
                var vo = adjianglis[i];
                vo.setGoods((uint)reward[0]);
                vo.labelNumber.text = reward[1].ToString();
                vo.SetBind((byte)0);
                vo.updateGoodsSprite();
            }
        }

        /// <summary>
        /// Talent skill tips open in DancerSkillTipsView, while normal skills open in
        /// MountSkillTipsView.
        /// </summary>
        private void OnSkillClick(uint skillID, bool isNormal)
        {
            DancerSkillTipsView.Instance.OpenView(skillID, isNormal);
        }

        /// <summary>
        /// True when either flag from the last UpdateEquipInfo is set.
        /// </summary>
        public bool DancerEquipTip()
        {
            if (trumpEquipTip1 || trumpEquipTip2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each slot position 1 to n, finds the worn item with that pos; if several match, the
        /// last one wins. A usable item is one whose SysEquipVo.lvl is at most the owned stage. A
        /// worn slot shows the "melmeza" hint when the bag has a stronger usable item; an empty
        /// slot shows it when the bag has any usable item, except before the dancer is unlocked.
        /// </summary>
        private void UpdateEquipInfo()
        {
            var equlist = Singleton<DancerMode>.Instance.DancerEquipList;
            for (int i = 0; i < m_EquipItems.Count; i++)
            {
                PGoods goods = null;
                for (int j = 0; j < equlist.Count; j++)
                {
                    if ((i + 1) == equlist[j].pos)
                    {
                        goods = equlist[j];
                    }
                }

                var container = NGUITools.AddMissingComponent<ItemContainer>(m_EquipItems[i]).initContainer();
                if (goods != null)
                {
                    container.setGoods(goods.goodsId);
                    container.GoodsInfo = goods;
                    trumpEquipTip1 = trumpEquipCompare((byte)(i + 1), goods);
                    NGUITools.FindChild(container.gameObject, "melmeza").SetActive(trumpEquipTip1);
                }
                else
                {
                    container.setGoods(ItemManager.Instance.EMPTY_ICON);
                    if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo == null || Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl == 0)
                    {
                        //未解锁时
                        NGUITools.FindChild(container.gameObject, "melmeza").SetActive(false);
                    }
                    else
                    {
                        trumpEquipTip2 = trumpEquipInGoods((byte)(i + 1));
                        NGUITools.FindChild(container.gameObject, "melmeza").SetActive(trumpEquipTip2);
                    }
                }
                container.setTipsActive(false);
                container.SetBind((byte)0);
                container.updateGoodsSprite();
                // The container is named after its slot position so that OnEquipClick can parse
                // it.
                container.gameObject.name = (i + 1).ToString();
                container.onClick = OnEquipClick;
            }
        }

        /// <summary>
        /// True when any bag item of the dancer equip type for this slot requires a stage at or
        /// below the owned stage.
        /// </summary>
        private bool trumpEquipInGoods(byte pos)
        {
            List<PGoods> tempList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.DancerEquip, pos);
            if (tempList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < tempList.Count; i++)
            {
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(tempList[i].goodsId).lvl <= m_CurDancerInfo.lvl)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when some bag item for the slot both scores higher than the worn item in getAtt and
        /// meets the stage requirement.
        /// </summary>
        private bool trumpEquipCompare(byte pos, PGoods pg)
        {
            var tempList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.DancerEquip, pos);
            if (tempList.Count != 0)
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (getAtt(tempList[i]) > getAtt(pg) && BaseDataMgr.instance.GetDataById<SysEquipVo>(tempList[i].goodsId).lvl <= m_CurDancerInfo.lvl)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// equip vo 得到属性
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        private double getAtt(PGoods goods)
        {
            // Scores an item by the first non-zero of hp, def_m and def_p, falling back to
            // extra_attr[0][2]. An id with no equip row scores 0.
            double att = 0;
            var evo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (evo != null)
            {
                if (evo.hp != 0)
                {
                    att = evo.hp;
                }
                else if (evo.def_m != 0)
                {
                    att = evo.def_m;
                }
                else if (evo.def_p != 0)
                {
                    att = evo.def_p;
                }
                else
                {
                    att = evo.extra_attr[0][2];
                }
            }
            // Each star adds 20%: at star 2 a base of 100 becomes 100 × 1.4 = 140.
            if (goods.star >= 1)
            {
                att *= (1 + 0.2 * goods.star);
            }
            return att;
        }

        /// <summary>
        /// Ignored until a stage is owned. The container name is its slot position, so clicking
        /// slot 2 opens the chooser for position 2 with idList[1] = 46101.
        /// </summary>
        private void OnEquipClick(GameObject obj)
        {
            if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo == null || Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl == 0)
            {
                return;
            }
            equippos = byte.Parse(obj.name);
            ChoiceequipView.Instance.OpenView(byte.Parse(obj.name), AdvancetipsView.Tipstype.Dancer, idList[byte.Parse(obj.name) - 1]);
        }
		//更新进阶界面
        private void UpdateGoodsInfo()
        {
            // Only level_2 - 1 stars are shown, spaced 30 apart; level_2 = 6 shows five.
            // Reposition then lays out the grid again without the hidden ones.
            starGrid.cellWidth = 30;

            for (int i = 0; i < stars.Length; i++)
            {
                NGUITools.SetActive(stars[i], i < m_CurDancerAdvanceVo.level_2 - 1);
            }

            starGrid.Reposition();
            // With bless at 0, the label shows text 700 in red for rows with clear set and text
            // 800 otherwise. With non-zero bless, the label is left to the countdown in Update.
            if (m_CurDancerAdvanceVo.clear && m_CurDancerInfo.bless == 0)
            {
                valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_700"));
            }

            else if (m_CurDancerInfo.bless == 0)
            {
                valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_800"));
            }
            UpdateStar(m_CurDancerInfo.star);

            // Same fraction as in DataUpdated: current bless over the bless needed at the current
            // star.
            slider.value = (m_CurDancerInfo.bless) * 1.0f / m_CurDancerAdvanceVo.bless_value[m_CurDancerInfo.star - 1];
            txt.text = m_CurDancerInfo.bless.ToString();
            UpdateGoodsNum();
        }

        /// <summary>
        /// Single advance. A real click (non-null obj) without enough material and without auto-buy
        /// opens the item guide instead. Otherwise, a shortfall with auto-buy asks for a purchase
        /// and sends Send_124_3(true) on confirm, and enough material sends Send_124_3(false).
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            var itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurDancerAdvanceVo.goods[0], -1);    //需求物品数量
            if (obj != null && itemCount < m_CurDancerAdvanceVo.goods[1] && !btn_Autobuy.value)
            {
                GoodsGuideToGetView.Instance.OpenTheView((uint)m_CurDancerAdvanceVo.goods[0]);
                return;
            }

            if (itemCount < m_CurDancerAdvanceVo.goods[1])
            {
                if (btn_Autobuy.value)
                {
                    ShowAutoBuyView((uint)m_CurDancerAdvanceVo.goods[0], "DANCER_ADVANCED", true, delegate () {
                        Singleton<DancerControl>.Instance.Send_124_3(true);
                    }, delegate () {
                        OnStopClick(null);
                    });
                }
                else
                {
                    // A null obj with a shortfall and no auto-buy ends auto mode instead of
                    // opening the guide.
                    OnStopClick(null);
                }
            }
            else
            {
                Singleton<DancerControl>.Instance.Send_124_3(false);
            }
        }

        /// <summary>
        /// Starts or continues auto-advance. The first call of a run swaps the buttons; later calls
        /// come from DataUpdated after each result. A shortfall with auto-buy asks for a purchase,
        /// and without it the run stops and the item guide opens.
        /// </summary>
        private void OnAutoJJClick(GameObject obj)
        {
            if (buttonac)
            {
                m_IsAtuojj = true;
                UpdateButton();
                buttonac = false;
            }
            var itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurDancerAdvanceVo.goods[0]);    //需求物品数量
            //判断进度是否超过了最高级别或者非激活状态
            if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl != jinjiechenggong && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl != 0)
            {
                m_IsAtuojj = false;
                Singleton<DancerControl>.Instance.Send_124_1();
                return;
            }
            if (itemCount < m_CurDancerAdvanceVo.goods[1])
            {
                if (btn_Autobuy.value)
                {
                    ShowAutoBuyView((uint)m_CurDancerAdvanceVo.goods[0], "DANCER_ADVANCED", true, delegate ()
                    {
                        Singleton<DancerControl>.Instance.Send_124_3(true);
                    }, delegate ()
                    {
                        OnStopClick(null);
                    });
                }
                else
                {
                    OnStopClick(null);
                    GoodsGuideToGetView.Instance.OpenTheView((uint)m_CurDancerAdvanceVo.goods[0]);
                }
            }
            else
            {
                Singleton<DancerControl>.Instance.Send_124_3(false);
            }
        }

        /// <summary>
        /// 自动进阶自动购买
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="confirmCommand"></param>
        /// <param name="useBindDiamond"></param>
        /// <param name="okFun"></param>
        /// <param name="cancelFun"></param>
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            // The price comes from MallMode's limit goods entry under 5, or under 1 when there is
            // none.
            var itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            var limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (limitGoods == null)
            {
                limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            // The useBindDiamond argument is replaced here: the prompt depends only on whether the
            // player holds any bound diamonds, using MallMode_300 if so and MallMode_200
            // otherwise.
            useBindDiamond = MeVo.instance.bindingDiamond != 0;
            string str = null;
            if (useBindDiamond)
            {
                str = string.Format(LanguageManager.GetWord("MallMode_300"), itemName, limitGoods.price);
            }
            else
            {
                str = string.Format(LanguageManager.GetWord("MallMode_200"), itemName, limitGoods.price);
            }
            // Both callers pass a cancel action that ends auto mode, and an OK action that sends
            // the advance with the buy flag set.
            ConfirmMgr.Instance.ShowSelectOneAlert2(
                str
                , confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// Ends auto-advance and sets buttonac again, so the next auto click swaps the buttons once
        /// more. Callers pass null, and the argument is not read.
        /// </summary>
        public void OnStopClick(GameObject obj)
        {
            m_IsAtuojj = false;
            UpdateButton();
            buttonac = true;
        }

        /// <summary>
        /// Returns early when the panel or the stop button no longer exists, because OnStopClick is
        /// also reached from CloseView and model events.
        /// </summary>
        private void UpdateButton()
        {
            if (!gameObject || !btn_stop)
            {
                return;
            }
            btn_stop.SetActive(m_IsAtuojj);
            btn_up.SetActive(!m_IsAtuojj);
            btn_upauto.SetActive(!m_IsAtuojj);
        }

        /// <summary>
        /// 设置上阵或卸阵
        /// </summary>
        /// <param name="go"></param>
        private void onGoOutDancerClick(GameObject go)
        {
            // If the browsed stage is the deployed one, sends 0 and clears MeVo's dancer locally;
            // otherwise it sends CurSeclectMountLvl.
            if (MeVo.instance.dancerVo != null && m_CurViewDancerLvl == MeVo.instance.dancerVo.dancerId)
            {
                Singleton<DancerControl>.Instance.Send_124_2(0);
                MeVo.instance.dancerVo = null;
            }
            else
            {
                Singleton<DancerControl>.Instance.Send_124_2(CurSeclectMountLvl);
            }
        }

        /// <summary>
        /// Clamps the browsed stage to the range 1 to owned + 1 and sets the arrows. It then
        /// rebuilds the model only when the model on display belongs to another stage. Both arrows
        /// are shown again first, which overrides what UpdateMountInfo set. The branches are
        /// exclusive: with owned stage 3, viewing 4 hides only the right arrow.
        /// </summary>
        private void LoadMode()
        {
            btn_right.SetActive(true);
            btn_left.SetActive(true);
            if (m_CurViewDancerLvl <= 1)
            {
                m_CurViewDancerLvl = 1;
                btn_left.SetActive(false);
            }
            else if (m_CurViewDancerLvl == DANCER_ADVANCE_MAX_LVL)
            {
                btn_right.SetActive(false);
            }
            else if (m_CurViewDancerLvl >= m_CurDancerInfo.lvl + 1)
            {
                m_CurViewDancerLvl = m_CurDancerInfo.lvl + 1;
                btn_right.SetActive(false);
            }

            if (DancerModelVo == null || DancerModelVo.SysAdvance == null || DancerModelVo.SysAdvance.level != m_CurViewDancerLvl)
            {
                DestoryModel();

                // Without an owned-stage config row no model is created, and PetModel stays null.
                if (m_CurDancerAdvanceVo == null)
                {
                    return;
                }

                DancerModelVo = new DancerVo();
                DancerModelVo.dancerId = (uint)m_CurViewDancerLvl;
                // LoadModeCallBack places the model once the display reports it loaded.
                DancerModelVo.ModelLoadCallBack += LoadModeCallBack;
                PetModel = DancerDisplay.CreateDancer(DancerModelVo);
            }
            // UpdateEquipBtn returns early until PetModel exists.
            UpdateEquipBtn();
        }

        /// <summary>
        /// Unsubscribes itself, then disposes the model if the panel was closed in the meantime;
        /// otherwise it hooks up the spin control and places the model.
        /// </summary>
        private void LoadModeCallBack(BaseDisplay go)
        {
            if(gameObject == null)
            {
                return;
            }
            PetModel = (DancerDisplay)go;
            go.GetVo().ModelLoadCallBack -= LoadModeCallBack;
            if (!IsOpened && go != null)
            {
                DestoryModel();
                return;
            }
            modelSpin.target = PetModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }

        /// <summary>
        /// Parents the model under the container at the origin, turns it by the config show_angle
        /// and scales it evenly by model_radio. It then moves the model to the "Mode" layer, turns
        /// off its collider, and plays "show" once before "idel".
        /// </summary>
        private void SetModel()
        {
            if (PetModel != null && PetModel.GoBase != null)
            {
                // Spin now targets the first child, replacing the root that LoadModeCallBack set.
                modelSpin.target = PetModel.GoBase.transform.GetChild(0);
                modelSpin.speed = 3;
                PetModel.GoBase.transform.parent = modelContainer.transform;
                var y = 0;
                PetModel.GoBase.transform.localPosition = new Vector3(0, y, 0);
                var show_angle = DancerModelVo.SysAdvance != null ? DancerModelVo.SysAdvance.show_angle : DancerModelVo.SysAdvance.show_angle;
                PetModel.GoBase.transform.localRotation = Quaternion.Euler(PetModel.GoBase.transform.localRotation.x, show_angle, PetModel.GoBase.transform.localRotation.z);
                var radio = (float)(DancerModelVo.SysAdvance.model_radio);
                PetModel.GoBase.transform.localScale = new Vector3(radio, radio, radio);
                NGUITools.SetLayer(PetModel.GoBase, UnityEngine.LayerMask.NameToLayer("Mode"));
                PetModel.BoxCollider.enabled = false;

                Animation anim = PetModel.GoBase.transform.GetChild(0).transform.GetComponent<Animation>();
                bool flag = false;
                foreach (AnimationState anit in anim)
                {
                    if (anit.name == "show")
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    vp_timeh.Cancel();
                    // The play is scheduled on a zero-delay timer and shares vp_timeh with the tap
                    // handler, so a later tap or close cancels any pending step.
                    vp_Timer.In(0f, new vp_Timer.Callback(() =>
                    {

                        if (Singleton<DancerAdvanceView>.Instance.gameObject)
                        {
                            if (PetModel != null && PetModel.GoBase != null && anim)
                            {
                                anim.Play("show");
                                vp_Timer.In(anim.GetClip("show").length, new vp_Timer.Callback(() =>
                                {

                                    if (Singleton<DancerAdvanceView>.Instance.gameObject)
                                    {
                                        if (PetModel != null && PetModel.GoBase != null && anim)
                                        {
                                            anim.Play("idel");
                                        }
                                    }
                                }), vp_timeh);
                            }
                        }
                    }), vp_timeh);
                }
            }
        }

        /// <summary>
        /// The label uses text 1100 when the browsed stage is the deployed one, and 1200 otherwise.
        /// The button is hidden while nothing is owned and when browsing above the owned stage's
        /// config level.
        /// </summary>
        private void UpdateEquipBtn()
        {
            if (PetModel == null || PetModel.GetVo() == null || m_CurDancerAdvanceVo == null)
            {
                return;
            }
            if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl == 0)
            {
                btn_equip.SetActive(false);
                return;
            }
            if (MeVo.instance.dancerVo != null && m_CurViewDancerLvl == (int)MeVo.instance.dancerVo.dancerId)
            {
                btn_equip.label.text = LanguageManager.GetWord("DancerAdvanceView_1100");
            }
            else
            {
                btn_equip.label.text = LanguageManager.GetWord("DancerAdvanceView_1200");
            }
            if (m_CurViewDancerLvl > m_CurDancerAdvanceVo.level)
            {
                btn_equip.SetActive(false);
            }
            else
            {
                btn_equip.SetActive(true);
            }
        }

        /// <summary>
        /// Disposes the display and drops the reference; it is also called before each model
        /// rebuild.
        /// </summary>
        public void DestoryModel()
        {
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
        }

        /// <summary>
        /// Cancels pending animation timers and auto mode and hides the preview markers before the
        /// base close runs.
        /// </summary>
        public override void CloseView()
        {
            vp_timeh.Cancel();
            OnStopClick(null);
            foreach (var item in m_AttrSprites)
            {
                NGUITools.SetActive(item, false);
            }
            foreach (var item in m_AttrAddnum)
            {
                NGUITools.SetActive(item, false);
            }
            base.CloseView();
        }

        /// <summary>
        /// Disposes the model. If the owned row has clear set and bless is non-zero, it opens a
        /// reminder with the current bless, the requirement at the current star and the expiry.
        /// </summary>
        public override void Clear()
        {
            DestoryModel();
            if (m_CurDancerAdvanceVo != null && m_CurDancerAdvanceVo.clear && m_CurDancerInfo.bless != 0)
            {
                AdvancewishvaluetipsView.Instance.OpenView((int)m_CurDancerInfo.bless, m_CurDancerAdvanceVo.bless_value[m_CurDancerInfo.star - 1], m_CurDancerInfo.blessExpire, AdvancetipsView.Tipstype.Dancer);
            }
            base.Clear();
        }

        /// <summary>
        /// Steps back one stage, not below 1, and redraws the title, the talent skill and the model
        /// for it.
        /// </summary>
        private void OnLeftClick(GameObject obj)
        {
            m_CurViewDancerLvl--;
            if (m_CurViewDancerLvl <= 1)
            {
                m_CurViewDancerLvl = 1;
            }
            CurSeclectMountLvl = (uint)Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl).level;
            UpdateAdvanceView();
            UpdateTalentSkillInfo();
            LoadMode();
        }

        /// <summary>
        /// Steps forward, capped at owned + 1. Only at the cap are the attribute rows refilled with
        /// that stage's preview. With owned stage 3, going from 3 to 4 previews stage 4, and
        /// another click stays at 4.
        /// </summary>
        private void OnRightClick(GameObject obj)
        {
            m_CurViewDancerLvl++;
            if (m_CurViewDancerLvl >= m_CurDancerInfo.lvl + 1)
            {
                m_CurViewDancerLvl = m_CurDancerInfo.lvl + 1;
                UpdateDancerAttr((uint)m_CurViewDancerLvl);
            }
            CurSeclectMountLvl = (uint)Singleton<DancerMode>.Instance.GetDancerAdvanceInfo((uint)m_CurViewDancerLvl).level;
            UpdateAdvanceView();
            UpdateTalentSkillInfo();
            LoadMode();
        }

        /// <summary>
        /// Shared by both once-a-second throttles in Update; the starting value of -1 lets the
        /// first frame through.
        /// </summary>
        private float lastUpdateDownCountTime = -1f;
        /// <summary>
        /// One handle for every animation timer; cancelling it stops any pending show or idle step.
        /// </summary>
        private vp_Timer.Handle vp_timeh = new vp_Timer.Handle();
        /// <summary>
        /// Once a second, for rows with clear set and non-zero bless that has not expired, replaces
        /// the bless text with the countdown. While ShenBingMode's info lvl is 0, it also refreshes
        /// the first-day button: a cost label with the diamond icon when the activation is not
        /// free, and the free label with no icon or hint otherwise.
        /// </summary>
        public override void Update()
        {
            if (m_CurDancerAdvanceVo != null && m_CurDancerAdvanceVo.clear && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo != null && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.bless != 0 && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.blessExpire >= ServerTime.Instance.Timestamp && Time.realtimeSinceStartup - lastUpdateDownCountTime > 1f && valuetext != null)
            {
                valuetext.text = GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
            //首次进阶免费判断=
            if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0 && Time.realtimeSinceStartup - lastUpdateDownCountTime > 1f)
            {
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
                if (!Singleton<DancerMode>.Instance.isFree)
                {
                    NGUITools.SetActive(btn_FirstDayIcon, true);
                    btn_FirstDayLabel.text = string.Format(LanguageManager.GetWord("ShenBingView_1600"), firstdaydiamcost);
                }
                else
                {
                    NGUITools.SetActive(wordtips, false);
                    NGUITools.SetActive(btn_FirstDayIcon, false);
                    btn_FirstDayLabel.text = LanguageManager.GetWord("ShenBingView_1700");
                }
            }
            base.Update();
        }

        /// <summary>
        /// With more than 86400 s left, returns the static text 700 or 800 instead of a countdown.
        /// Otherwise it formats the remaining seconds, clamped at 0, with TimeUtil.GetTimeHhmmss
        /// into text 1300. For example, 90000 s left gives the static text and 3600 s gives the
        /// countdown.
        /// </summary>
        public string GetDownCountStr()
        {
            int downTimeSecs = (int)Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.blessExpire - ServerTime.Instance.Timestamp;
            if (downTimeSecs > 86400)
            {
                if (m_CurDancerAdvanceVo.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_700"));
                }
                else if (!m_CurDancerAdvanceVo.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_800"));
                }
            }

            if (downTimeSecs < 0)
            {
                downTimeSecs = 0;
            }
            var downTimeStr = TimeUtil.GetTimeHhmmss(downTimeSecs);
            // At 0 the static text is also written to valuetext here, but Update then assigns the
            // returned countdown to the same label.
            if (downTimeSecs == 0)
            {
                if (m_CurDancerAdvanceVo.clear)
                {
                    valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_700"));
                }
                else if (!m_CurDancerAdvanceVo.clear)
                {
                    valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("DancerAdvanceView_800"));
                }
            }

            return string.Format(LanguageManager.GetWord("DancerAdvanceView_1300"), downTimeStr);
        }

        /// <summary>
        /// Passes the owned stage's aptitude_max, not the browsed stage's.
        /// </summary>
        private void OnaptitudeClick(GameObject obj)
        {
            MountTalentTipsView.Instance.OpenView(m_CurDancerAdvanceVo.aptitude_max, AdvancetipsView.Tipstype.Dancer);
        }

        private void OngrowupClick(GameObject obj)
        {
            // Growth tips get the owned stage's grow_max and its first aptitude_max entry.
            MountGrowupTipsView.Instance.OpenView(m_CurDancerAdvanceVo.grow_max, m_CurDancerAdvanceVo.aptitude_max[0], AdvancetipsView.Tipstype.Dancer);
        }
		//装备
        public List<PGoods> GetEquip(byte pos)
        {
            // Bag items of the dancer equip type for the given slot position, as used to refresh
            // the chooser after an equip change.
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.DancerEquip, pos);
        }
    }
}
