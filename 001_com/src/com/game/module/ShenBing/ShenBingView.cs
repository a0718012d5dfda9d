/*
 * Runs a UI panel that raises a weapon through levels and stars. It shows the current stats, bless
 * progress, skills, equipment slots, advance rewards and a 3D role model. Init binds the widgets
 * once. Opening the view asks ShenBingControl for data, and DataUpdated redraws parts of the panel
 * when ShenBingMode or GoodsMode raise change codes. ShenBingNow rebuilds most of the panel and
 * caches the current info in shenbinginfo and that level's config row in shenbingnow, which later
 * handlers read. shenbingindex records which level the left and right buttons are browsing. atuojj
 * and buttonac carry auto-advance state that OnATJJClick re-enters after each advance result.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using System.Collections.Generic;
using Com.Game;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.effect;
using UnityEngine;
using PCustomDataType;
using com.game.vo;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.utils;
using Com.Game.Utils;
using Com.Game.Module.Dancer;
using com.game.module.StormDay;
using Com.Game.Module.Role;
using com.game.manager;
using Proto;
using com.game.module.SystemData;
using com.game.utils;
using Com.Game.Module.Manager;

namespace com.game.module.ShenBing
{
    /// <summary>
    /// 神杖界面
    /// </summary>
    class ShenBingView : BaseView<ShenBingView>
    {
        /// <summary>
        /// OnEquipClick indexes this list by slot number minus one, so it needs one entry for each
        /// equipment slot; slots are numbered from 1 to equipitems.Count in Equip.
        /// </summary>
        private List<uint> idList = new List<uint> { 44001u, 44101u, 44201u, 44301u };
        private UIToggle ckb_advanced;//进阶
        private UIToggle ckb_awaken;//觉醒
        private UIToggle ckb_change;//转换
        private UISprite hhhd_advanced;
        private UISprite hhhd_awaken;
        private UISprite hhhd_change;
        private GameObject go_aptitudeTips;
        private GameObject go_growupTips;
        private GameObject desc;

        private Button btn_equip;
        private Button btnGotoGet;
        private Button btnleftthing;
        private Button btnrightthing;
        private Button btnaptitude;
        private Button btngrowup;
        private Button btn_FirstDay;
        private UIGrid skillgrid;
        private UIGrid equipgrid;
        private UILabel txtNone;

        private Button btnProperty;
        private Button btnCloset;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        private Com.Game.Module.Role.RoleDisplay RoleModel;

        private GameObject modelContainer;
        private GameObject gridItemBase;
        private GameObject shenbingListGo;
        private GameObject noneObj;

        /// <summary>
        /// Set by the left and right browse handlers to the shenbingIdList entry for the level
        /// being browsed.
        /// </summary>
        public uint curSeclectGoodsId = 0;
        /// <summary>
        /// Taken from ShenBingMode in Init and taken again in ShenBingNow; OnRightthingClick reads
        /// index shenbinginfo.lvl, so the list must hold at least lvl + 1 entries.
        /// </summary>
        private List<uint> shenbingIdList;
        /// <summary>
        /// Zero-based index of the level being browsed, so level n sits at index n - 1; it may
        /// equal shenbinginfo.lvl, which means the next, not yet reached level is being previewed.
        /// </summary>
        private int shenbingindex = 0;
        private UILabel shenbingjieshu;
        private UILabel zhanlivalue;
        private UIGrid attrgrid;
        private GameObject advancejl1;
        private GameObject advancejl2;
        private UILabel valuetext;
        private UILabel usetext, txt;
        private UISprite spr_useicon;
        private UISlider slider;
        private UIToggle autobuy;
        private Button btn_up, btn_upauto, btn_stop;
        private List<GameObject> adjianglis;
        private List<GameObject> skillitems;
        private List<GameObject> equipitems;
        private GameObject none, advancejiangli, advance;
        private UISprite fengxian;
        private UISprite up_hhhd;
        private UIGrid starGrid;
        private UISprite[] stars;
        private UILabel btn_FirstDayLabel;
        private UISprite btn_FirstDayIcon;
        /// <summary>
        /// Diamond cost shown in the activation button label while activation is not free.
        /// </summary>
        private uint firstdaydiamcost = 1;
        private UILabel wordtips;

        /// <summary>
        /// One label per attribute row, showing the share of the next star's gain already earned by
        /// the bless value.
        /// </summary>
        private UILabel[] lab_LinShis;
        /// <summary>
        /// Number of SysWeaponAadvance config rows, used as the highest reachable level; this
        /// relies on levels running from 1 up to that count with no gaps.
        /// </summary>
        private int ADVANCE_MAX_LVL;


        /// <summary>
        /// The four lists below run in parallel: Init fills each from the same attrgrid child, so
        /// index i refers to the same attribute row in all of them.
        /// </summary>
        List<UILabel> attrnames = new List<UILabel>();
        List<UILabel> attrgridattrs = new List<UILabel>();
        List<UISprite> attrgridsprites = new List<UISprite>();
        List<UILabel> attrgridlsattrs = new List<UILabel>();


        /// <summary>
        /// Stays true until a UPDATE_CODE_1 refresh reports a level above zero; while true, skill
        /// and equipment clicks do nothing and every tip marker is hidden.
        /// </summary>
        bool noShenBingInfo = true;//解锁神杖的时候要展示出所有的技能
        /// <summary>
        /// Last level that ShenBingNow processed, with zero meaning none yet; comparing an advance
        /// result's level with it detects a level-up, which stops auto-advance and requests fresh
        /// info.
        /// </summary>
        int jinjiechenggong = 0;//进阶成功
        /// <summary>
        /// Star count last drawn by UpdateStar; DataUpdated plays the star effect and recomputes
        /// attributes only when a result's star differs from it.
        /// </summary>
        int oldStar;
        /// <summary>
        /// Before activation this is a fresh message set to level 1, star 1 as a preview; after
        /// activation ShenBingNow replaces it with ShenBingMode's ShenBinginfo.
        /// </summary>
        WeaponInfoMsg_69_1 shenbinginfo = new WeaponInfoMsg_69_1();//神杖相关信息
        /// <summary>
        /// Config row for shenbinginfo.lvl; it stays null until the first ShenBingNow call, and
        /// UpdateGoodsNum checks for that before using it.
        /// </summary>
        SysWeaponAadvance shenbingnow = null;//当前神杖


        /// <summary>
        /// Parsed from the aptitude item's attr string; each entry pairs an attribute key with a
        /// per-talent amount, and ShenBingAttr and ShenBingLSAttr read element [1] of an entry.
        /// </summary>
        int[][] goodszizhiindex;
        /// <summary>
        /// Parsed from the growth item's attr string; element 0 is a rate scaled by 1/10000 in the
        /// attribute formulas.
        /// </summary>
        int[] goodsgrowindex;

        /// <summary>
        /// Set inside Equip's slot loop; each slot that takes a branch overwrites the matching
        /// flag, so after Equip they hold the result of the last such slot, and TrumpEquipTip ORs
        /// the two.
        /// </summary>
        private bool trumpEquipTip1 = false;
        private bool trumpEquipTip2 = false;
        private byte equippos = 0;

        /// <summary>
        /// True while auto-advance is running; each advance result (UPDATE_CODE_2) then calls
        /// OnATJJClick(null) to send the next request.
        /// </summary>
        private bool atuojj = false;
        /// <summary>
        /// True when an auto-advance run may switch the buttons into stop mode; the first
        /// OnATJJClick of a run clears it and OnStopClick sets it again.
        /// </summary>
        private bool buttonac = true;
        /// <summary>
        /// Starts at -1 so that the first Update refreshes the countdown at once, because the
        /// real-time clock is never negative and the one-second gap is met immediately.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Starts at -1 so that the first Update with level 0 refreshes the activation label right
        /// away; after that it holds the server second of the last refresh.
        /// </summary>
        private int interval_time = -1;

        public ShenBingView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/ShenBing/ShenBingView.assetbundle";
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
                return ViewType.CityView;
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
        /// Also used in Init as the id of the SysGuideLimitVo row whose lvl appears in the wordtips
        /// text.
        /// </summary>
        public override int panelID { get { return 231; } }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Finds every widget by its path under the view root, wires the button handlers, hides
        /// tips and the buttons that depend on state, and builds the per-row attribute lists. It
        /// runs before any data arrives, so value labels start empty. ADVANCE_MAX_LVL is read first
        /// because later handlers compare levels against it.
        /// </summary>
        protected override void Init()
        {
            ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysWeaponAadvance>().Count;

            desc = FindChild("desc");

            wordtips = FindInChild<UILabel>("left/btn_FirstDay/wordtips");
            // Formats the unlock level from the guide-limit row for this panelID into the tip
            // text; the tip is hidden right after.
            wordtips.text = string.Format(global::LanguageManager.GetWord("DancerAdvanceView_1400"), BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID).lvl);
            NGUITools.SetActive(wordtips, false);
            btn_FirstDay = FindInChild<Button>("left/btn_FirstDay");
            // Sends the activation request; the new state comes back through DataUpdated as a full
            // info refresh.
            btn_FirstDay.onClick = (GameObject) =>
            {
                Singleton<ShenBingControl>.Instance.requestWeaponActive();
            };
            btn_FirstDayLabel = NGUITools.FindInChild<UILabel>(btn_FirstDay.gameObject, "label");
            btn_FirstDayIcon = NGUITools.FindInChild<UISprite>(btn_FirstDay.gameObject, "diam");

            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = (o) =>
            {
                CloseView();
            };
            adjianglis = new List<GameObject>();
            skillitems = new List<GameObject>();
            equipitems = new List<GameObject>();

            shenbingListGo = FindChild("list");
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");
           

            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");

            btn_equip = FindInChild<Button>("left/btn_equip");
            btn_equip.label.text = LanguageManager.GetWord("ShenBingView_100");
            btn_equip.SetActive(false);
            btn_equip.onClick = onEquipClick;
            btnleftthing = FindInChild<Button>("left/btn_leftthing");
            btnleftthing.onClick = OnLeftthingClick;
            btnleftthing.SetActive(false);
            btnrightthing = FindInChild<Button>("left/btn_rightthing");
            btnrightthing.onClick = OnRightthingClick;
            btnrightthing.SetActive(false);

            btnaptitude = FindInChild<Button>("left/aptitude");
            btnaptitude.onClick = OnaptitudeClick;
            go_aptitudeTips = NGUITools.FindChild(btnaptitude.gameObject, "tips");
            go_aptitudeTips.SetActive(false);

            btngrowup = FindInChild<Button>("left/growup");
            btngrowup.onClick = OngrowupClick;
            go_growupTips = NGUITools.FindChild(btngrowup.gameObject, "tips");
            go_growupTips.SetActive(false);

            skillgrid = FindInChild<UIGrid>("left/skill/Grid");
            // The skill grid's children are reused as slots by index, so the grid needs at least
            // as many children as there are skills in the config or in the mode's skill list.
            skillitems = NGUITools.GetChildren(skillgrid.gameObject);
            equipgrid = FindInChild<UIGrid>("left/equip/Grid");
            equipitems = NGUITools.GetChildren(equipgrid.gameObject);
            shenbingIdList = Singleton<ShenBingMode>.Instance.ShenBingAdvancedIdList;
            shenbingjieshu = FindInChild<UILabel>("left/name/jieshu");



            zhanlivalue = FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            zhanlivalue.text = string.Empty;
            attrgrid = FindInChild<UIGrid>("advanced/new/attr/Grid");
            advancejl1 = FindChild("advanced/new/advancejiangli/1");
            advancejl2 = FindChild("advanced/new/advancejiangli/2");
            // JiangLi writes reward i into adjianglis[i], so a level's reward list can hold at
            // most these two entries.
            adjianglis.Add(advancejl1);
            adjianglis.Add(advancejl2);
            valuetext = FindInChild<UILabel>("advanced/new/advance/Label");
            valuetext.text = string.Empty;
            usetext = FindInChild<UILabel>("advanced/new/advance/use/Label");
            spr_useicon = FindInChild<UISprite>("advanced/new/advance/use/icon");
            slider = FindInChild<UISlider>("advanced/new/advance/zhi");
            txt = FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            autobuy = FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            // Auto-buy starts unchecked on every Init; it decides whether a shortage of the
            // advance item opens a purchase prompt or a where-to-get guide.
            autobuy.value = false;
            btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
            btn_up.onClick = OnJJClick;
            up_hhhd = FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
            NGUITools.SetActive(up_hhhd, false);
            btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
            btn_upauto.onClick = OnATJJClick;
            btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
            btn_stop.onClick = OnStopClick;
            btn_stop.SetActive(false);
            starGrid = FindInChild<UIGrid>("advanced/new/advance/stars");
            // The stars follow the child order of starGrid; UpdateStar and ShowStarEffect index
            // this array by star number.
            stars = new UISprite[starGrid.transform.childCount];
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                Transform child = starGrid.transform.GetChild(i);
                stars[i] = child.GetComponent<UISprite>();
            }


            none = FindChild("advanced/new/none");
            advancejiangli = FindChild("advanced/new/advancejiangli");
            advance = FindChild("advanced/new/advance");

            fengxian = FindInChild<UISprite>("bg/fengexian");
            attrnames = new List<UILabel>();
            attrgridattrs = new List<UILabel>();
            attrgridsprites = new List<UISprite>();
            attrgridlsattrs = new List<UILabel>();
            // Each attrgrid child is one attribute row holding a name label, a value label "num",
            // a marker sprite, a preview label "addnum" and a bless label "linshinum"; the last
            // three start hidden or empty.
            lab_LinShis = new UILabel[attrgrid.transform.childCount];
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                Transform child = attrgrid.transform.GetChild(i);
                attrnames.Add(child.GetComponent<UILabel>());
                UILabel lab_num = NGUITools.FindInChild<UILabel>(child.gameObject, "num");
                lab_num.text = string.Empty;
                UISprite spr = NGUITools.FindInChild<UISprite>(child.gameObject, "Sprite");
                NGUITools.SetActive(spr, false);
                UILabel lab_lsnum = NGUITools.FindInChild<UILabel>(child.gameObject, "addnum");
                NGUITools.SetActive(lab_lsnum, false);

                attrgridattrs.Add(lab_num);
                attrgridsprites.Add(spr);
                attrgridlsattrs.Add(lab_lsnum);

                lab_LinShis[i] = NGUITools.FindInChild<UILabel>(child.gameObject, "linshinum");
            }
        }

        /// <summary>
        /// 更新我要变强提示
        /// </summary>
        private void UpdateTips()
        {
            if (noShenBingInfo)
            {
                go_aptitudeTips.SetActive(false);
                go_growupTips.SetActive(false);
                NGUITools.SetActive(up_hhhd, false);
            }
            else
            {
                go_aptitudeTips.SetActive(Singleton<ShenBingMode>.Instance.CheckAptitudeTips());
                go_growupTips.SetActive(Singleton<ShenBingMode>.Instance.CheckGrowupTips());
                NGUITools.SetActive(up_hhhd, UpdateUpTips());
            }
        }

        /// <summary>
        /// Returns true when the current level is below 6, the current and next level rows both
        /// exist, and the bag holds at least the required count of the level's advance item. For
        /// example, goods of [item, 5] with 7 in the bag gives true, and 4 in the bag gives false.
        /// </summary>
        private bool UpdateUpTips()
        {
            if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl >= 6)
            {
                return false;
            }
            SysWeaponAadvance nowdata = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenbingnow.level);
            if (nowdata == null)
            {
                return false;
            }
            SysWeaponAadvance nextdata = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenbingnow.level + 1);
            if (nextdata == null)
            {
                return false;
            }
            int[] goods = nowdata.goods;
            // goods is read as [item id, required count]; the item row is looked up and its id
            // passed to the bag count.
            SysItemVo weapondata = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            int countInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)weapondata.id, -1);
            return goods[1] <= countInBag;
        }

        /// <summary>
        /// Resets the flags before the base open so the panel draws as not activated and not in
        /// auto-advance until the first info refresh arrives.
        /// </summary>
        public void OpenView()
        {
            noShenBingInfo = true;
            buttonac = true;
            base.OpenView();
        }

        /// <summary>
        /// request1 starts the data flow that later arrives as UPDATE_CODE_1. The equip button
        /// stays hidden until setEquipBtn decides its state, and the model is created only if it is
        /// missing.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10004));
            Singleton<ShenBingControl>.Instance.request1();
            btn_equip.SetActive(false);
            loadRoleMode();
        }

        /// <summary>
        /// Both modes feed the same handler, which separates them by sender.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ShenBingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ShenBingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Routes each change code from ShenBingMode or GoodsMode to the part of the panel it
        /// affects; codes not listed are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ShenBingMode>.Instance)
            {
                if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_1)
                {
                    // noShenBingInfo is set before ShenBingNow because Skill, Equip and UpdateTips
                    // inside it read it. initWeaponGrid then puts the browsed level's weapon on
                    // the model.
                    noShenBingInfo = Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0;
                    ShenBingNow();
                    initWeaponGrid();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_2)
                {
                    // Advance result: auto-advance sends the next request at once. A manual
                    // advance that changed the level asks for full info, which redraws the panel
                    // through UPDATE_CODE_1.
                    if (atuojj)
                    {
                        OnATJJClick(null);
                    }
                    else if (Singleton<ShenBingMode>.Instance.jinjiemsg.lvl != jinjiechenggong && Singleton<ShenBingMode>.Instance.jinjiemsg.lvl != 0)
                    {
                        atuojj = false;
                        Singleton<ShenBingControl>.Instance.request1();
                    }

                    // The bless labels hide when no bless has built up or when the next level is
                    // being previewed (the index equals the level).
                    if (Singleton<ShenBingMode>.Instance.jinjiemsg.bless == 0 || shenbingindex == shenbinginfo.lvl)
                    {
                        for (int i = 0; i < lab_LinShis.Length; i++)
                        {
                            NGUITools.SetActive(lab_LinShis[i], false);
                        }
                    }
                    else
                    {
                        // The earned share is bless divided by this star's bless cap, times the
                        // attribute step from the previous star. For example, bless 50, cap 200,
                        // this star 1000 and previous 800 gives 50 / 200 * 200 = 50.
                        SysWeaponAadvance data = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)Singleton<ShenBingMode>.Instance.jinjiemsg.lvl);
                        float star10_value = data.bless_value[Singleton<ShenBingMode>.Instance.jinjiemsg.star - 1];
                        uint[][] att = data.att[Singleton<ShenBingMode>.Instance.jinjiemsg.star - 1];
                        uint[][] lastatt = null;
                        // For star 1 the previous star is the last star of the level below. At
                        // level 1, star 1 there is none, so the full attribute value is scaled
                        // instead.
                        if (Singleton<ShenBingMode>.Instance.jinjiemsg.star == 1 && Singleton<ShenBingMode>.Instance.jinjiemsg.lvl > 1)
                        {
                            SysWeaponAadvance lastdata = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)Singleton<ShenBingMode>.Instance.jinjiemsg.lvl - 1);
                            lastatt = lastdata.att[lastdata.att.Length - 1];
                        }
                        else if (Singleton<ShenBingMode>.Instance.jinjiemsg.star > 1)
                        {
                            lastatt = data.att[Singleton<ShenBingMode>.Instance.jinjiemsg.star - 2];
                        }

                        if (lastatt != null)
                        {
                            for (int i = 0; i < lab_LinShis.Length; i++)
                            {
                                NGUITools.SetActive(lab_LinShis[i], true);
                                lab_LinShis[i].text = string.Format(global::LanguageManager.GetWord("ShenBingView_300"), (uint)(Singleton<ShenBingMode>.Instance.jinjiemsg.bless / star10_value * (att[i][1] - lastatt[i][1])));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < lab_LinShis.Length; i++)
                            {
                                NGUITools.SetActive(lab_LinShis[i], true);
                                lab_LinShis[i].text = string.Format(global::LanguageManager.GetWord("ShenBingView_300"), (uint)(Singleton<ShenBingMode>.Instance.jinjiemsg.bless / star10_value * att[i][1]));
                            }
                        }
                    }

                    // The slider shows bless as a fraction of the current star's cap, for example
                    // 50 / 200 = 0.25.
                    slider.value = (float)Singleton<ShenBingMode>.Instance.jinjiemsg.bless / shenbingnow.bless_value[Singleton<ShenBingMode>.Instance.jinjiemsg.star - 1];
                    txt.text = Singleton<ShenBingMode>.Instance.jinjiemsg.bless.ToString();
                    // A new star plays the effect and recomputes the attributes; UpdateStar runs
                    // afterwards and records the new star in oldStar.
                    if (oldStar != (int)Singleton<ShenBingMode>.Instance.jinjiemsg.star)
                    {
                        ShowStarEffect(Singleton<ShenBingMode>.Instance.jinjiemsg.star);
                        ShenBingAttr();
                    }
                    UpdateStar((int)Singleton<ShenBingMode>.Instance.jinjiemsg.star);
                    UpdateGoodsNum();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_3)
                {
                    // Talent and growth results refresh their tip windows, then request full info
                    // so the panel's stats redraw.
                    Singleton<ShenBingTalentTipsView>.Instance.Update();
                    Singleton<ShenBingControl>.Instance.request1();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_4)
                {
                    Singleton<ShenBingGrowupTipsView>.Instance.Update();
                    Singleton<ShenBingControl>.Instance.request1();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_6)
                {
                    // A skill change redraws the skill slots and the attribute values, and
                    // refreshes the skill tip window only if it is already open.
                    Skill();
                    ShenBingAttr();

                    if (Singleton<ShenBingSkillTipsView>.Instance.IsOpened)
                    {
                        Singleton<ShenBingSkillTipsView>.Instance.Update();
                    }
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_7)
                {
                    ShenBingNow();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_8)
                {
                    UpdateGoodsNum();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_9)
                {
                    setEquipBtn();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_10)
                {
                    Singleton<ChoiceequipView>.Instance.Update();
                    ShenBingAttr();
                }
                else if (code == Singleton<ShenBingMode>.Instance.UPDATE_CODE_12)
                {
                    Equip();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Bag changes can change both the tip markers and the "have/need" count for the
                // advance item.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                    UpdateGoodsNum();
                }
            }
        }

        /// <summary>
        /// Lights the first star - 1 sprites and dims the rest; for example, star 3 lights indices
        /// 0 and 1. It also stores star in oldStar.
        /// </summary>
        private void UpdateStar(int star)
        {
            oldStar = star;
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
        /// Plays the effect on the last lit sprite, index newStar - 2; for star 1 or lower the
        /// index is not positive and nothing plays. For example, newStar 3 plays on stars[1].
        /// </summary>
        private void ShowStarEffect(byte newStar)
        {
            int index = newStar - 1;
            if (index > 0)
            {
                EffectMgr.Instance.CreateUIEffect("30063", stars[index - 1].transform.position);
            }
        }


        /// <summary>
        /// Skipped at the highest level and before any config row is loaded. The count turns red
        /// when short, so 3 held of 5 needed shows a red "3/5".
        /// </summary>
        private void UpdateGoodsNum()
        {
            if (shenbinginfo.lvl != ADVANCE_MAX_LVL && shenbingnow != null)
            {
                int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)shenbingnow.goods[0]);
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)shenbingnow.goods[0]);
                spr_useicon.SetItemIcon(item.icon);
                if (num < shenbingnow.goods[1])
                {
                    usetext.text = ColorConst.RedText(num + "/" + shenbingnow.goods[1]);
                }
                else
                {
                    usetext.text = ColorConst.Color1Text(num + "/" + shenbingnow.goods[1]);
                }
            }
        }

        /// <summary>
        /// 当前神杖属性
        /// </summary>
        private void ShenBingNow()
        {
            // Before activation the advance controls are disabled, the activation button shows,
            // and level 1, star 1 is written into shenbinginfo so the panel can preview the first
            // level.
            if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0 )
            {
                btn_up.isEnabled = false;
                btn_upauto.isEnabled = false;
                btngrowup.isEnabled = false;
                btnaptitude.isEnabled = false;
                
                btn_FirstDay.SetActive(true);
                SysWeaponAadvance firstShenBing = (SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[1];

                shenbinginfo.lvl = 1;
                shenbinginfo.star = 1;

                
            }
            else
            {
                btn_up.isEnabled = true;
                btn_upauto.isEnabled = true;
                btngrowup.isEnabled = true;
                btnaptitude.isEnabled = true;
                btn_FirstDay.SetActive(false);
                shenbinginfo = Singleton<ShenBingMode>.Instance.ShenBinginfo;
            }
            // During auto-advance the browsed index is left as it is; otherwise browsing jumps
            // back to the current level.
            if (!atuojj)
            {
                shenbingindex = shenbinginfo.lvl - 1;
            }
            // The config row is looked up by level. The display name is picked by job - 1, so job
            // ids are 1-based and name needs an entry for each job.
            shenbingnow = (SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[shenbinginfo.lvl];
            string format = GoodsConst.ConvertColorFormat(shenbingnow.color);
            shenbingjieshu.text = string.Format(format, shenbingnow.name[MeVo.instance.job - 1]);
            shuju();
            ShenBingAttr();
            shenbingIdList = Singleton<ShenBingMode>.Instance.ShenBingAdvancedIdList;

            // This compares against the previous level before jinjiechenggong is updated below; a
            // level change seen after an earlier level stops auto-advance and restores the
            // buttons.
            if (jinjiechenggong != shenbinginfo.lvl && jinjiechenggong != 0)
            {
                OnStopClick(null);
            }
            // Clears the next-level preview markers that OnRightthingClick may have left on.
            foreach (var item in attrgridsprites)
            {
                NGUITools.SetActive(item, false);
            }
            foreach (var item in attrgridlsattrs)
            {
                NGUITools.SetActive(item, false);
            }
            jinjiechenggong = shenbinginfo.lvl;
            Skill();
            UpdateTips();
            Equip();


            // At the highest level the advance controls, rewards and separator hide and only the
            // "none" panel shows; below it, rewards and the advance section are drawn.
            if (shenbinginfo.lvl == ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);

                NGUITools.SetActive(fengxian,false);
            }
            else
            {
                JiangLi();
                ZfValue();
            }
        }

        /// <summary>
        /// Parses the aptitude and growth items named by the level's aptitude_max[0] and
        /// grow_max[0] into the factor tables that ShenBingAttr and ShenBingLSAttr use.
        /// </summary>
        private void shuju()
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)shenbingnow.aptitude_max[0]);
            goodszizhiindex = StringUtils.GetArrayStringToInt2(itemVo.attr);
            SysItemVo itemVo2 = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)shenbingnow.grow_max[0]);
            goodsgrowindex = StringUtils.GetArrayStringToInt(itemVo2.attr);
        }

        /// <summary>
        /// 属性
        /// </summary>
        private void ShenBingAttr()
        {
            PKeyValue[] attrs = Singleton<ShenBingMode>.Instance.GetShenBingGrowAttrs((uint)shenbinginfo.lvl)[shenbinginfo.star - 1];//该阶的属性克属性和成长加
            for (int i = 0; i < attrs.Length && i < attrnames.Count; i++)
            {
                attrnames[i].text = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)attrs[i].key, false) + "：";
            }
            for (int i = 0; i < attrs.Length && i < attrgridattrs.Count; i++)
            {
                float att = (float)attrs[i].val;
                foreach (var item in goodszizhiindex)
                {
                    if (item[0] == (long)attrs[i].key)
                    {
                        // The amount is talent * factor + grow * rate / 10000 * talent * factor,
                        // with the factor read from goodszizhiindex[i]. For example, talent 10,
                        // factor 5, grow 2000 and rate 3 gives 50 + 2000 * 0.0003 * 50 = 80.
                        att += ((long)shenbinginfo.talent * (goodszizhiindex[i][1])) + ((float)shenbinginfo.grow * (goodsgrowindex[0] / (float)10000) * (float)shenbinginfo.talent * (goodszizhiindex[i][1]));
                    }
                }
                for (int j = 0; j < shenbinginfo.skillList.Count; j++)
                {
                    SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(shenbinginfo.skillList[j].val);
                    if (skill.key == (long)attrs[i].key)
                    {
                        att += skill.value;
                    }
                }

                foreach (var item in Singleton<ShenBingMode>.Instance.ShenBingEquipList)
                {
                    Dictionary<PropertyConst, int> props = GoodsConst.GetAdvanceEquipProperty(item.goodsId, item.star);
                    foreach (var propkey in props.Keys)
                    {
                        if (attrs[i].key == (uint)propkey && props[propkey] > 0)
                        {
                            att += props[propkey];
                        }
                    }
                }
                // Percent-type attributes are formatted by VoUtils.GetAttrPercent from the
                // truncated value; the others show as whole numbers.
                if (VoUtils.IsPercent((Assets.Scripts.com.game.consts.PropertyConst)attrs[i].key))
                {
                    attrgridattrs[i].text = VoUtils.GetAttrPercent((ulong)att);
                }
                else
                {
                    attrgridattrs[i].text = ((uint)att).ToString();
                }
            }
            // Bless labels show while browsing the current level or a lower one, and hide while
            // previewing the next one.
            for (int i = 0; i < lab_LinShis.Length; i++)
            {
                if (shenbingindex < shenbinginfo.lvl)
                {
                    NGUITools.SetActive(lab_LinShis[i], true);
                }
                else
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            // Same earned-share formula as the advance-result handler, applied to the cached info
            // and using the ShenBingView_800 text.
            SysWeaponAadvance data = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenbinginfo.lvl);
            float star10_value = data.bless_value[shenbinginfo.star - 1];
            uint[][] att2 = data.att[shenbinginfo.star - 1];
            uint[][] lastatt = null;
            if (shenbinginfo.star == 1 && shenbinginfo.lvl > 1)
            {
                SysWeaponAadvance lastdata = BaseDataMgr.instance.GetDataById<SysWeaponAadvance>((uint)shenbinginfo.lvl - 1);
                lastatt = lastdata.att[lastdata.att.Length - 1];
            }
            else if (shenbinginfo.star > 1)
            {
                lastatt = data.att[shenbinginfo.star - 2];
            }
            if (lastatt != null)
            {
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    lab_LinShis[i].text = string.Format(global::LanguageManager.GetWord("ShenBingView_800"), (uint)(shenbinginfo.bless / star10_value * (att2[i][1] - lastatt[i][1])));
                }
            }
            else
            {
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    lab_LinShis[i].text = string.Format(global::LanguageManager.GetWord("ShenBingView_800"), (uint)(shenbinginfo.bless / star10_value * att2[i][1]));
                }
            }

            // Fighting power comes from ShenBingAdvancetipsMode.AllAttr, not from the row values
            // computed above.
            float realatt = (float)GoodsConst.CalcFightPoint(ShenBingAdvancetipsMode.AllAttr(), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
            zhanlivalue.text = ((int)realatt).ToString();
        }



        /// <summary>
        /// 进阶奖励
        /// </summary>
        private void JiangLi()
        {
            int[][] rewards = shenbingnow.rewards;
            for (int i = 0; i < rewards.Length; i++)
            {
                int[] reward = rewards[i];
                ItemContainer con = adjianglis[i].AddMissingComponent<ItemContainer>();
                con.initContainer();
                con.setGoods((uint)reward[0], 0, true, 0);
                con.labelNumber.text = reward[1].ToString();
                con.SetBind(0);
                con.updateGoodsSprite();
            }
        }

        /// <summary>
        /// 技能
        /// </summary>
        private void Skill()
        {
            List<PKeyValue> kv = new List<PKeyValue>();
            if (noShenBingInfo)
            {
                for (int i = 0; i < shenbingnow.skill.Length; i++)
                {
                    PKeyValue keyvalue = new PKeyValue();
                    keyvalue.key = (uint)i + 1;
                    keyvalue.val = (uint)shenbingnow.skill[i];
                    kv.Add(keyvalue);
                }
            }
            else
            {
                kv = Singleton<ShenBingMode>.Instance.ShenBinginfo.skillList;
            }
           

            for (int i = 0; i < kv.Count; i++)
            {
                PKeyValue item = kv[i];
                SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(item.val);

                GameObject go = skillitems[i];
                UISprite sp = NGUITools.FindInChild<UISprite>(skillitems[i], "icon");
                UISprite tips = NGUITools.FindInChild<UISprite>(skillitems[i], "uptips");
                sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                sp.spriteName = skill.icon.ToString();
                sp.width = 60;
                sp.height = 60;
                NGUITools.SetActive(tips, false);

                if (skill.skill_lvl > 0)
                {
                    sp.IsGray = false;
                }
                else
                {
                    sp.IsGray = true;
                }

                if (!noShenBingInfo)
                {
                    if (skill != null && skill.goods_need.Length > 0)
                    {
                        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skill.goods_need[0]) >= skill.goods_need[1])
                        {
                            NGUITools.SetActive(tips, true);
                        }
                    }
                }


                go.name = item.val.ToString();

                go.GetComponent<Button>().onClick = OnSkillClick;
            }
        }

        /// <summary>
        /// The skill id is parsed from the slot's name, and its key is found by matching that id in
        /// the mode's skill list.
        /// </summary>
        private void OnSkillClick(GameObject go)
        {
            if (noShenBingInfo)
            {
                return;
            }
            uint skillid = uint.Parse(go.name);
            Singleton<ShenBingSkillTipsView>.Instance.OpenView(skillid, (int)Singleton<ShenBingMode>.Instance.ShenBinginfo.skillList.Find(o => o.val == skillid).key);
        }

        public bool TrumpEquipTip()
        {
            if (trumpEquipTip1 || trumpEquipTip2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 装备
        /// </summary>
        private void Equip()
        {
            List<PGoods> pgs = Singleton<ShenBingMode>.Instance.ShenBingEquipList;
            for (int i = 0; i < equipitems.Count; i++)
            {
                PGoods pgoods = null;
                for (int j = 0; j < pgs.Count; j++)
                {
                    if (i + 1 == pgs[j].pos)
                    {
                        pgoods = pgs[j];
                    }
                }
                ItemContainer con = equipitems[i].AddMissingComponent<ItemContainer>().initContainer();
                if (pgoods != null)
                {
                    con.setGoods(pgoods.goodsId, 0, true, 0);
                    con.GoodsInfo = pgoods;
                    trumpEquipTip1 = trumpEquipCompare((byte)(i + 1), pgoods);
                    NGUITools.FindChild(con.gameObject, "melmeza").SetActive(trumpEquipTip1);
                }
                else
                {
                    con.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true, 0);
                    if (noShenBingInfo)
                    {
                        NGUITools.FindChild(con.gameObject, "melmeza").SetActive(false);
                    }
                    else
                    {
                        trumpEquipTip2 = trumpEquipInGoods((byte)(i + 1));
                        NGUITools.FindChild(con.gameObject, "melmeza").SetActive(trumpEquipTip2);
                    }
                }
                con.setTipsActive(false);
                con.SetBind(0);
                con.updateGoodsSprite();

                con.gameObject.name = (i + 1).ToString();

                con.onClick = OnEquipClick;
                con.buttonType = Button.ButtonType.ButtonM;

            }
        }

        /// <summary>
        /// True when the bag holds any weapon-equipment piece for this slot whose required level is
        /// at most the current level.
        /// </summary>
        private bool trumpEquipInGoods(byte pos)
        {
            List<PGoods> pgs = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.ShenBingEquip, pos);
            if (pgs.Count == 0)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < pgs.Count; i++)
                {
                    if (BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId).lvl <= shenbingnow.level)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when a bag piece for the slot scores higher in getAtt than the equipped one and its
        /// required level is at most the current level.
        /// </summary>
        private bool trumpEquipCompare(byte pos, PGoods pg)
        {
            List<PGoods> pgs = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.ShenBingEquip, pos);
            if (pgs.Count != 0)
            {
                for (int i = 0; i < pgs.Count; i++)
                {
                    if (getAtt(pgs[i]) > getAtt(pg) && BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId).lvl <= shenbingnow.level)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The score is the first non-zero of hp, def_m and def_p, else extra_attr[0][2], plus 20%
        /// of that per star. For example, hp 100 with star 2 gives 100 + 100 * 0.2 * 2 = 140.
        /// </summary>
        private double getAtt(PGoods goods)
        {
            double value = 0;
            SysEquipVo goodsDt = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (goodsDt != null)
            {
                if (goodsDt.hp != 0)
                    value = goodsDt.hp;
                else if (goodsDt.def_m != 0)
                    value = goodsDt.def_m;
                else if (goodsDt.def_p != 0)
                    value = goodsDt.def_p;
                else
                    value = goodsDt.extra_attr[0][2];
            }
            if (goods.star >= 1)
            {
                value += (value * 0.2 * goods.star);
            }
            return value;
        }

        /// <summary>
        /// The slot number comes from the container name set in Equip; it selects the idList entry
        /// and is passed on to the choice view.
        /// </summary>
        private void OnEquipClick(GameObject obj)
        {
            if (noShenBingInfo)
            {
                return;
            }
            Singleton<ChoiceequipView>.Instance.OpenView(byte.Parse(obj.name), AdvancetipsView.Tipstype.ShenBing, idList[byte.Parse(obj.name) - 1]);
        }

        /// <summary>
        /// 进阶相关
        /// </summary>
        private void ZfValue()
        {
            starGrid.cellWidth = 30;
            for (int i = 0; i < stars.Length; i++)
            {
                NGUITools.SetActive(stars[i], (i < shenbingnow.level_2 - 1));
            }
            starGrid.Reposition();
            if (shenbingnow.clear && shenbinginfo.bless == 0)
            {
                valuetext.text = string.Format("[f51d00]{0}[-]", global::LanguageManager.GetWord("ShenBingView_900"));
            }
            else if (!shenbingnow.clear)
            {
               
                valuetext.text = string.Format("[9D7354]{0}[-]", global::LanguageManager.GetWord("ShenBingView_1000"));
            }
            UpdateStar((int)shenbinginfo.star);
            slider.value = (float)shenbinginfo.bless / shenbingnow.bless_value[shenbinginfo.star - 1];
            txt.text = shenbinginfo.bless.ToString();
            UpdateGoodsNum();

             

        }

        /// <summary>
        /// A single advance: with enough items it sends request2(false). When short, auto-buy opens
        /// the mall purchase prompt, whose confirm sends request2(true); without auto-buy the
        /// where-to-get guide opens instead.
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            atuojj = false;
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)shenbingnow.goods[0]);
            if (num < shenbingnow.goods[1])
            {
                if (autobuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView((uint)shenbingnow.goods[0], "ShenBingAdvanced", true, delegate ()
                    {
                        Singleton<ShenBingControl>.Instance.request2(true);
                    });
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)shenbingnow.goods[0]);
                }
            }
            else
            {
                Singleton<ShenBingControl>.Instance.request2(false);
            }
        }

        /// <summary>
        /// obj is non-null for a user click and null when DataUpdated re-enters after a result.
        /// Only a click that is short without auto-buy opens the guide. The first pass of a run
        /// switches the buttons to stop mode, and each pass with enough items sends
        /// request2(false), whose result comes back as UPDATE_CODE_2 and calls this again.
        /// </summary>
        private void OnATJJClick(GameObject obj)
        {
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)shenbingnow.goods[0]);
            if (obj!=null&&num < shenbingnow.goods[1] && !autobuy.value)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)shenbingnow.goods[0]);
                return;
            }
            if (buttonac)
            {
                atuojj = true;
                UpdateButton();
                buttonac = false;
            }
            // When the last result reached a new level, the run ends and full info is requested;
            // the buttons come back when ShenBingNow sees the new level and calls OnStopClick.
            if (Singleton<ShenBingMode>.Instance.jinjiemsg != null && Singleton<ShenBingMode>.Instance.jinjiemsg.lvl != jinjiechenggong && Singleton<ShenBingMode>.Instance.jinjiemsg.lvl != 0)
            {
                atuojj = false;
                Singleton<ShenBingControl>.Instance.request1();
                return;
            }
            if (num < shenbingnow.goods[1])
            {
                // When short during a run, auto-buy shows this view's own prompt, whose cancel
                // stops the run; without auto-buy the run stops at once.
                if (autobuy.value)
                {
                    ShowAutoBuyView((uint)shenbingnow.goods[0], "ShenBingAdvanced", true, delegate ()
                    {
                        Singleton<ShenBingControl>.Instance.request2(true);
                    }, delegate ()
                    {
                        OnStopClick(null);
                    });
                }
                else
                {
                    OnStopClick(null);
                }
            }
            else
            {
                Singleton<ShenBingControl>.Instance.request2(false);
            }
        }

        private void UpdateButton()
        {
            btn_stop.SetActive(atuojj);
            btn_up.SetActive(!atuojj);
            btn_upauto.SetActive(!atuojj);
        }

        /// <summary>
        /// Ends auto-advance, restores the manual buttons, and lets the next auto-advance click
        /// switch the buttons again.
        /// </summary>
        private void OnStopClick(GameObject obj)
        {
            atuojj = false;
            btn_stop.SetActive(false);
            btn_up.SetActive(true);
            btn_upauto.SetActive(true);
            buttonac = true;
        }

        /// <summary>
        /// The price comes from the limit-goods entry in list 5, or list 1 when it is missing. The
        /// useBindDiamond argument is replaced by whether the player has any bound diamonds, which
        /// picks the message text. okFun runs on confirm and cancelFun on cancel.
        /// </summary>
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            string itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (goods == null)
            {
                goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            useBindDiamond = MeVo.instance.bindingDiamond > 0;
            string confirmMsg = null;
            if (useBindDiamond)
            {
                confirmMsg = string.Format(global::LanguageManager.GetWord("MallMode_300"), itemName, goods.price);
            }
            else
            {
                confirmMsg = string.Format(global::LanguageManager.GetWord("MallMode_200"), itemName, goods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(confirmMsg, confirmCommand, okFun, global::LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, global::LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// If the model shows the weapon already worn, it sends request9(0); otherwise it sends the
        /// browsed level (index + 1), the same number initWeaponGrid gives to the model.
        /// </summary>
        private void onEquipClick(GameObject go)
        {
            uint wenpenid = RoleModel.GetVo().WeaponId;
            if (wenpenid == MeVo.instance.WeaponId)
            {
                Singleton<ShenBingControl>.Instance.request9(0);
            }
            else
            {
                Singleton<ShenBingControl>.Instance.request9(((byte)(shenbingindex + 1)));
            }
        }

        #region 模型
        /// <summary>
        /// The model is created only once per view lifetime; destoryModel clears it so the next
        /// open builds it again.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new Com.Game.Module.Role.RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
                    MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, MeVo.instance.WingStar,
                    new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1, true);
            }
        }

        /// <summary>
        /// The load callback can arrive after the view's object is gone, so it returns early in
        /// that case before touching widgets.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
                return;
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }

        private void SetModel()
        {
            if (RoleModel != null)
            {
                if (RoleModel.GoBase != null)
                {
                    // The turn angle depends on job: 180 for job 1, 175 for job 2, 150 for job 3,
                    // and 180 for any other job.
                    float angle = 180;
                    switch (MeVo.instance.job)
                    {

                        case 1:
                            angle = 180;
                            break;
                        case 3:
                            angle = 150;
                            break;
                        case 2:
                            angle = 175;

                            break;
                    }
                    RoleModel.GoBase.transform.parent = modelContainer.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = Vector3.zero;
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
                    // Moves the model onto the "Mode" layer, plays the "idel" action, and keeps a
                    // disabled BoxCollider on the cloth object.
                    NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                    RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                    if (RoleModel.GoCloth.GetComponent<BoxCollider>() == null)
                        RoleModel.GoCloth.AddComponent<BoxCollider>();
                    RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        #endregion

        #region 切换神杖
        /// <summary>
        /// The browsed level number (index + 1) is passed as the weapon id to show on the model.
        /// </summary>
        private void initWeaponGrid()
        {
            ChangeWeapon((uint)(shenbingindex + 1));
        }
        /// <summary>
        /// 更换神杖
        /// </summary>
        /// <param name="WeaponId"></param>
        public void ChangeWeapon(uint WeaponId)
        {
            if (RoleModel != null)
            {
                RoleModel.ChangeWeapon(WeaponId, 0, false);
            }
            setEquipBtn();
        }
        #endregion

        /// <summary>
        /// Before activation the button hides. When the model shows the worn weapon the button
        /// takes the ShenBingView_1300 text; when the next level is being previewed it hides;
        /// otherwise it takes the ShenBingView_1400 text. It returns without change while the model
        /// has no data.
        /// </summary>
        private void setEquipBtn()
        {
            if (noShenBingInfo)
            {
                btn_equip.SetActive(false);
                return;
            }
            if (RoleModel == null || RoleModel.GetVo() == null)
                return;
            uint wenpenid = RoleModel.GetVo().WeaponId;
            if (wenpenid == MeVo.instance.WeaponId)
            {
                btn_equip.SetActive(true);
                btn_equip.label.text = global::LanguageManager.GetWord("ShenBingView_1300");
            }
            else
            {
                if (shenbingindex == shenbinginfo.lvl)
                {
                    btn_equip.SetActive(false);
                }
                else
                {
                    btn_equip.SetActive(true);
                    btn_equip.label.text = global::LanguageManager.GetWord("ShenBingView_1400");
                }

            }
        }

        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// Stops auto-advance and clears the preview markers. If this level resets bless and some
        /// bless remains, it opens the bless warning, taking the expiry from the cached info first
        /// and from the last advance result otherwise.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            OnStopClick(null);
            foreach (var item in attrgridsprites)
            {
                NGUITools.SetActive(item, false);
            }
            foreach (var item in attrgridlsattrs)
            {
                NGUITools.SetActive(item, false);
            }

            if (shenbingnow != null && shenbingnow.clear && shenbinginfo.bless != 0)
            {
                uint blessExpire = 0;
                if (shenbinginfo.blessExpire != 0)
                {
                    blessExpire = shenbinginfo.blessExpire;
                }
                else if (Singleton<ShenBingMode>.Instance.jinjiemsg != null && Singleton<ShenBingMode>.Instance.jinjiemsg.blessExpire != 0)
                {
                    blessExpire = Singleton<ShenBingMode>.Instance.jinjiemsg.blessExpire;
                }
                // The cap is indexed by ShenBingMode's current star, not by the cached
                // shenbinginfo star.
                Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)shenbinginfo.bless, shenbingnow.bless_value[Singleton<ShenBingMode>.Instance.ShenBinginfo.star - 1], blessExpire, AdvancetipsView.Tipstype.ShenBing);
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// The model is disposed before the base clear so that a later open creates a new one.
        /// </summary>
        public override void Clear()
        {
            destoryModel();
            base.Clear();
        }

        /// <summary>
        /// Stepping back from the next-level preview (index at or above the level) hides the
        /// preview markers and shows the bless labels again if any bless exists. The index then
        /// drops by one, clamped at 0; for example, level 3 previewing index 3 moves to index 2,
        /// which shows level 3.
        /// </summary>
        private void OnLeftthingClick(GameObject obj)
        {
            if (shenbingindex >= shenbinginfo.lvl)
            {
                foreach (var item in attrgridsprites)
                {
                    NGUITools.SetActive(item, false);
                }
                foreach (var item in attrgridlsattrs)
                {
                    NGUITools.SetActive(item, false);
                }
                if ((Singleton<ShenBingMode>.Instance.jinjiemsg != null && Singleton<ShenBingMode>.Instance.jinjiemsg.bless != 0) || shenbinginfo.bless != 0)
                {
                    for (int i = 0; i < lab_LinShis.Length; i++)
                    {
                        NGUITools.SetActive(lab_LinShis[i], true);

                    }
                }
            }
            shenbingindex--;

            if (shenbingindex <= 0)
            {
                curSeclectGoodsId = shenbingIdList[0];
                shenbingindex = 0;
            }
            else
            {
                curSeclectGoodsId = shenbingIdList[shenbingindex];
            }
            // The name label is redrawn from the config row for the browsed level before the model
            // changes weapon.
            SysWeaponAadvance woods = (SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[(uint)shenbingindex + 1];
            string format = GoodsConst.ConvertColorFormat(woods.color);
            shenbingjieshu.text = string.Format(format, woods.name[MeVo.instance.job - 1]);

            initWeaponGrid();
        }

        /// <summary>
        /// Steps forward one level. Reaching or passing the current level clamps the index to that
        /// level, draws the next level's preview values, and hides the bless labels. This needs a
        /// ShenBingDic entry for lvl + 1, and Update hides the right button at the last index and
        /// at the preview index.
        /// </summary>
        private void OnRightthingClick(GameObject obj)
        {
            shenbingindex++;
            if (shenbingindex >= shenbinginfo.lvl)
            {
                shenbingindex = (int)shenbinginfo.lvl;
                curSeclectGoodsId = shenbingIdList[(int)shenbinginfo.lvl];

                ShenBingLSAttr((SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[(uint)shenbingindex + 1]);


                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            else
            {
                curSeclectGoodsId = shenbingIdList[shenbingindex];
            }
            SysWeaponAadvance woods = (SysWeaponAadvance)Singleton<ShenBingMode>.Instance.ShenBingDic[(uint)shenbingindex + 1];
            string format = GoodsConst.ConvertColorFormat(woods.color);
            shenbingjieshu.text = string.Format(format, woods.name[MeVo.instance.job - 1]);
            initWeaponGrid();
        }

        /// <summary>
        /// Builds next-level preview values for star 1 of that level. It adds the talent and growth
        /// share to the first four rows, every owned skill's value with the same key, and the value
        /// of the level's skill[1] to every row, which requires at least two skill entries when the
        /// list is not empty. It then adds one equipment stat per row.
        /// </summary>
        private void ShenBingLSAttr(SysWeaponAadvance lsshenbing)
        {
            PKeyValue[] attrs = Singleton<ShenBingMode>.Instance.GetShenBingGrowAttrs((uint)lsshenbing.level)[0];
            for (int i = 0; i < attrs.Length; i++)
            {
                float att = (float)attrs[i].val;
                if (i < 4)
                {
                    att += ((long)shenbinginfo.talent * (goodszizhiindex[i][1])) + ((float)shenbinginfo.grow * (goodsgrowindex[0] / (float)10000) * (float)shenbinginfo.talent * (goodszizhiindex[i][1]));
                }
                for (int j = 0; j < shenbinginfo.skillList.Count; j++)
                {
                    SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(shenbinginfo.skillList[j].val);
                    if (skill.key == (long)attrs[i].key)
                    {
                        att += skill.value;
                    }
                }
                if (lsshenbing.skill.Length > 0)
                {
                    SysSkillBaseVo item = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)lsshenbing.skill[1]);
                    att += item.value;
                }
                NGUITools.SetActive(attrgridsprites[i], true);
                NGUITools.SetActive(attrgridlsattrs[i], true);
                // Row 0 adds slot 4's att_p_max, row 1 slot 3's def_p, row 2 slot 2's def_m and
                // row 3 slot 1's hp, each raised by 20% per star; for example, hp 500 at star 1
                // adds 600.
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < Singleton<ShenBingMode>.Instance.ShenBingEquipList.Count; j++)
                        {
                            if (Singleton<ShenBingMode>.Instance.ShenBingEquipList[j].pos == 4)
                            {
                                PGoods pg = Singleton<ShenBingMode>.Instance.ShenBingEquipList[j];
                                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                                att += (float)(vo.att_p_max + (pg.star * (vo.att_p_max * 0.2)));
                            }
                        }

                        break;
                    case 1:
                        for (int j = 0; j < Singleton<ShenBingMode>.Instance.ShenBingEquipList.Count; j++)
                        {
                            if (Singleton<ShenBingMode>.Instance.ShenBingEquipList[j].pos == 3)
                            {
                                PGoods pg = Singleton<ShenBingMode>.Instance.ShenBingEquipList[j];
                                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                                att += (float)(vo.def_p + (pg.star * (vo.def_p * 0.2)));
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Singleton<ShenBingMode>.Instance.ShenBingEquipList.Count; j++)
                        {
                            if (Singleton<ShenBingMode>.Instance.ShenBingEquipList[j].pos == 2)
                            {
                                PGoods pg = Singleton<ShenBingMode>.Instance.ShenBingEquipList[j];
                                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                                att += (float)(vo.def_m + (pg.star * (vo.def_m * 0.2)));
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Singleton<ShenBingMode>.Instance.ShenBingEquipList.Count; j++)
                        {
                            if (Singleton<ShenBingMode>.Instance.ShenBingEquipList[j].pos == 1)
                            {
                                PGoods pg = Singleton<ShenBingMode>.Instance.ShenBingEquipList[j];
                                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                                att += (float)(vo.hp + (pg.star * (vo.hp * 0.2)));
                            }
                        }
                        break;
                }
                // Rows after the fourth are shown as percentages of value / 100, so 250 shows as
                // "2.5%".
                if (i > 3)
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", (att / 100) + "%");
                }
                else
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", att);
                }

            }
        }

       

        /// <summary>
        /// Refreshes the bless countdown at most once per real second, and only while bless resets
        /// at this level, bless is non-zero and the expiry has not passed.
        /// </summary>
        public override void Update()
        {
            if (shenbingnow != null && shenbingnow.clear && Singleton<ShenBingMode>.Instance.ShenBinginfo != null && Singleton<ShenBingMode>.Instance.ShenBinginfo.bless != 0 && Singleton<ShenBingMode>.Instance.ShenBinginfo.blessExpire >= ServerTime.Instance.Timestamp && Time.realtimeSinceStartup - lastUpdateDownCountTime >= 1 && valuetext != null)
            {
                valuetext.text = GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }

            // The arrows follow the browsed index: the left one hides at index 0, and the right
            // one hides at the last config index or at the next-level preview.
            if (!noShenBingInfo)
            {
                btnrightthing.SetActive(true);
                btnleftthing.SetActive(true);
                if (shenbingindex == 0)
                {
                    btnleftthing.SetActive(false);
                }
                else if (shenbingindex == ADVANCE_MAX_LVL - 1)
                {
                    btnrightthing.SetActive(false);
                }
                else if (shenbingindex == shenbinginfo.lvl)
                {
                    btnrightthing.SetActive(false);
                }

            }
            // Before activation the activation label is refreshed once per server second. It shows
            // the cost or the free text only when DancerMode has an advance level above 0;
            // otherwise it shows the ShenBingView_2100 text with no icon.
            if (Singleton<ShenBingMode>.Instance.ShenBinginfo.lvl == 0 && ServerTime.Instance.Timestamp - interval_time >= 1)
            {
                interval_time = ServerTime.Instance.Timestamp;
                if (Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo != null && Singleton<DancerMode>.Instance.m_CurDancerAdvanceInfo.lvl > 0)
                {
                    Singleton<ShenBingMode>.Instance.UpdateWeaponActiveTime(Singleton<ShenBingMode>.Instance.Activetime);
                    if (!Singleton<ShenBingMode>.Instance.isFree)
                    {
                        NGUITools.SetActive(btn_FirstDayIcon, true);
                        btn_FirstDayLabel.text = string.Format(global::LanguageManager.GetWord("ShenBingView_1600"), firstdaydiamcost);
                    }
                    else
                    {
                        NGUITools.SetActive(btn_FirstDayIcon, false);
                        btn_FirstDayLabel.text = global::LanguageManager.GetWord("ShenBingView_1700");
                    }
                }
                else
                {
                    NGUITools.SetActive(btn_FirstDayIcon, false);
                    btn_FirstDayLabel.text = global::LanguageManager.GetWord("ShenBingView_2100");
                }
            }
            base.Update();
        }

        /// <summary>
        /// 返回祝福值到期倒计时的字符串
        /// </summary>
        /// <returns></returns>
        public string GetDownCountStr()
        {
            int countOldSeconds = (int)Singleton<ShenBingMode>.Instance.ShenBinginfo.blessExpire - ServerTime.Instance.Timestamp;
            if (countOldSeconds > 86400)
            {
                if (shenbingnow.clear)
                {
                    return string.Format("[f51d00]{0}[-]", global::LanguageManager.GetWord("ShenBingView_900"));
                }
                else if (!shenbingnow.clear)
                {
                    return string.Format("[9D7354]{0}[-]", global::LanguageManager.GetWord("ShenBingView_1000"));
                }
            }
            if (countOldSeconds < 0)
            {
                countOldSeconds = 0;
            }
            string hhmmss = TimeUtil.GetTimeHhmmss(countOldSeconds);
            if (countOldSeconds == 0)
            {
                if (shenbingnow.clear)
                {
                    return string.Format("[f51d00]{0}[-]", global::LanguageManager.GetWord("ShenBingView_900"));
                }
                else if (!shenbingnow.clear)
                {
                    return string.Format("[9D7354]{0}[-]", global::LanguageManager.GetWord("ShenBingView_1000"));
                }
            }
            return string.Format(global::LanguageManager.GetWord("ShenBingView_1500"), hhmmss);
        }

        /// <summary>
        /// Opens the talent tips with the current level's aptitude_max data.
        /// </summary>
        private void OnaptitudeClick(GameObject obj)
        {
            Singleton<ShenBingTalentTipsView>.Instance.OpenView(shenbingnow.aptitude_max);
        }

        /// <summary>
        /// Opens the growth tips with the level's grow_max data and its aptitude item id.
        /// </summary>
        private void OngrowupClick(GameObject obj)
        {
            Singleton<ShenBingGrowupTipsView>.Instance.OpenView(shenbingnow.grow_max, shenbingnow.aptitude_max[0]);
        }

        /// <summary>
        /// Returns the bag's weapon-equipment pieces for one slot position from GoodsMode.
        /// </summary>
        public List<PGoods> GetEquip(byte pos)
        {
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.ShenBingEquip, pos);
        }

        private void onItemRelease(GameObject go, object data)
        {
            Singleton<WingEquipView>.Instance.CloseView();
        }
        /// <summary>
        /// Opens the wing equipment view for the pressed item only when the press carries item
        /// data.
        /// </summary>
        private void onItemRepeatePress(GameObject go, object data)
        {
            if(data!=null)
            {
                PGoods good = (PGoods)data;
                Singleton<WingEquipView>.Instance.OpenView(good,false);
            }
        }
    }
}
