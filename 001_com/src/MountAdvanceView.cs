/*
 * Drives the mount advancement screen, which shows a 3D role model riding the browsed mount tier,
 * the tier's attribute totals, skill icons, equipment slots, reward items, and a bless bar with
 * stars, plus buttons to advance once or repeatedly. Opening the view loads the model and sends
 * request1. The replies come back through DataUpdated from MountAdvanceMode and GoodsMode, and
 * each update code there redraws only the parts it affects. UpdateMountInfo is the central
 * refresh: it takes the mode's m_CurMountInfo as CurMountInfo, resolves the SysMountAdvance row
 * for that level as CurMountSysVo, and then redraws the attributes, stars, skills and equipment
 * from both. The left and right arrows move CurViewMountIndex across tiers, and one step past the
 * current level previews the next tier. Auto-advance is a loop in which each advance reply
 * re-enters OnAutoJJClick, which sends the next request2 until the level changes, items run out or
 * Stop is pressed.
 */
using PCustomDataType;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.effect;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.consts;
using com.game.module.SystemData;
using com.game.module.StormDay;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using XLua;

/*
    汉：翻译到是：坐骑进阶 作用是：显示坐骑 
 */
     [XLua.Hotfix(HotfixFlag.Stateless)]
     internal class MountAdvanceView : BaseView<MountAdvanceView>
    {
        //坐骑进阶界面
        private MountAdvanceView.MountViewType subViewType;
        /// <summary>
        /// Four ids looked up by equipment slot number minus one in OnEquipClick and passed to
        /// ChoiceequipView, so the equipment grid can use at most four slots.
        /// </summary>
        private List<uint> idList = new List<uint> { 42001, 42101, 42201, 42301 };
        private GameObject go_aptitudeTips;
        private GameObject go_growupTips;
        /// <summary>
        /// 这个是装备按钮
        /// </summary>
        private Button btn_equip;
        private Button btnGotoGet;
        private Button btnleftthing;
        private Button btnrightthing;
        private Button btnaptitude;
        private Button btngrowup;
        private UIGrid skillgrid;
        private UIGrid equipgrid;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        /// <summary>
        /// 坐骑model父物体
        /// </summary>
        private GameObject modelContainer;
        /// <summary>
        /// 坐骑列表gridItemBase
        /// </summary>
        private GameObject gridItemBase;
        /// <summary>
        /// 坐骑列表
        /// </summary>
        private GameObject wingListGo;

        private GameObject noneObj;
        public uint curSeclectGoodsId;
        private List<uint> wingIdList;
        private UILabel wingjieshu;
        private UILabel zhanlivalue;
        private UIGrid attrgrid;
        private GameObject advancejl1;
        private GameObject advancejl2;
        private UILabel valuetext;
        private UILabel lab_usetext;
        private UILabel txt;
        private UISprite spr_useIcon;
        private UISlider slider;
        private UIToggle autobuy;
        private Button btn_up;
        private Button btn_upauto;
        private Button btn_stop;
        private List<GameObject> adjianglis;
        private List<GameObject> skillitems;
        private List<GameObject> equipitems;
        private GameObject none;
        private GameObject advancejiangli;
        private GameObject advance;
        private GameObject desc;
        private UISprite up_hhhd;
        private UIGrid starGrid;
        private UISprite[] stars;
        private UILabel[] lab_LinShis;
        /// <summary>
        /// Row count of the SysMountAdvance table, read once in Init and treated as the top level.
        /// When CurMountInfo.lvl equals it, the advance panel is hidden, and Update hides the right
        /// arrow when CurViewMountIndex reaches it minus one.
        /// </summary>
        private int ADVANCE_MAX_LVL;
        private List<UILabel> attrnames;
        private List<UILabel> attrgridattrs;
        private List<UISprite> attrgridsprites;
        private List<UILabel> attrgridlsattrs;
        /// <summary>
        /// Mount level recorded at the end of the last UpdateMountInfo. A later level from
        /// jinjiemsg or the mode that differs from it and is not 0 is treated as a level-up.
        /// Because it starts at 0, the first load never counts as one.
        /// </summary>
        private int jinjiechenggong;
        /// <summary>
        /// Star count last drawn by UpdateStar. DataUpdated compares each advance reply's star with
        /// it, so the star effect and attribute refresh run only when the star actually changed.
        /// </summary>
        private int oldStar;
        private MountAdvanceInfoMsg_68_1 CurMountInfo;
        private SysMountAdvance CurMountSysVo;
        /// <summary>
        /// Mount id of the tier being browsed. loadRoleMode passes it to ChangeMount, and
        /// onEquipClick passes it to request9; the arrow handlers set it from
        /// GetSysMountAdVo(CurViewMountIndex + 1).level.
        /// </summary>
        public uint CurSeclectMountLvl;
        /// <summary>
        /// Zero-based index of the browsed tier, whose level is the index plus one. UpdateMountInfo
        /// resets it to lvl - 1, the owned tier, unless auto mode is on. The right arrow can raise
        /// it to lvl, which is the preview of the next tier.
        /// </summary>
        private int CurViewMountIndex;
        /// <summary>
        /// Rows parsed from the attr string of item aptitude_max[0]. In WingAttr, column 0 is
        /// compared with an attribute key and column 1 is multiplied by talent.
        /// </summary>
        private int[][] goodszizhiindex;
        /// <summary>
        /// Parsed from the attr string of item grow_max[0]; only element 0 is read, and it is
        /// divided by 10000 to give the grow rate used with talent.
        /// </summary>
        private int[] goodsgrowindex;
        /// <summary>
        /// Each pass of the Equip loop overwrites one of these two flags. After the loop they hold
        /// the marker result for the last filled slot and the last empty slot, and TrumpEquipTip
        /// reports whether either is set.
        /// </summary>
        private bool trumpEquipTip1;
        private bool trumpEquipTip2;
        /// <summary>
        /// Slot number whose bag candidates are pushed into ChoiceequipView when UPDATE_CODE_10
        /// arrives.
        /// </summary>
        private byte equippos;
        /// <summary>
        /// 一键进阶模式
        /// </summary>
        private bool atuojj;
        /// <summary>
        /// True while the buttons are in their normal state. OnAutoJJClick switches to auto mode
        /// only when it is true and then clears it, so the repeated calls made from replies do not
        /// redo the switch. OnStopClick sets it back.
        /// </summary>
        private bool buttonac;
        /// <summary>
        /// Value of Time.realtimeSinceStartup when the countdown text was last written. The
        /// starting value of -1 lets the first qualifying Update write the text at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        /// <summary>
        /// Creates an empty info message so that CurMountInfo is not null before the first server
        /// reply, since UpdateUpTips and Update read its fields. buttonac starts true so the first
        /// auto click can enter auto mode.
        /// </summary>
        public MountAdvanceView()
        {
            this.CurMountInfo = new MountAdvanceInfoMsg_68_1();
            this.buttonac = true;
        }
        /// <summary>
        /// Sub-page choice passed to OpenView and stored in subViewType.
        /// </summary>
        public enum MountViewType
    {
        Advanced,
        Awaken,
        Change
    }
        public override int panelID
        {
            get
            {
                return 287;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Looks up every UI node by its path once and wires the button callbacks. Row j of the
        /// attribute grid fills index j of attrnames, attrgridattrs, attrgridsprites,
        /// attrgridlsattrs and lab_LinShis. WingAttr and WingLSAttr index those lists by attribute
        /// position, so the grid needs at least as many rows as a tier has attributes.
        /// </summary>
        protected override void Init()
        {
            this.ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysMountAdvance>().Count;
            this.desc = this.FindChild("desc");
            this.adjianglis = new List<GameObject>();
            this.skillitems = new List<GameObject>();
            this.equipitems = new List<GameObject>();
            this.wingListGo = this.FindChild("list");
            this.gridItemBase = this.FindChild("list/ScrollView/Grid/1");
            this.scrollView = this.FindInChild<UIScrollView>("list/ScrollView");
            this.grid = this.FindInChild<UIGrid>("list/ScrollView/Grid");
            this.centerOnChild = this.FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            this.modelSpin = this.FindInChild<SpinWithMouse>("left/roleBg");
            this.modelContainer = this.FindChild("left/modelContainer");
            this.btn_equip = this.FindInChild<Button>("left/btn_equip");
            this.btn_equip.label.text = LanguageManager.GetWord("WingView_100");
            // Stays hidden until setEquipBtn has both the model data and CurMountSysVo and can
            // choose the label.
            this.btn_equip.SetActive(false);
            this.btn_equip.onClick = new UIWidgetContainer.VoidDelegate(this.onEquipClick);
            this.btnleftthing = this.FindInChild<Button>("left/btn_leftthing");
            this.btnleftthing.onClick = new UIWidgetContainer.VoidDelegate(this.OnLeftthingClick);
            this.btnrightthing = this.FindInChild<Button>("left/btn_rightthing");
            this.btnrightthing.onClick = new UIWidgetContainer.VoidDelegate(this.OnRightthingClick);
            this.btnaptitude = this.FindInChild<Button>("left/aptitude");
            this.btnaptitude.onClick = new UIWidgetContainer.VoidDelegate(this.OnaptitudeClick);
            // Red-dot child of the aptitude button, toggled in UpdateTips; the growup button has a
            // matching one.
            this.go_aptitudeTips =  NGUITools.FindChild(this.btnaptitude.gameObject, "tips");
            this.btngrowup = this.FindInChild<Button>("left/growup");
            this.btngrowup.onClick = new UIWidgetContainer.VoidDelegate(this.OngrowupClick);
            this.go_growupTips = NGUITools.FindChild(this.btngrowup.gameObject, "tips");
            this.skillgrid = this.FindInChild<UIGrid>("left/skill/Grid");
            // Replaces the empty list with the skill grid's children. Skill() indexes this list by
            // skill position, so the grid needs as many children as the mount has skills.
            this.skillitems = NGUITools.GetChildren(this.skillgrid.gameObject);
            this.equipgrid = this.FindInChild<UIGrid>("left/equip/Grid");
            this.equipitems = NGUITools.GetChildren(this.equipgrid.gameObject);
            // Per-tier id list from the mode. The arrow handlers index it by CurViewMountIndex,
            // and by lvl when previewing.
            this.wingIdList = Singleton<MountAdvanceMode>.Instance.WingAdvancedIdList;
            this.wingjieshu = this.FindInChild<UILabel>("left/name/jieshu");
            this.zhanlivalue = this.FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            this.zhanlivalue.text = string.Empty;
            this.attrgrid = this.FindInChild<UIGrid>("advanced/new/attr/Grid");
            this.advancejl1 = this.FindChild("advanced/new/advancejiangli/1");
            this.advancejl2 = this.FindChild("advanced/new/advancejiangli/2");
            this.adjianglis.Add(this.advancejl1);
            this.adjianglis.Add(this.advancejl2);
            this.valuetext = this.FindInChild<UILabel>("advanced/new/advance/Label");
            this.lab_usetext = this.FindInChild<UILabel>("advanced/new/advance/use/Label");
            this.spr_useIcon = this.FindInChild<UISprite>("advanced/new/advance/use/icon");
            this.slider = this.FindInChild<UISlider>("advanced/new/advance/zhi");
            this.txt = this.FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            this.autobuy = this.FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            // Unchecked on each Init. When it is checked, running short of the advance item leads
            // to a purchase prompt instead of the get-item guide.
            this.autobuy.value = false;
            this.btn_up = this.FindInChild<Button>("advanced/new/advance/btn_up");
            this.up_hhhd = this.FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
            this.btn_up.onClick = new UIWidgetContainer.VoidDelegate(this.OnJJClick);
            this.btn_upauto = this.FindInChild<Button>("advanced/new/advance/btn_upauto");
            this.btn_upauto.onClick = new UIWidgetContainer.VoidDelegate(this.OnAutoJJClick);
            this.btn_stop = this.FindInChild<Button>("advanced/new/advance/btn_stop");
            this.btn_stop.onClick = new UIWidgetContainer.VoidDelegate(this.OnStopClick);
            // Hidden at start; UpdateButton shows it in place of btn_up and btn_upauto while auto
            // mode runs.
            this.btn_stop.SetActive(false);
            this.starGrid = this.FindInChild<UIGrid>("advanced/new/advance/stars");
            // The array is sized to the stars grid's children; ZfValue decides how many are active
            // and UpdateStar sets their sprites.
            this.stars = new UISprite[this.starGrid.transform.childCount];
            for (int i = 0; i < this.starGrid.transform.childCount; i++)
            {
                Transform gameObj = this.starGrid.transform.GetChild(i);
                this.stars[i] = gameObj.GetComponent<UISprite>();
            }
            this.none = this.FindChild("advanced/new/none");
            this.advancejiangli = this.FindChild("advanced/new/advancejiangli");
            this.advance = this.FindChild("advanced/new/advance");
            this.attrnames = new List<UILabel>();
            this.attrgridattrs = new List<UILabel>();
            this.attrgridsprites = new List<UISprite>();
            this.attrgridlsattrs = new List<UILabel>();
            // One "linshinum" label per attribute row, which shows the temporary bonus earned from
            // the current bless value.
            this.lab_LinShis = new UILabel[this.attrgrid.transform.childCount];
            for (int j = 0; j < this.attrgrid.transform.childCount; j++)
            {
                Transform gameObj2 = this.attrgrid.transform.GetChild(j);
                this.attrnames.Add(gameObj2.GetComponent<UILabel>());
                UILabel comp = NGUITools.FindInChild<UILabel>(gameObj2.gameObject, "num");
                comp.text = string.Empty;
                UISprite uis = NGUITools.FindInChild<UISprite>(gameObj2.gameObject, "Sprite");
                NGUITools.SetActive(uis, false);
                UILabel comp2 = NGUITools.FindInChild<UILabel>(gameObj2.gameObject, "addnum");
                NGUITools.SetActive(comp2, false);
                this.attrgridattrs.Add(comp);
                this.attrgridsprites.Add(uis);
                this.attrgridlsattrs.Add(comp2);
                this.lab_LinShis[j] = NGUITools.FindInChild<UILabel>(gameObj2.gameObject, "linshinum");
            }
            // The chained assignment clears five labels in one statement until server data
            // arrives.
            this.wingjieshu.text = (this.valuetext.text = (this.zhanlivalue.text = (this.txt.text = (this.lab_usetext.text = string.Empty))));
        }
        public void OpenView(MountAdvanceView.MountViewType _subViewType = MountAdvanceView.MountViewType.Advanced)
        {
            // Stored before base.OpenView so that it is already set when the open hooks run.
            this.subViewType = _subViewType;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // The description node is shown only when StormDayMode reports id 10001u as open.
            this.desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10001u));
            // The model is loaded with the previously browsed level (0 on the first open). After
            // request1, the reply arrives as UPDATE_CODE_1, and UpdateMountInfo then sets the real
            // level and reloads the model.
            this.loadRoleMode();
            Singleton<WaitingView>.Instance.OpenView(true, null);
            Singleton<MountAdvanceControl>.Instance.request1();
            this.btn_equip.SetActive(false);
        }
        private void UpdateTips()
        {
            // Refreshes the three red-dot markers: the aptitude and growup ones from the mode, and
            // the advance button's from UpdateUpTips.
            this.go_aptitudeTips.SetActive(Singleton<MountAdvanceMode>.Instance.CheckAptitudeTips(null));
            this.go_growupTips.SetActive(Singleton<MountAdvanceMode>.Instance.CheckGrowupTips(null));
            NGUITools.SetActive(this.up_hhhd, this.UpdateUpTips());
        }
        /// <summary>
        /// Returns true when the bag holds enough of the current level's advance item, with
        /// goods[0] as the item id and goods[1] as the count. It returns false at level 6 or above,
        /// or when the row for the current or next level is absent. Example: goods {id, 5} with 7
        /// in the bag gives true, and with 3 in the bag gives false.
        /// </summary>
        private bool UpdateUpTips()
        {
            if (this.CurMountInfo.lvl >= 6)
            {
                return false;
            }
            SysMountAdvance curMountSysVo = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)this.CurMountInfo.lvl);
            if (curMountSysVo == null)
            {
                return false;
            }
            SysMountAdvance nextMountSysVo = BaseDataMgr.instance.GetDataById<SysMountAdvance>(this.CurMountInfo.lvl + 1u);
            if (nextMountSysVo == null)
            {
                return false;
            }
            int[] goods = curMountSysVo.goods;
            // The item row is fetched only for its id, which is the same value as goods[0].
            SysItemVo cost = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)cost.id, -1);
            return goods[1] <= curCount;
        }
        protected override void HandleBeforeCloseView()
        {
        }
        public override void RegisterUpdateHandler()
        {
            // Both modes deliver their updates to DataUpdated, where sender tells them apart.
            // CancelUpdateHandler must remove the same two handlers.
            Singleton<MountAdvanceMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MountAdvanceMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }
        public override void DataUpdated(object sender, int code)
        {
            // Dispatches on the sender and on the mode's update code. After any MountAdvanceMode
            // code, the red dots are refreshed at the end.
            if (sender == Singleton<MountAdvanceMode>.Instance)
            {
                if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_1)
                {
                    // UPDATE_CODE_1 carries full mount info and triggers the whole redraw.
                    this.UpdateMountInfo();
                    this.initWingGrid();
                }
                else if(code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_2)
                {
                    // UPDATE_CODE_2 delivers jinjiemsg with lvl, star and bless. In auto mode,
                    // each one calls OnAutoJJClick, which sends the next request2 or stops, so the
                    // loop makes exactly one request per reply.
                    if (this.atuojj)
                    {
                        this.OnAutoJJClick(null);
                    }
                    else if (Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl != this.jinjiechenggong && Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl != 0)
                    {
                        // In manual mode, a reply level that differs from the last recorded level
                        // and is not 0 means a level-up. request1 then fetches full info, which
                        // comes back as UPDATE_CODE_1.
                        this.atuojj = false;
                        Singleton<MountAdvanceControl>.Instance.request1();
                    }
                    // The temporary bonus labels stay visible unless the next-tier preview is
                    // shown, which is the case CurViewMountIndex == lvl.
                    for (int i = 0; i < this.lab_LinShis.Length; i++)
                    {
                        if (this.CurViewMountIndex < this.CurMountInfo.lvl)
                        {
                            NGUITools.SetActive(this.lab_LinShis[i], true);
                        }
                        else
                        {
                            NGUITools.SetActive(this.lab_LinShis[i], false);
                        }
                    }
                    // Each row's bonus is bless / bless_max of the current star, times the gap
                    // between the attribute at this star and at the previous step. The previous
                    // step is the prior star of the same level, or the last star of the previous
                    // level when star is 1. At level 1 star 1 the full value is used. Column 1 of
                    // each att row is the value. Example: bless 50, max 200, values 400 and 300
                    // give 50/200*100 = 25.
                    SysMountAdvance sysMountAdvance = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl);
                    float Bless_max = sysMountAdvance.bless_value[Singleton<MountAdvanceMode>.Instance.jinjiemsg.star - 1];
                    uint[][] att = sysMountAdvance.att[Singleton<MountAdvanceMode>.Instance.jinjiemsg.star - 1];
                    uint[][] att2 = null;
                    if (Singleton<MountAdvanceMode>.Instance.jinjiemsg.star == 1 && Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl > 1)
                    {
                        SysMountAdvance mawu = BaseDataMgr.instance.GetDataById<SysMountAdvance>(Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl - 1u);
                        att2 = mawu.att[mawu.att.Length - 1];
                    }
                    else if (Singleton<MountAdvanceMode>.Instance.jinjiemsg.star > 1)
                    {
                        att2 = sysMountAdvance.att[Singleton<MountAdvanceMode>.Instance.jinjiemsg.star - 2];
                    }
                    if (att2 != null)
                    {
                        for (int j = 0; j < this.lab_LinShis.Length; j++)
                        {
                            // The cast to uint truncates the fraction, so a bonus of 24.9 shows as
                            // 24.
                            this.lab_LinShis[j].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((float)Singleton<MountAdvanceMode>.Instance.jinjiemsg.bless / Bless_max * (float)(att[j][1] - att2[j][1])));
                        }
                    }
                    else
                    {
                        for (int k = 0; k < this.lab_LinShis.Length; k++)
                        {
                            this.lab_LinShis[k].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((float)Singleton<MountAdvanceMode>.Instance.jinjiemsg.bless / Bless_max * (float)att[k][1]));
                        }
                    }
                    // The bar fill is the bless value divided by the current star's bless_value,
                    // which runs from 0 to 1. For example, 50 of 200 gives 0.25.
                    this.slider.value = (float)Singleton<MountAdvanceMode>.Instance.jinjiemsg.bless / this.CurMountSysVo.bless_value[Singleton<MountAdvanceMode>.Instance.jinjiemsg.star - 1];
                    this.txt.text = Singleton<MountAdvanceMode>.Instance.jinjiemsg.bless.ToString();
                    // ShowStarEffect and WingAttr run only when the star changed; UpdateStar then
                    // records the new star in oldStar.
                    if (this.oldStar != Singleton<MountAdvanceMode>.Instance.jinjiemsg.star)
                    {
                        this.ShowStarEffect(Singleton<MountAdvanceMode>.Instance.jinjiemsg.star);
                        this.WingAttr();
                    }
                    this.UpdateStar(Singleton<MountAdvanceMode>.Instance.jinjiemsg.star);
                    this.UpdateGoodsNum();
                }
                else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_3)
                {
                    // Codes 3 and 4 each trigger a full refetch through request1, so the redraw
                    // happens when UPDATE_CODE_1 answers.
                    Singleton<MountAdvanceControl>.Instance.request1();
                }
                else
                {
                    if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_4)
                    {
                        Singleton<MountAdvanceControl>.Instance.request1();
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_6)
                    {
                        // Skill changes redraw the icons and the totals, since skill values feed
                        // into the attributes. An open skill tips view is refreshed as well.
                        this.Skill();
                        this.WingAttr();
                        if (Singleton<MountSkillTipsView>.Instance.IsOpened)
                        {
                            Singleton<MountSkillTipsView>.Instance.Update();
                        }
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_7)
                    {
                        this.UpdateMountInfo();
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_8)
                    {
                        this.UpdateGoodsNum();
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_9)
                    {
                        this.setEquipBtn();
                        this.initWingGrid();
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_10)
                    {
                        // Code 10 refreshes the equip chooser with the bag candidates for slot
                        // equippos, then recomputes the attributes.
                        Singleton<ChoiceequipView>.Instance.pGoods = this.GetEquip(this.equippos);
                        Singleton<ChoiceequipView>.Instance.Update();
                        this.WingAttr();
                    }
                    else if (code == Singleton<MountAdvanceMode>.Instance.UPDATE_CODE_12)
                    {
                        this.Equip();
                    }
                }
                this.UpdateTips();
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change alters item counts, so the red dots and the have/need text are
                // redrawn. An equipment change redraws the slots.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    this.UpdateTips();
                    this.UpdateGoodsNum();
                }
                else if (code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP)
                {
                    this.Equip();
                }
            }
        }
        /// <summary>
        /// Stars before index star - 1 get "star02" and the rest get "star01". For example, star 3
        /// sets indices 0 and 1 to "star02" and the rest to "star01", so star - 1 stars appear
        /// filled.
        /// </summary>
        private void UpdateStar(int star)
        {
            this.oldStar = star;
            for (int i = 0; i < this.stars.Length; i++)
            {
                if (i < star - 1)
                {
                    this.stars[i].spriteName = "star02";
                }
                else
                {
                    this.stars[i].spriteName = "star01";
                }
            }
        }
        private void ShowStarEffect(byte newStar)
        {
            // Plays effect "30063" on the star at index newStar - 2, which is the last one
            // UpdateStar fills. Star 1 fills none, so no effect plays. For example, newStar 3
            // plays on stars[1].
            int showStarIndex = newStar - 1;
            if (showStarIndex > 0)
            {
                EffectMgr.Instance.CreateUIEffect("30063", this.stars[showStarIndex - 1].transform.position, null, true, null, false, false, true);
            }
        }
        private void UpdateGoodsNum()
        {
            // Does nothing at max level, where the advance panel is hidden. Otherwise it re-reads
            // the current level's row so the cost reflects the latest level.
            if (this.CurMountInfo.lvl != this.ADVANCE_MAX_LVL)
            {
                if (Singleton<MountAdvanceMode>.Instance.m_SysMountAdList.ContainsKey((uint)this.CurMountInfo.lvl))
                {
                    this.CurMountSysVo = (SysMountAdvance)Singleton<MountAdvanceMode>.Instance.m_SysMountAdList[(uint)this.CurMountInfo.lvl];
                    if (this.CurMountSysVo != null)
                    {
                        int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.CurMountSysVo.goods[0], -1);
                        SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.CurMountSysVo.goods[0]);
                        this.spr_useIcon.SetItemIcon(item.icon);
                        // Shows a "have/need" pair such as "3/5" in red when short and in the
                        // normal colour when enough.
                        if (curCount < this.CurMountSysVo.goods[1])
                        {
                            this.lab_usetext.text = ColorConst.RedText(curCount + "/" + this.CurMountSysVo.goods[1]);
                        }
                        else
                        {
                            this.lab_usetext.text = ColorConst.Color1Text(curCount + "/" + this.CurMountSysVo.goods[1]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Full redraw after mount info arrives. CurMountSysVo must be set first because
        /// loadRoleMode (through setEquipBtn), shuju, WingAttr and ZfValue all read it. shuju must
        /// also run before WingAttr, which uses the tables it parses.
        /// </summary>
        private void UpdateMountInfo()
        {
            this.CurMountInfo = Singleton<MountAdvanceMode>.Instance.m_CurMountInfo;
            // Keeps the browsed tier during auto mode; otherwise the view jumps back to the owned
            // tier.
            if (!this.atuojj)
            {
                this.CurViewMountIndex = this.CurMountInfo.lvl - 1;
            }
            this.CurSeclectMountLvl = this.CurMountInfo.lvl;
            this.CurMountSysVo = (SysMountAdvance)Singleton<MountAdvanceMode>.Instance.m_SysMountAdList[(uint)this.CurMountInfo.lvl];
            this.loadRoleMode();
            this.wingjieshu.text = ColorUtils.GetEquipColor(this.CurMountSysVo.color, this.CurMountSysVo.name);
            this.shuju();
            this.WingAttr();
            // A level-up since the last call refreshes the id list, stops auto mode and hides the
            // preview markers. The != 0 test skips the very first load.
            if (this.jinjiechenggong != (int)this.CurMountInfo.lvl && this.jinjiechenggong != 0)
            {
                this.wingIdList = Singleton<MountAdvanceMode>.Instance.WingAdvancedIdList;
                this.OnStopClick(null);
                foreach (UISprite sp in this.attrgridsprites)
                {
                    NGUITools.SetActive(sp, false);
                }
                foreach (UILabel ll in this.attrgridlsattrs)
                {
                    NGUITools.SetActive(ll, false);
                }
            }
            this.jinjiechenggong = (int)this.CurMountInfo.lvl;
            this.Skill();
            // At max level, only the "none" node and the equipment remain in the advance area.
            // Below it, the rewards, bless, stars and tips are drawn too.
            if (this.CurMountInfo.lvl == this.ADVANCE_MAX_LVL)
            {
                this.none.SetActive(true);
                this.advance.SetActive(false);
                this.advancejiangli.SetActive(false);
                this.Equip();
            }
            else
            {
                this.JiangLi();
                this.ZfValue();
                this.UpdateTips();
                this.Equip();
            }
        }
        private void shuju()
        {
            // Parses the factor tables from the items named in the current row: aptitude_max[0]
            // gives a table of rows, and grow_max[0] gives a flat array.
            SysItemVo goodsvo1 = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.CurMountSysVo.aptitude_max[0]);
            this.goodszizhiindex = StringUtils.GetArrayStringToInt2(goodsvo1.attr);
            SysItemVo goodsvo2 = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.CurMountSysVo.grow_max[0]);
            this.goodsgrowindex = StringUtils.GetArrayStringToInt(goodsvo2.attr);
        }
        private void WingAttr()
        {
            // Totals each attribute of the current level and star. The total is the base value,
            // plus talent * factor + grow * (rate / 10000) * talent * factor when an aptitude row
            // matches the key, plus the values of matching skills and equipment. Example: talent
            // 10, factor 5, grow 2 and rate 5000 add 50 + 2*0.5*10*5 = 100.
            PCustomDataType.PKeyValue[] attrList = Singleton<MountAdvanceMode>.Instance.GetWingGrowAttrs(this.CurMountInfo.lvl)[this.CurMountInfo.star - 1];
            for (int i = 0; i < attrList.Length; i++)
            {
                // Names are written only for rows the grid has; surplus attributes get no name
                // label.
                if (i < this.attrnames.Count)
                {
                    this.attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)attrList[i].key, false) + "：";
                }
            }
            for (int j = 0; j < attrList.Length; j++)
            {
                float value = (float)attrList[j].val;
                int[][] array = this.goodszizhiindex;
                for (int k = 0; k < array.Length; k++)
                {
                    int[] goodszizhiinexid = array[k];
                    if ((long)goodszizhiinexid[0] == (long)((ulong)attrList[j].key))
                    {
                        // The factor is read from row j of goodszizhiindex, at the attribute's
                        // position, while row k is only used for the key match.
                        value += (long)this.CurMountInfo.talent * this.goodszizhiindex[j][1] + (float)this.CurMountInfo.grow * (this.goodsgrowindex[0] / 10000f) * (float)this.CurMountInfo.talent * this.goodszizhiindex[j][1];
                    }
                }
                for (int l = 0; l < this.CurMountInfo.skillList.Count; l++)
                {
                    SysSkillBaseVo mSysSkillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(this.CurMountInfo.skillList[l].val);
                    if ((long)mSysSkillBaseVo.key == (long)((ulong)attrList[j].key))
                    {
                        value += mSysSkillBaseVo.value;
                    }
                }
                foreach (PGoods goods in Singleton<MountAdvanceMode>.Instance.WingEquipList)
                {
                    // Each equipped mount item contributes its property values for its goods id
                    // and star, and only positive values are added.
                    Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> propertyDire = GoodsConst.GetAdvanceEquipProperty(goods.goodsId, (byte)goods.star);
                    foreach (Assets.Scripts.com.game.consts.PropertyConst pp in propertyDire.Keys)
                    {
                        if ((int)attrList[j].key == (int)pp && propertyDire[pp] > 0)
                        {
                            value += (float)propertyDire[pp];
                        }
                    }
                }
                // Percentage attributes are formatted by VoUtils.GetAttrPercent; the others are
                // truncated to a whole number.
                if (VoUtils.IsPercent((PropertyConst)attrList[j].key))
                {
                    this.attrgridattrs[j].text = VoUtils.GetAttrPercent((ulong)value);
                }
                else
                {
                    this.attrgridattrs[j].text = ((uint)value).ToString();
                }
            }
            // With no bless, there is no temporary bonus, so its labels are hidden.
            if (this.CurMountInfo.bless == 0u)
            {
                for (int m = 0; m < this.lab_LinShis.Length; m++)
                {
                    NGUITools.SetActive(this.lab_LinShis[m], false);
                }
            }
            else
            {
                // Uses the same bonus formula as the UPDATE_CODE_2 branch, but takes bless and
                // star from CurMountInfo instead of jinjiemsg.
                SysMountAdvance sysMountAdvance = BaseDataMgr.instance.GetDataById<SysMountAdvance>((uint)this.CurMountInfo.lvl);
                float Bless_max = sysMountAdvance.bless_value[this.CurMountInfo.star - 1];
                uint[][] att = sysMountAdvance.att[this.CurMountInfo.star - 1];
                uint[][] att2 = null;
                if (this.CurMountInfo.star == 1 && this.CurMountInfo.lvl > 1u)
                {
                    SysMountAdvance mawu = BaseDataMgr.instance.GetDataById<SysMountAdvance>(this.CurMountInfo.lvl - 1u);
                    att2 = mawu.att[mawu.att.Length - 1];
                }
                else if (this.CurMountInfo.star > 1)
                {
                    att2 = sysMountAdvance.att[this.CurMountInfo.star - 2];
                }
                if (att2 != null)
                {
                    for (int i2 = 0; i2 < this.lab_LinShis.Length; i2++)
                    {
                        NGUITools.SetActive(this.lab_LinShis[i2], true);
                        this.lab_LinShis[i2].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((float)this.CurMountInfo.bless / Bless_max * (float)(att[i2][1] - att2[i2][1])));
                    }
                }
                else
                {
                    for (int i3 = 0; i3 < this.lab_LinShis.Length; i3++)
                    {
                        NGUITools.SetActive(this.lab_LinShis[i3], true);
                        this.lab_LinShis[i3].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((float)this.CurMountInfo.bless / Bless_max * (float)att[i3][1]));
                    }
                }
                // Hides the next-tier preview markers, because the current tier's values are now
                // on display.
                foreach (UILabel ll in this.attrgridlsattrs)
                {
                    NGUITools.SetActive(ll, false);
                }
                foreach (UISprite sp in this.attrgridsprites)
                {
                    NGUITools.SetActive(sp, false);
                }
            }
            // Fight power is computed from the totals in MountAdvancetipsMode.AllAttr, the
            // attribute type for the player's job, and the player's level, then truncated for
            // display.
            float zhanliUint = (float)GoodsConst.CalcFightPoint(MountAdvancetipsMode.AllAttr(), VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
           this.zhanlivalue.text = ((int)zhanliUint).ToString();
        }
        private void JiangLi()
        {
            // Each reward row is an item id and a count. adjianglis holds two slots, so a row must
            // not have more than two rewards.
            int[][] goods = this.CurMountSysVo.rewards;
            for (int i = 0; i < goods.Length; i++)
            {
                int[] good = goods[i];
                ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(this.adjianglis[i]);
                con.initContainer();
                con.setGoods((uint)good[0], 0u, true, 0);
                con.labelNumber.text = good[1].ToString();
                con.SetBind(0);
                con.updateGoodsSprite(true);
            }
        }
        private void Skill()
        {
            // Each skill entry's val is a skill base id. Icons come from the SkillIcon atlas at
            // 60x60 and are gray while skill_lvl is 0. The uptips marker shows when the bag holds
            // goods_need[1] of item goods_need[0].
            List<PCustomDataType.PKeyValue> skillDatas = Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.skillList;
            for (int i = 0; i < skillDatas.Count; i++)
            {
                PCustomDataType.PKeyValue skillKeyValue = skillDatas[i];
                SysSkillBaseVo skillDataInfo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillKeyValue.val);
                GameObject obj = this.skillitems[i];
                UISprite icon = NGUITools.FindInChild<UISprite>(this.skillitems[i], "icon");
                UISprite uptips = NGUITools.FindInChild<UISprite>(this.skillitems[i], "uptips");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                icon.spriteName = skillDataInfo.icon.ToString();
                icon.width = 60;
                icon.height = 60;
                NGUITools.SetActive(uptips, false);
                if (skillDataInfo.skill_lvl > 0)
                {
                    icon.IsGray = false;
                }
                else
                {
                    icon.IsGray = true;
                }
                if (skillDataInfo != null && skillDataInfo.goods_need.Length > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillDataInfo.goods_need[0], -1) >= skillDataInfo.goods_need[1])
                {
                    NGUITools.SetActive(uptips, true);
                }
                // Renames the item to the skill id so that OnSkillClick can parse it back.
                obj.name = skillKeyValue.val.ToString();
                obj.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(this.OnSkillClick);
            }
        }
        private void OnSkillClick(GameObject go)
        {
            // Recovers the skill id from the clicked object's name and passes the key of the
            // matching skillList entry to the tips view.
            uint skillid = uint.Parse(go.name);
            Singleton<MountSkillTipsView>.Instance.OpenView(skillid, (int)Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.skillList.Find((PCustomDataType.PKeyValue o) => (long)((ulong)o.val) == (long)((ulong)skillid)).key, AdvancetipsView.Tipstype.Mount);
        }
        public bool TrumpEquipTip()
        {
            bool result;
            if (this.trumpEquipTip1 || this.trumpEquipTip2)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        private void Equip()
        {
            // Slot i + 1 shows the equipped item whose pos equals i + 1; if two share a pos, the
            // later entry wins. A filled slot marks "melmeza" when the bag has a stronger usable
            // item, and an empty slot marks it when the bag has any usable item.
            List<PGoods> equipList = Singleton<MountAdvanceMode>.Instance.WingEquipList;
            for (int i = 0; i < this.equipitems.Count; i++)
            {
                PGoods pg = null;
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (i + 1 == (int)equipList[j].pos)
                    {
                        pg = equipList[j];
                    }
                }
                ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(this.equipitems[i]).initContainer();
                if (pg != null)
                {
                    con.setGoods(pg.goodsId, 0u, true, 0);
                    con.GoodsInfo = pg;
                    this.trumpEquipTip1 = this.trumpEquipCompare((byte)(i + 1), pg);
                    NGUITools.FindChild(con.gameObject, "melmeza").SetActive(this.trumpEquipTip1);
                }
                else
                {
                    con.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u, true, 0);
                    this.trumpEquipTip2 = this.trumpEquipInGoods((byte)(i + 1));
                    NGUITools.FindChild(con.gameObject, "melmeza").SetActive(this.trumpEquipTip2);
                }
                con.setTipsActive(false);
                con.SetBind(0);
                con.updateGoodsSprite(true);
                // Renames the slot to its one-based number, which OnEquipClick parses to get the
                // slot and the idList index.
                con.gameObject.name = (i + 1).ToString();
                con.onClick = new UIWidgetContainer.VoidDelegate(this.OnEquipClick);
            }
        }
        private bool trumpEquipInGoods(byte pos)
        {
            bool flag;
            // Returns true as soon as any bag mount equipment for this slot has an equip level no
            // higher than the mount level, and false for an empty list.
            List<PGoods> goodsList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.MountEquip, pos);
            if (goodsList.Count == 0)
            {
                flag = false;
            }
            else
            {
                for (int i = 0; i < goodsList.Count; i++)
                {
                    if ((int)BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsList[i].goodsId).lvl <= (int)this.CurMountInfo.lvl)
                    {
                        return true;
                    }
                }
                flag = false;
            }
            return flag;
        }
        private bool trumpEquipCompare(byte pos, PGoods pg)
        {
            bool result;
            // Returns true when a bag item for the slot scores higher by getAtt than the equipped
            // one and its level is allowed for the current mount level.
            List<PGoods> goodsList = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.MountEquip, pos);
            if (goodsList.Count != 0)
            {
                for (int i = 0; i < goodsList.Count; i++)
                {
                    if (this.getAtt(goodsList[i]) > this.getAtt(pg) && BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsList[i].goodsId).lvl <= (int)this.CurMountInfo.lvl)
                    {
                        result = true;
                        return result;
                    }
                }
            }
            result = false;
            return result;
        }
        private double getAtt(PGoods goods)
        {
            // The score is the first nonzero of hp, def_m and def_p, or otherwise
            // extra_attr[0][2], raised by 20% per star. For example, hp 1000 at star 2 gives 1000
            // + 1000*0.2*2 = 1400. With no equip row, the score is 0.
            double att = 0.0;
            SysEquipVo goodsVo = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (goodsVo != null)
            {
                if (goodsVo.hp != 0u)
                {
                    att = (double)goodsVo.hp;
                }
                else if (goodsVo.def_m != 0u)
                {
                    att = (double)goodsVo.def_m;
                }
                else if (goodsVo.def_p != 0u)
                {
                    att = (double)goodsVo.def_p;
                }
                else
                {
                    att = (double)goodsVo.extra_attr[0][2];
                }
            }
            if (goods.star >= 1)
            {
                att += att * 0.2 * (double)goods.star;
            }
            return att;
        }
        private void OnEquipClick(GameObject obj)
        {
            // The slot number comes from the object name set in Equip, and slot n uses idList[n -
            // 1].
            Singleton<ChoiceequipView>.Instance.OpenView(byte.Parse(obj.name), AdvancetipsView.Tipstype.Mount, idList[int.Parse(obj.name) - 1]);
        }
        private void ZfValue()
        {
            // Activates level_2 - 1 stars at a fixed 30-unit spacing, then repositions them;
            // level_2 of 6 shows 5 stars.
            this.starGrid.cellWidth = 30f;
            for (int i = 0; i < this.stars.Length; i++)
            {
                NGUITools.SetActive(this.stars[i], i < (long)(this.CurMountSysVo.level_2 - 1u));
            }
            this.starGrid.Reposition();
            // With no bless, the row's clear flag chooses between two static texts. With bless,
            // the text is left for the countdown in Update.
            if (this.CurMountSysVo.clear && this.CurMountInfo.bless == 0u)
            {
                this.valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("MountAdvanceView_900"));
            }
            else if (this.CurMountInfo.bless == 0u)
            {
                this.valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("MountAdvanceView_1000"));
            }
            this.UpdateStar((int)this.CurMountInfo.star);
            // Must run after CurMountSysVo is set, because bless_value for the current star is the
            // divisor.
            this.slider.value = (float)this.CurMountInfo.bless / this.CurMountSysVo.bless_value[this.CurMountInfo.star - 1];
            this.txt.text = this.CurMountInfo.bless.ToString();
            this.UpdateGoodsNum();
        }
        private void OnJJClick(GameObject obj)
        {
            // Advances once. With enough items it sends request2(false). When short with autobuy
            // on, it opens a purchase prompt whose OK sends request2(true). When short without
            // autobuy, it stops auto mode and opens the get-item guide.
            int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.CurMountSysVo.goods[0], -1);
            if (curCount < this.CurMountSysVo.goods[1])
            {
                if (this.autobuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView((uint)this.CurMountSysVo.goods[0], "MountAdvanced", true, delegate
                    {
                        Singleton<MountAdvanceControl>.Instance.request2(true);
                    }, null);
                }
                else
                {
                    this.OnStopClick(null);
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)this.CurMountSysVo.goods[0]);
                }
            }
            else
            {
                Singleton<MountAdvanceControl>.Instance.request2(false);
            }
        }
        private void OnAutoJJClick(GameObject obj)
        {
            // The Upauto button calls this with a GameObject, and DataUpdated calls it with null
            // to continue the loop. Only a button press that is short of items without autobuy
            // stops at the guide.
            int curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.CurMountSysVo.goods[0], -1);
            if (obj != null && curCount < this.CurMountSysVo.goods[1] && !this.autobuy.value)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)this.CurMountSysVo.goods[0]);
            }
            else
            {
                // Enters auto mode and swaps the buttons only once per run, because buttonac stays
                // false until OnStopClick.
                if (this.buttonac)
                {
                    this.atuojj = true;
                    this.UpdateButton();
                    this.buttonac = false;
                }
                // A reply level different from the last recorded level means a level-up, so the
                // loop ends and full info is refetched.
                if (Singleton<MountAdvanceMode>.Instance.jinjiemsg != null && Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl != this.jinjiechenggong && Singleton<MountAdvanceMode>.Instance.jinjiemsg.lvl != 0)
                {
                    this.atuojj = false;
                    Singleton<MountAdvanceControl>.Instance.request1();
                }
                else if (curCount < this.CurMountSysVo.goods[1])
                {
                    if (this.autobuy.value)
                    {
                        // Uses this class's own prompt: OK buys and continues through
                        // request2(true), and Cancel stops auto mode.
                        this.ShowAutoBuyView((uint)this.CurMountSysVo.goods[0], "WingAdvanced", true, delegate
                        {
                            Singleton<MountAdvanceControl>.Instance.request2(true);
                        }, delegate
                        {
                            this.OnStopClick(null);
                        });
                    }
                    else
                    {
                        this.OnStopClick(null);
                    }
                }
                else
                {
                    Singleton<MountAdvanceControl>.Instance.request2(false);
                }
            }
        }
        private void UpdateButton()
        {
            // Stop is visible only in auto mode; the single and auto advance buttons are shown
            // otherwise.
            this.btn_stop.SetActive(this.atuojj);
            this.btn_up.SetActive(!this.atuojj);
            this.btn_upauto.SetActive(!this.atuojj);
        }
        private void OnStopClick(GameObject obj)
        {
            // Leaves auto mode, restores the buttons and re-arms buttonac so the next auto click
            // can start a new run.
            this.atuojj = false;
            this.UpdateButton();
            this.buttonac = true;
        }
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            // Looks up the price in mall list 5 first and falls back to list 1.
            SysItemVo goodsvo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            string goodsName = goodsvo.name;
            PCustomDataType.PLimitGoods LimitGoodsInfo = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (LimitGoodsInfo == null)
            {
                LimitGoodsInfo = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            // The caller's useBindDiamond is replaced by whether the player holds any binding
            // diamond, and that choice selects the message template MallMode_300 or MallMode_200.
            useBindDiamond = (MeVo.instance.bindingDiamond != 0uL);
            string message = null;
            if (useBindDiamond)
            {
                message = string.Format(LanguageManager.GetWord("MallMode_300"), goodsName, LimitGoodsInfo.price);
            }
            else
            {
                message = string.Format(LanguageManager.GetWord("MallMode_200"), goodsName, LimitGoodsInfo.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(message, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// 初始化坐骑列表
        /// </summary>
        private void initWingGrid()
        {

        }

        /// <summary>
        /// 确定选择按钮
        /// </summary>
        /// <param name="go"></param>
        private void onEquipClick(GameObject go)
        {
            // Does nothing while the model data shows mount id 0. If the browsed tier is the mount
            // the player rides, request9 is sent with 2. Otherwise the player dismounts and
            // request9 is sent with 1. setEquipBtn gives the button the matching label.
            if(RoleModel.GetVo().MountId == 0)
            {
                return;
            }
            if(CurSeclectMountLvl==MeVo.instance.MountId)
            {
                Singleton<MountAdvanceControl>.Instance.request9((byte)CurSeclectMountLvl, 2);
            }
            else
            {
                Singleton<MountMode>.Instance.MountDown();
                Singleton<MountAdvanceControl>.Instance.request9((byte)CurSeclectMountLvl, 1);
            }
        }
        /// <summary>
        /// Creates the RoleDisplay once; its LoadRoleCallBack finishes the setup when the model
        /// loads. Later calls only swap the mount when the browsed id differs from the displayed
        /// one.
        /// </summary>
        private void loadRoleMode()
        {
            if(RoleModel==null)
            {
                this.RoleModel = new RoleDisplay();
                this.RoleModel.IsCheckShowMount = false;
                this.RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, new Com.Game.Module.Role.ModelControl(this.LoadRoleCallBack), 1, true, 0, false);
            }
            if(RoleModel.GetVo()!=null)
            {
                if(CurSeclectMountLvl!=RoleModel.GetVo().MountId)
                {
                    RoleModel.ChangeMount(CurSeclectMountLvl, 1, 0, 0, false);
                }
            }
            //显示坐骑
            SysMountAdvance mountVo= Singleton<MountAdvanceMode>.Instance.GetSysMountAdVo( (int)CurSeclectMountLvl);
            if(mountVo!=null&& RoleModel!=null&& RoleModel.GoBase!=null)
            {
                // The scale is model_radio / 100, so 150 gives 1.5. The rotation is show_angle
                // degrees about the Y axis.
                float showAngle =(float)( mountVo.show_angle);
                float modelScale = (float)(mountVo.model_radio)/100;
                RoleModel.GoBase.transform.localScale = new Vector3(modelScale, modelScale, modelScale);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(showAngle, Vector3.up);
                if (null != RoleModel.GoMount)
                {
                    BoxCollider bCollider = (RoleModel.GoMount).GetComponent<BoxCollider>();
                    if (null != bCollider)
                    {
                        bCollider.enabled = false;
                    }
                }
            }
            
            // Runs on every call so the equip button follows the browsed tier.
            setEquipBtn();
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The view object is already gone, so there is nothing to attach the model to.
            if (null == this.gameObject)
            {
                return;
            }
            // The view closed while the model was loading, so the model is disposed instead of
            // being shown.
            if (!this.IsOpened && null != go)
            {
                this.DestoryModel();
                return;
            }
            // The mouse-spin target is the model base, and the spin object's layer is set to
            // "Viewport".
            this.modelSpin.target = RoleModel.GoBase.transform;
            this.modelSpin.speed = 3;
            NGUITools.SetLayer(modelSpin.gameObject, LayerMask.NameToLayer("Viewport"));
             SetModel();
            // Applies the browsed mount after SetModel has parented and scaled the base.
            this.RoleModel.ChangeMount(CurSeclectMountLvl, 1, 0, 0, false);

            this.RoleModel.PlayUIShow(null, true);
        }
        /// <summary>
        /// 设置模型上方装备显示状态
        /// </summary>
        private void SetModel()
        {
            // Parents the model under modelContainer at the local origin, disables the clothing
            // collider, and hides every clothing child. It then applies the current row's scale
            // and angle the same way loadRoleMode does.
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = this.modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
                if (CurMountSysVo != null)
                {
                    float showAngle = (float)(CurMountSysVo.show_angle);
                    float modelScale = (float)(CurMountSysVo.model_radio) / 100;
                    RoleModel.GoBase.transform.localScale = new Vector3(modelScale, modelScale, modelScale);
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(showAngle, Vector3.up);
                    if (null != RoleModel.GoMount)
                    {
                        BoxCollider bCollider = (RoleModel.GoMount).GetComponent<BoxCollider>();
                        if (null != bCollider)
                        {
                            bCollider.enabled = false;
                        }
                    }
                }
            }
        }
      
        
        private void setEquipBtn()
        {
            // Waits until the model data and the current row both exist.
            if (RoleModel == null || RoleModel.GetVo() == null || CurMountSysVo==null)
            {
                return;
            }

            // The label is MountAdvanceView_1300 when the displayed mount is the one the player
            // rides. The button is hidden when the displayed mount id is above the current row's
            // level, and labelled MountAdvanceView_1400 otherwise.
            uint tmpid = RoleModel.GetVo().MountId;
            if(tmpid==MeVo.instance.MountId)
            {
                btn_equip.SetActive(true);
                btn_equip.label.text = LanguageManager.GetWord("MountAdvanceView_1300");
            }else if(tmpid>CurMountSysVo.level)
            {
                btn_equip.SetActive(false);
            }
            else { 
                btn_equip.SetActive(true);
                btn_equip.label.text = LanguageManager.GetWord("MountAdvanceView_1400");
            }
        }
        public void DestoryModel()
        {
            // Disposes the model and clears the field so the next loadRoleMode creates a new one.
            if (null != RoleModel)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
        public override void CloseView()
        {
            // Only an open view runs this cleanup. It stops auto mode and hides the preview
            // markers before closing.
            if (!this.IsOpened) return;
            this.OnStopClick(null);
            foreach (UISprite sp in this.attrgridsprites)
            {
                NGUITools.SetActive(sp, false);
            }
            foreach (UILabel ll in this.attrgridlsattrs)
            {
                NGUITools.SetActive(ll, false);
            }
            base.CloseView();
        }
        public override void Clear()
        {
            this.DestoryModel();
            // On clear, when the current row has the clear flag and bless is not 0, a tips view
            // opens with the bless value, the current star's maximum and the expiry time.
            if (this.CurMountSysVo != null && this.CurMountSysVo.clear && this.CurMountInfo.bless != 0u)
            {
                Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)this.CurMountInfo.bless, this.CurMountSysVo.bless_value[Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.star - 1], this.CurMountInfo.blessExpire, AdvancetipsView.Tipstype.Mount);
            }
            base.Clear();
        }
        private void OnLeftthingClick(GameObject obj)
        {
            // Leaving the next-tier preview hides its markers, and restores the temporary labels
            // if any bless exists.
            if (this.CurViewMountIndex >= (int)this.CurMountInfo.lvl)
            {
                foreach (UISprite sp in this.attrgridsprites)
                {
                    NGUITools.SetActive(sp, false);
                }
                foreach (UILabel ll in this.attrgridlsattrs)
                {
                    NGUITools.SetActive(ll, false);
                }
                if ((Singleton<MountAdvanceMode>.Instance.jinjiemsg != null && Singleton<MountAdvanceMode>.Instance.jinjiemsg.bless != 0u) || this.CurMountInfo.bless != 0u)
                {
                    for (int i = 0; i < this.lab_LinShis.Length; i++)
                    {
                        NGUITools.SetActive(this.lab_LinShis[i], true);
                    }
                }
            }
            this.CurViewMountIndex--;
            // The index is clamped at 0, so pressing left on the first tier stays on it.
            if (this.CurViewMountIndex <= 0)
            {
                this.curSeclectGoodsId = this.wingIdList[0];
                this.CurViewMountIndex = 0;
            }
            else
            {
                this.curSeclectGoodsId = this.wingIdList[this.CurViewMountIndex];
            }
            // The displayed tier comes from row CurViewMountIndex + 1. Its level becomes the
            // browsed mount id before the model reloads.
            this.CurSeclectMountLvl = (uint)Singleton<MountAdvanceMode>.Instance.GetSysMountAdVo(this.CurViewMountIndex + 1).level;
            SysMountAdvance curMountSysVo = (SysMountAdvance)Singleton<MountAdvanceMode>.Instance.m_SysMountAdList[(uint)(this.CurViewMountIndex + 1)];
            this.wingjieshu.text = ColorUtils.GetEquipColor(curMountSysVo.color, curMountSysVo.name);
            this.loadRoleMode();
        }
        private void OnRightthingClick(GameObject obj)
        {
            this.CurViewMountIndex++;
            // The index is clamped at lvl, the next tier. Reaching it shows the preview values and
            // hides the temporary bonus labels.
            if (this.CurViewMountIndex >= (int)this.CurMountInfo.lvl)
            {
                this.CurViewMountIndex = (int)this.CurMountInfo.lvl;
                this.curSeclectGoodsId = this.wingIdList[(int)this.CurMountInfo.lvl];
                this.WingLSAttr((SysMountAdvance)Singleton<MountAdvanceMode>.Instance.m_SysMountAdList[(uint)(this.CurViewMountIndex + 1)]);
                for (int i = 0; i < this.lab_LinShis.Length; i++)
                {
                    NGUITools.SetActive(this.lab_LinShis[i], false);
                }
            }
            else
            {
                this.curSeclectGoodsId = this.wingIdList[this.CurViewMountIndex];
            }
            this.CurSeclectMountLvl = (uint)Singleton<MountAdvanceMode>.Instance.GetSysMountAdVo(this.CurViewMountIndex + 1).level;
            SysMountAdvance curMountSysVo = (SysMountAdvance)Singleton<MountAdvanceMode>.Instance.m_SysMountAdList[(uint)(this.CurViewMountIndex + 1)];
            this.wingjieshu.text = ColorUtils.GetEquipColor(curMountSysVo.color, curMountSysVo.name);
            this.loadRoleMode();
        }
        private void WingLSAttr(SysMountAdvance lsWing)
        {
            // Builds preview values for star 1 of the given tier. Aptitude bonuses apply only to
            // the first four rows, and current skills plus the tier's skill[1] value are added.
            // Rows 0 to 3 then add the equipment at slots 4, 3, 2 and 1 in turn (att_p_max, def_p,
            // def_m, hp), each raised by 20% per star.
            PCustomDataType.PKeyValue[] attrList = Singleton<MountAdvanceMode>.Instance.GetWingGrowAttrs((uint)lsWing.level)[0];
            for (int i = 0; i < attrList.Length; i++)
            {
                float value = (float)attrList[i].val;
                if (i < 4)
                {
                    value += (long)this.CurMountInfo.talent * this.goodszizhiindex[i][1] + (float)this.CurMountInfo.grow * (this.goodsgrowindex[0] / 10000f) * (float)this.CurMountInfo.talent * this.goodszizhiindex[i][1];
                }
                for (int j = 0; j < this.CurMountInfo.skillList.Count; j++)
                {
                    SysSkillBaseVo mSysSkillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(this.CurMountInfo.skillList[j].val);
                    if ((long)mSysSkillBaseVo.key == (long)((ulong)attrList[i].key))
                    {
                        value += mSysSkillBaseVo.value;
                    }
                }
                if (lsWing.skill.Length > 0)
                {
                    SysSkillBaseVo ls = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)lsWing.skill[1]);
                    value += ls.value;
                }
                NGUITools.SetActive(this.attrgridsprites[i], true);
                NGUITools.SetActive(this.attrgridlsattrs[i], true);
                switch (i)
                {
                    case 0:
                        for (int j2 = 0; j2 < Singleton<MountAdvanceMode>.Instance.WingEquipList.Count; j2++)
                        {
                            if ((int)Singleton<MountAdvanceMode>.Instance.WingEquipList[j2].pos == 4)
                            {
                                PGoods item = Singleton<MountAdvanceMode>.Instance.WingEquipList[j2];
                                SysEquipVo pg = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                                value += (float)(pg.att_p_max + item.star * (pg.att_p_max * 0.2));
                            }
                        }
                        break;
                    case 1:
                        for (int j2 = 0; j2 < Singleton<MountAdvanceMode>.Instance.WingEquipList.Count; j2++)
                        {
                            if ((int)Singleton<MountAdvanceMode>.Instance.WingEquipList[j2].pos == 3)
                            {
                                PGoods item2 = Singleton<MountAdvanceMode>.Instance.WingEquipList[j2];
                                SysEquipVo pg2 = BaseDataMgr.instance.GetDataById<SysEquipVo>(item2.goodsId);
                                value += (float)(pg2.def_p + item2.star * (pg2.def_p * 0.2));
                            }
                        }
                        break;
                    case 2:
                        for (int j2 = 0; j2 < Singleton<MountAdvanceMode>.Instance.WingEquipList.Count; j2++)
                        {
                            if ((int)Singleton<MountAdvanceMode>.Instance.WingEquipList[j2].pos == 2)
                            {
                                PGoods item3 = Singleton<MountAdvanceMode>.Instance.WingEquipList[j2];
                                SysEquipVo pg3 = BaseDataMgr.instance.GetDataById<SysEquipVo>(item3.goodsId);
                                value += (float)(pg3.def_m + item3.star * (pg3.def_m * 0.2));
                            }
                        }
                        break;
                    case 3:
                        for (int j2 = 0; j2 < Singleton<MountAdvanceMode>.Instance.WingEquipList.Count; j2++)
                        {
                            if ((int)Singleton<MountAdvanceMode>.Instance.WingEquipList[j2].pos == 1)
                            {
                                PGoods item4 = Singleton<MountAdvanceMode>.Instance.WingEquipList[j2];
                                SysEquipVo pg4 = BaseDataMgr.instance.GetDataById<SysEquipVo>(item4.goodsId);
                                value += (float)(pg4.hp + item4.star * (pg4.hp * 0.2));
                            }
                        }
                        break;
                }
                // Rows after the fourth are shown as value / 100 with "%", so 250 shows as "2.5%";
                // the others show the raw value. Both use a green colour tag.
                if (i > 3)
                {
                    this.attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", value / 100f + "%");
                }
                else
                {
                    this.attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", value);
                }
            }
        }
        public override void Update()
        {
            // The countdown text is rewritten at most once per second, and only while the row has
            // the clear flag, bless is not 0 and the expiry has not passed.
            if (CurMountSysVo != null && CurMountSysVo.clear
                && Singleton<MountAdvanceMode>.Instance.m_CurMountInfo != null
                && Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.bless != 0u
                && (long)Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.blessExpire >= ServerTime.Instance.Timestamp)
            {
                if (Time.realtimeSinceStartup - this.lastUpdateDownCountTime > 1 && null != valuetext)
                {
                    valuetext.text = GetDownCountStr();
                    this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
                }
            }
            // Both arrows are shown first. The left one is then hidden at index 0, and the right
            // one at the last tier or at the next-tier preview (index == lvl).
            this.btnrightthing.SetActive(true);
            this.btnleftthing.SetActive(true);
            if (this.CurViewMountIndex == 0)
            {
                this.btnleftthing.SetActive(false);
            }
            else if (this.CurViewMountIndex == this.ADVANCE_MAX_LVL - 1)
            {
                this.btnrightthing.SetActive(false);
            }
            else if(CurViewMountIndex == CurMountInfo.lvl)
            {
                this.btnrightthing.SetActive(false);
            }

            base.Update();
        }

        public string GetDownCountStr()
        {
            // The remaining seconds are expiry minus server time. More than 86400 seconds (one
            // day), or exactly 0 after clamping negatives, shows the static text chosen by the
            // clear flag. Anything else is formatted by TimeUtil.GetTimeHhmmss into the
            // MountAdvanceView_1500 template.
            int downCount = (int)Singleton<MountAdvanceMode>.Instance.m_CurMountInfo.blessExpire - ServerTime.Instance.Timestamp;
            if (downCount > 86400)
            {
                if (this.CurMountSysVo.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("MountAdvanceView_900"));
                }
                else if (!this.CurMountSysVo.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("MountAdvanceView_1000"));
                }
            }
            if (downCount < 0) downCount = 0;
            string timeDownCount = TimeUtil.GetTimeHhmmss(downCount);
            if (downCount == 0)
            {
                if (this.CurMountSysVo.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("MountAdvanceView_900"));
                }
                else if (!this.CurMountSysVo.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("MountAdvanceView_1000"));
                }
            }
            return string.Format(LanguageManager.GetWord("MountAdvanceView_1500"), timeDownCount);
        }

        private void OnaptitudeClick(GameObject obj)
        {
            // Opens the talent tips with the current row's aptitude_max data.
            Singleton<MountTalentTipsView>.Instance.OpenView(this.CurMountSysVo.aptitude_max, AdvancetipsView.Tipstype.Mount);
        }
        private void OngrowupClick(GameObject obj)
        {
            // Opens the growup tips with grow_max and the aptitude item id aptitude_max[0].
            Singleton<MountGrowupTipsView>.Instance.OpenView(this.CurMountSysVo.grow_max, this.CurMountSysVo.aptitude_max[0], AdvancetipsView.Tipstype.Mount);
        }
        public List<PGoods> GetEquip(byte pos)
        {
            // Bag mount equipment that fits the given slot; it feeds ChoiceequipView on
            // UPDATE_CODE_10.
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.MountEquip, pos);
        }
    }
