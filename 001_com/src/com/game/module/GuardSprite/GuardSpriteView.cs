/*
 * Shows the guard sprite panel: a turnable model of the browsed tier, its name and tier label,
 * attribute rows, skill and equipment slots, and the advance area with the bless slider, material
 * cost, reward slots and single or repeated advance buttons. Data is read from the GuardSpriteMode
 * singleton. Requests go out through GuardSpriteControl, and replies come back through
 * DataUpdated, which picks the sections to redraw from the update code. guardinfo and guardnow
 * hold the owned state and its config row. guardindex is the tier the arrows browse. While atuojj
 * is true, every advance reply starts another attempt until the loop is stopped. Init must run
 * first because every later method uses the lists it builds.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.vo;
using com.game.module.effect;

namespace com.game.module.GuardSprite
{
    class GuardSpriteView : BaseView<GuardSpriteView>
    {
        private static ClickCallback eft;
        private UIToggle ckb_advanced, ckb_awaken, ckb_change;
        private UISprite hhhd_advanced, hhhd_awaken, hhhd_change;
        /// <summary>
        /// Child named "tips" under the aptitude button; UpdateTips shows it only when
        /// GuardSpriteMode.CheckAptitudeTips returns true.
        /// </summary>
        private GameObject go_aptitudeTips;
        private GameObject go_growupTips;
     
        /// <summary>
        /// Hidden on open and after Init; only setEquipBtn shows it, and a click sends request9
        /// with the browsed tier as a 1-based number.
        /// </summary>
        private Button btn_equip;
		
		private Button btnGotoGet;
        
        #region 左边
        /// <summary>
        /// Left and right arrows that step guardindex through tiers; Update hides each one at the
        /// end of its range.
        /// </summary>
        private Button btnleftthing, btnrightthing;
        private Button btnaptitude, btngrowup;
        /// <summary>
        /// The children of both grids are captured once in Init, and Skill and Equip index them
        /// directly, so each grid needs at least as many children as the entries drawn into it.
        /// </summary>
        private UIGrid skillgrid;
        private UIGrid equipgrid;
        private UILabel txtNone;
        #endregion
        #region 右边
        private Button btnProperty, btnCloset;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        /// <summary>
        /// The model currently shown; loadRoleMode disposes it before making a new one, and
        /// destoryModel disposes and clears it.
        /// </summary>
        private GuardDisplay guardDisplay;
        private GameObject modelContainer;
        private GameObject gridItemBase;
        private GameObject guardListGo;
        private GameObject noneObj;
        private UILabel guardjieshu;
        private UILabel guardname;
        private UILabel zhanlivalue;
        private UIGrid attrgrid;
        private GameObject advancejl1;
        private GameObject advancejl2;
        private UILabel valuetext;
        private UILabel usetext;
        private UILabel txt;
        /// <summary>
        /// Shows bless as a fraction of guardnow.bless_value.
        /// </summary>
        private UISlider slider;
        /// <summary>
        /// When on, a material shortage leads to a purchase confirmation instead of the guide view.
        /// </summary>
        private UIToggle autobuy;//开启自动手动
        /// <summary>
        /// btn_stop is shown only while the repeated advance runs; btn_up and btn_upauto are hidden
        /// for that time, and OnStopClick swaps them back.
        /// </summary>
        private Button btn_up, btn_upauto, btn_stop;

        /// <summary>
        /// The two reward slots, in the order added in Init; JiangLi indexes this by reward
        /// position, so guardnow.rewards may hold at most two entries.
        /// </summary>
        private List<GameObject> adjianglis;
        private List<GameObject> skillitems;
        private List<GameObject> equipitems;
        private GameObject none;
        private GameObject advancejiangli;
        private GameObject advance;
        private UISprite fengxian;
        /// <summary>
        /// up and lsnum are the attack row's own "up" sprite and "linshinum" label, separate from
        /// the per-row "Sprite" and "addnum" objects kept in attrgridsprites and attrgridlsattrs;
        /// they show the current bless.
        /// </summary>
        private UISprite up;
        private UILabel lsnum;
        #endregion

        /// <summary>
        /// 当前选中的守护精灵ID
        /// </summary>
        public uint curSeclectGoodsId = 0;
        /// <summary>
        /// Indexed by guardindex to set curSeclectGoodsId, so it must hold more entries than the
        /// highest owned level; GuardNow reloads it from the mode after a level change.
        /// </summary>
        private List<uint> guardIdList;
        /// <summary>
        /// 第几阶
        /// </summary>
        private int guardindex;
        /// <summary>
        /// OpenView clears this; CloseView, when it is true and a bless is pending, opens the
        /// wish-value tip and clears it again.
        /// </summary>
        public bool Controltanview = false;
        /// <summary>
        /// Four parallel lists with one entry per attrgrid child, so index i in each list belongs
        /// to attribute row i: name label, current value, arrow sprite and preview value.
        /// </summary>
        private List<UILabel> attrnames;
        private List<UILabel> attrgridattrs;
        private List<UISprite> attrgridsprites;
        private List<UILabel> attrgridlsattrs;
        /// <summary>
        /// The owned level seen by the last GuardNow; a jinjiemsg.lvl that is nonzero and different
        /// from this means an advance raised the level.
        /// </summary>
        private int jinjiechenggong;
        /// <summary>
        /// Starts as an empty message; GuardNow replaces it with the mode's guardinfo.
        /// </summary>
        private GuardInfoMsg_63_1 guardinfo = new GuardInfoMsg_63_1();
        /// <summary>
        /// Config row for the owned level, keyed by guardinfo.lvl; null until the first GuardNow,
        /// which is why Update and CloseView test it.
        /// </summary>
        private SysGuardAdvance guardnow;
        /// <summary>
        /// Growth attributes of the owned level; row i of this list is drawn into attribute row i
        /// by GuardAttr.
        /// </summary>
        private List<PKeyValue> Guardattrvalue;
        /// <summary>
        /// Parsed from the attr text of the item aptitude_max[0]; GuardAttr uses [i][1] as the
        /// per-talent amount for rows 0 to 3.
        /// </summary>
        private int[][] goodszizhiindex;
        /// <summary>
        /// Parsed from the attr text of the item grow_max[0]; element 0 is divided by 10000 in
        /// GuardAttr, so 500 means a rate of 0.05.
        /// </summary>
        private int[] goodsgrowindex;
        private byte equippos;

        /// <summary>
        /// True during the repeated advance; DataUpdated then answers each advance reply with
        /// another OnATJJClick, and GuardNow leaves guardindex alone so the browsed tier does not
        /// jump.
        /// </summary>
        private bool atuojj = false;
        /// <summary>
        /// True while the buttons are in their idle state; only the first OnATJJClick of a run
        /// swaps the buttons and sets atuojj, and the repeat calls from DataUpdated skip that step.
        /// </summary>
        private bool buttonac = true;

        /// <summary>
        /// Real time of the last countdown redraw; starting at -1 lets the first Update redraw
        /// almost at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Zero-padding prefixes filled on each GetDownCountStr call; null means no padding.
        /// </summary>
        private string str1;
        private string str2;
        private string str3;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 114;
            }
        }

        /// <summary>
        /// 获取界面是否已经销毁
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves every child by its path under the view root, wires the click handlers and
        /// builds the attribute row lists. It has to finish before any DataUpdated or GuardNow
        /// call, because those index the lists and labels set here.
        /// </summary>
        protected override void Init()
        {
            this.adjianglis = new List<GameObject>();
            this.skillitems = new List<GameObject>();
            this.equipitems = new List<GameObject>();
            guardListGo = FindChild("list");
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");

            btn_equip = FindInChild<Button>("left/btn_equip");
            btn_equip.label.text = LanguageManager.GetWord("GuardSpriteView_700");
            btn_equip.SetActive(false);
            btn_equip.onClick = onEquipClick;

            btnleftthing = FindInChild<Button>("left/btn_leftthing");
            btnleftthing.onClick = OnLeftthingClick;
            btnrightthing = FindInChild<Button>("left/btn_rightthing");
            btnrightthing.onClick = OnRightthingClick;

            btnaptitude = FindInChild<Button>("left/aptitude");
            go_aptitudeTips = NGUITools.FindChild(btnaptitude.gameObject, "tips");
            btnaptitude.onClick = OnaptitudeClick;

            btngrowup = FindInChild<Button>("left/growup");
            btngrowup.onClick = OngrowupClick;
            go_growupTips = NGUITools.FindChild(btngrowup.gameObject, "tips");

            skillgrid = FindInChild<UIGrid>("left/skill/Grid");
            skillitems = NGUITools.GetChildren(skillgrid.gameObject);
            equipgrid = FindInChild<UIGrid>("left/equip/Grid");
            equipitems = NGUITools.GetChildren(equipgrid.gameObject);
            
            // Takes the mode's list as it is now; GuardNow later reloads it when the level
            // changes.
            guardIdList = Singleton<GuardSpriteMode>.Instance.GuardAdvancedIdList;
            guardjieshu = FindInChild<UILabel>("left/name/jieshu");
            guardname = FindInChild<UILabel>("left/name/name");
            zhanlivalue = FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            attrgrid = FindInChild<UIGrid>("advanced/new/attr/Grid");
            advancejl1=FindChild("advanced/new/advancejiangli/1");
            advancejl2 = FindChild("advanced/new/advancejiangli/2");
            adjianglis.Add(advancejl1);
            adjianglis.Add(advancejl2);
            valuetext = FindInChild<UILabel>("advanced/new/advance/Label");
            // Cleared here; ZfValue or the countdown in Update fills it later.
            valuetext.text =string.Empty;
            usetext = FindInChild<UILabel>("advanced/new/advance/use/Label");
            slider = FindInChild<UISlider>("advanced/new/advance/zhi");
            txt = FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            autobuy = FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
            btn_up.onClick = OnJJClick;
            btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
            btn_upauto.onClick = OnATJJClick;
            btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
            btn_stop.onClick = OnStopClick;
            btn_stop.SetActive(false);
            none = FindChild("advanced/new/none");
            advancejiangli = FindChild("advanced/new/advancejiangli");
            advance=FindChild("advanced/new/advance");
            fengxian = FindInChild<UISprite>("bg/fengexian");

            // The attack row's own marker objects, separate from the "Sprite" and "addnum"
            // children collected in the loop below.
            up = FindInChild<UISprite>("advanced/new/attr/Grid/attack/up");
            lsnum = FindInChild<UILabel>("advanced/new/attr/Grid/attack/linshinum");

            attrnames = new List<UILabel>();
            attrgridattrs = new List<UILabel>();
            attrgridsprites = new List<UISprite>();
            attrgridlsattrs = new List<UILabel>();
      
            // Each attrgrid child is one attribute row. The child's own UILabel is the name, "num"
            // is the value, and "Sprite" and "addnum" are the preview arrow and value, which start
            // hidden. The local up here hides the field of the same name, so the field is not
            // changed.
            for (var i = 0; i < attrgrid.transform.GetChildCount(); i++)
            {
                var child = attrgrid.transform.GetChild(i);
                attrnames.Add(child.GetComponent<UILabel>());
                var attrlable = NGUITools.FindInChild<UILabel>(child.gameObject, "num");
                var up = NGUITools.FindInChild<UISprite>(child.gameObject, "Sprite");
                NGUITools.SetActive(up, false);
                var lsattrlable = NGUITools.FindInChild<UILabel>(child.gameObject, "addnum");
                NGUITools.SetActive(lsattrlable, false);
                attrgridattrs.Add(attrlable);
                attrgridsprites.Add(up);
                attrgridlsattrs.Add(lsattrlable);
            }
				
        }

        #region 修改模块
        /// <summary>
        /// Resets the tip flag and the button state before the base open, so each session starts
        /// idle with no wish-value tip pending.
        /// </summary>
        public void OpenView()
        {
            Controltanview = false;
            buttonac = true;
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // Asks for fresh guard info. The model and equip slots below are drawn at once from
            // whatever the mode and guardindex already hold.
            Singleton<GuardSpriteControl>.Instance.request1();
            btn_equip.SetActive(false);
            loadRoleMode();
            Equip();
        }
        protected override void HandleBeforeCloseView()
        {

        }
        #endregion

        #region 处理数据更新
        /// <summary>
        /// 注册更新事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            // Both singletons feed the same handler; DataUpdated tells them apart by sender.
            Singleton<GuardSpriteMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 取消更新事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// 处理数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        public override void DataUpdated(object sender, int code)
        {
            // Dispatch on the update code. CODE_1 is a full refresh. CODE_2 is an advance reply
            // held in jinjiemsg. CODE_3 and CODE_4 refresh the talent and growth tips and ask for
            // info again. CODE_6 redraws skills and attributes. CODE_7 reruns GuardNow. CODE_8
            // redraws the material line. CODE_9 redraws the equip button. CODE_10 follows an
            // equipment choice, and CODE_12 redraws the equip slots. From GoodsMode, only a bag
            // change is handled, and it refreshes the tips.
            if (sender == Singleton<GuardSpriteMode>.Instance)
            {
                if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_1)
                {
                    GuardNow();
                    // GuardNow must run first, since it sets guardindex, which picks the model
                    // that initGuardGrid loads.
                    initGuardGrid();

                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_GUARD_STOPAUTO)
                {
                    // Ends a running repeated advance and restores the idle buttons.
                    OnStopClick(null);
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_2)
                {
                    // The repeat loop: each reply starts the next attempt at once. In single mode
                    // a changed, nonzero level means the advance succeeded, so full info is
                    // requested to redraw everything.
                    if (this.atuojj)
                    {
                        OnATJJClick(null);
                    }
                    else
                    {
                        if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.lvl != jinjiechenggong && Singleton<GuardSpriteMode>.Instance.jinjiemsg.lvl != 0)
                        {
                            this.atuojj = false;
                            Singleton<GuardSpriteControl>.Instance.request1();
                        }

                    }

                    // The attack bless markers stay hidden when the new bless is 0 or the arrows
                    // are on the preview tier, where the preview values use those rows. The label
                    // text is still updated so it is current when shown again.
                    if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless == 0 || guardindex == guardinfo.lvl)
                    {
                        NGUITools.SetActive(up, false);
                        NGUITools.SetActive(lsnum, false);
                        lsnum.text = string.Format(LanguageManager.GetWord("GuardSpriteView_800"), Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless);
                    }
                    else
                    {
                        NGUITools.SetActive(up, true);
                        NGUITools.SetActive(lsnum, true);
                        lsnum.text = string.Format(LanguageManager.GetWord("GuardSpriteView_900"), Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless);
                    }

                    // Uses the bless from the reply, not guardinfo, since the reply is newer;
                    // bless 150 with bless_value 600 gives 0.25.
                    slider.value = Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless / (float)guardnow.bless_value;
                    txt.text = Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless.ToString();
                    // goods[0] is the material item id and goods[1] the count used by one attempt.
                    // The bag is counted again because the attempt used some up.
                    var goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.guardnow.goods[0]);

                    SysItemVo sysitemvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.guardnow.goods[0]);
                    var str = GoodsConst.ConvertColorFormat(sysitemvo.color);
                    // The count text uses one of two language entries depending on the shortfall;
                    // holding 3 when 5 are needed takes the first.
                    if (goodsnum < this.guardnow.goods[1])
                    {
                        usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1000"), goodsnum.ToString());
                    }
                    else
                    {
                        usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1100"), goodsnum.ToString());
                    }


                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_3)
                {
                    Singleton<GuardTalentTipsView>.Instance.Update();
                    Singleton<GuardSpriteControl>.Instance.request1();
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_4)
                {
                    Singleton<GuardGrowupTipsView>.Instance.Update();
                    Singleton<GuardSpriteControl>.Instance.request1();
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_6)
                {
                    // Skills change the attribute totals, so both are redrawn; the skill tip
                    // refreshes only if it is open.
                    Skill();
                    GuardAttr();
                    if (Singleton<GuardSkillTipsView>.Instance.IsOpened)
                    {
                        Singleton<GuardSkillTipsView>.Instance.Update();
                    }
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_7)
                {
                    GuardNow();
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_8)
                {
                    // At level 10, GuardNow hides the advance area, so the material line is not
                    // redrawn there.
                    if (guardinfo.lvl != 10)
                    {
                        SysItemVo sysitemvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.guardnow.goods[0]);
                        string str = GoodsConst.ConvertColorFormat(sysitemvo.color);
                        var goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.guardnow.goods[0]);
                        if (goodsnum < this.guardnow.goods[1])
                        {
                            usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1200"), goodsnum.ToString());
                        }
                        else
                        {
                            usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1300"), goodsnum.ToString());
                        }

                    }

                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_9)
                {
                    setEquipBtn();
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_10)
                {
                    Singleton<ChoiceequipView>.Instance.Update();
                    // Equipment adds to rows 0 to 3, so the attributes are recalculated after a
                    // choice.
                    GuardAttr();
                }
                else if (code == Singleton<GuardSpriteMode>.Instance.UPDATE_CODE_12)
                {
                    Equip();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                }
            }
        }
        #endregion

        #region 更新
        /// <summary>
        /// Shows or hides the red-dot style markers on the aptitude and growth buttons from the
        /// mode's checks.
        /// </summary>
        private void UpdateTips()
        {
            go_aptitudeTips.SetActive(Singleton<GuardSpriteMode>.Instance.CheckAptitudeTips());
            go_growupTips.SetActive(Singleton<GuardSpriteMode>.Instance.CheckGrowupTips());
        }
        #endregion

        /// <summary>
        /// 刷新当前守护精灵数据
        /// </summary>
        private void GuardNow()
        {
            guardinfo = Singleton<GuardSpriteMode>.Instance.guardinfo;
            if (!this.atuojj)
            {
                // Outside the repeat loop, browsing snaps back to the highest owned tier,
                // zero-based; level 4 gives guardindex 3.
                guardindex = guardinfo.lvl - 1;
            }
            guardnow = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardinfo.lvl];
            Guardattrvalue = Singleton<GuardSpriteMode>.Instance.GetGuardGrowAttrs(guardinfo.lvl);
            string colorformat = GoodsConst.ConvertColorFormat(guardnow.color);
            // The config name must contain '·': the part after it is the guard name and the part
            // before it is the tier label.
            guardname.text = string.Format(colorformat, guardnow.name.Split(new char[] { '·', })[1]);
            guardjieshu.text = string.Format(colorformat, guardnow.name.Split(new char[] { '·', })[0]);
            shuju();
            for (var i = 0; i < guardnow.att.Length; i++)
            {
                // att[i][0] is a property id turned into a name; att needs no more entries than
                // there are attribute rows.
                attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)guardnow.att[i][0], false) + "：";
            }
            GuardAttr();
            // jinjiechenggong is 0 only before the first call, so the id list reloads only when a
            // later call sees a different level.
            if (jinjiechenggong != guardinfo.lvl && jinjiechenggong != 0)
            {
                guardIdList = Singleton<GuardSpriteMode>.Instance.GuardAdvancedIdList;
            }
            // Any preview arrows and values belonged to the old state, so they are hidden before
            // jinjiechenggong records the new level.
            foreach (var up in attrgridsprites)
            {
                NGUITools.SetActive(up, false);
            }
            foreach (var lsup in attrgridlsattrs)
            {
                NGUITools.SetActive(lsup, false);
            }
            jinjiechenggong = guardinfo.lvl;
            Skill();
            // Level 10 is treated as the top. The "none" object replaces the advance area, rewards
            // and divider, and the reward, bless and tip updates are skipped.
            if (guardinfo.lvl == 10)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
                NGUITools.SetActive(fengxian, false);
                return;
            }
            JiangLi();
            ZfValue();
            UpdateTips();
        }

        /// <summary>
        /// 资质和成长数据
        /// </summary>
        private void shuju()
        {
            SysItemVo zizhivo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)guardnow.aptitude_max[0]);
            goodszizhiindex = StringUtils.GetArrayStringToInt2(zizhivo.attr);
            SysItemVo growvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)guardnow.grow_max[0]);
            goodsgrowindex = StringUtils.GetArrayStringToInt(growvo.attr);
        }

        /// <summary>
        /// go.name holds the zero-based skill slot set by Skill. If the player has at least slot+1
        /// skills, the learned entry whose key is slot+1 opens as owned with its skill id.
        /// Otherwise the tier's configured skill opens as locked with its unlock level. Slot "2"
        /// with two learned skills gives 3 &gt; 2, so it opens locked.
        /// </summary>
        private void OnSkillClick(GameObject go, SysGuardAdvance v)
        {
            if (int.Parse(go.name) + 1 <= guardinfo.skillList.Count)
            {
                for (int i = 0; i < guardinfo.skillList.Count; i++)
                {
                    if (int.Parse(go.name) + 1 == guardinfo.skillList[i].key)
                    {
                        Singleton<GuardSkillTipsView>.Instance.OpenView(true, guardinfo.skillList[i].val, v.skill[0], 0);
                    }
                }

            }
            else
            {
                Singleton<GuardSkillTipsView>.Instance.OpenView(false, (uint)v.skill[1], v.skill[0], v.level);
            }
        }
        /// <summary>
        /// The slot object's name is its 1-based position, set in Equip, and is passed to the
        /// choice view as a byte.
        /// </summary>
        private void OnEquipClick(GameObject obj)
        {
            Singleton<ChoiceequipView>.Instance.OpenView(byte.Parse(obj.name), AdvancetipsView.Tipstype.Guard);
        }

        #region 右侧
        /// <summary>
        /// 属性赋值
        /// </summary>
        private void GuardAttr()
        {
            for (var i = 0; i < Guardattrvalue.Count; i++)
            {
                float attr = Guardattrvalue[i].val;
                if (i < 4)
                {
                    // Talent 50, coef 20, grow 10, rate 500 gives 50×20 + 10×0.05×50×20 = 1000 +
                    // 500 = 1500 added.
                    attr += guardinfo.talent * goodszizhiindex[i][1] + guardinfo.grow * (goodsgrowindex[0] / (float)10000) * guardinfo.talent * goodszizhiindex[i][1];
                }
                for (int j = 0; j < guardinfo.skillList.Count; j++)
                {
                    SysSkillBaseVo sskillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(guardinfo.skillList[j].val);
                    if (sskillVo.key == Guardattrvalue[i].key)
                    {
                        attr += sskillVo.value;
                    }
                }
                // Rows map to slots in reverse: row 0 takes slot 4's extra_attr[0][2], row 1 slot
                // 3's def_p, row 2 slot 2's def_m and row 3 slot 1's hp. Each star adds 20% of the
                // base, so base 100 with 3 stars adds 160.
                switch (i)
                {
                    case 0:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 4)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.extra_attr[0][2] + pGoods.star * (TempV.extra_attr[0][2] * 0.2f);
                            }
                        }
                        break;
                    case 1:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 3)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.def_p + pGoods.star * (TempV.def_p * 0.2f);
                            }
                        }
                        break;
                    case 2:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 2)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.def_m + pGoods.star * (TempV.def_m * 0.2f);
                            }
                        }
                        break;
                    case 3:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 1)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.hp + pGoods.star * (TempV.hp * 0.2f);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Rows after the fourth hold hundredths of a percent, so 250 shows as "2.5%".
                if (i > 3)
                {
                    attrgridattrs[i].text = attr / 100f + "%";
                }
                else
                {
                    attrgridattrs[i].text = attr.ToString();
                }
                // Only row 0 carries the bless markers, and they follow guardinfo.bless.
                if (i == 0)
                {
                    if (guardinfo.bless == 0)
                    {
                        NGUITools.SetActive(up, false);
                        NGUITools.SetActive(lsnum, false);
                    }
                    else
                    {
                        NGUITools.SetActive(up, true);
                        NGUITools.SetActive(lsnum, true);
                        lsnum.text = string.Format(LanguageManager.GetWord("GuardSpriteView_1400"), guardinfo.bless);
                    }
                }

            }
            // The panel's power figure comes from GuardAdvancetipsMode.AllAttr, not the rows
            // above, scaled by the player's job attack type and level, and cut to an int.
            var zhanli = (float)GoodsConst.CalcFightPoint(GuardAdvancetipsMode.AllAttr(), VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
            zhanlivalue.text = ((int)zhanli).ToString();
        }

        /// <summary>
        /// 奖励
        /// </summary>
        private void JiangLi()
        {
            var jianli = guardnow.rewards;
            for (var i = 0; i < jianli.Length; i++)
            {
                var value = jianli[i];
                var iv = adjianglis[i].AddMissingComponent<ItemContainer>();
                iv.initContainer();
                iv.setGoods((uint)value[0], 0u);
                iv.labelNumber.text = value[1].ToString();
                iv.SetBind((byte)0);
                iv.updateGoodsSprite();
            }
        }


        /// <summary>
        /// 技能图标
        /// </summary>
        private void Skill()
        {
            var i = 0;
            for (uint j = 0; j < Singleton<GuardSpriteMode>.Instance.guardDic.Count; j++)
            {
                SysGuardAdvance vo = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[j + 1];
                if (vo.skill.Length > 0)
                {
                    if (vo.skill[1] != 0)
                    {
                        GameObject item = skillitems[i];
                        UISprite sprite = NGUITools.FindInChild<UISprite>(skillitems[i], "icon");
                        sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                        sprite.spriteName = vo.skill[1].ToString();
                        sprite.width = sprite.height = 60;

                        // The icon is greyed until the owned level reaches the tier that grants
                        // it.
                        if (vo.level <= guardinfo.lvl)
                        {
                            sprite.IsGray = false;
                        }
                        else
                        {
                            sprite.IsGray = true;
                        }

                        // The slot is renamed to its index so OnSkillClick can read it back. item
                        // and vo are declared inside the loop, so each delegate keeps its own
                        // pair.
                        item.name = i.ToString();
                        item.GetComponent<Button>().onClick = delegate (GameObject go)
                        {
                            OnSkillClick(item, vo);
                        };

                        i++;
                    }
                }
            }
        }


        /// <summary>
        /// 装备
        /// </summary>
        private void Equip()
        {
            var equipdata = Singleton<GuardSpriteMode>.Instance.GuardEquipList;
            for (var i = 0; i < equipitems.Count; i++)
            {
                PGoods equipTemp1 = null;
                for (var j = 0; j < equipdata.Count; j++)
                {
                    if ((i + 1) == equipdata[j].pos)
                    {
                        equipTemp1 = equipdata[j];
                    }
                }
                var iv = equipitems[i].AddMissingComponent<ItemContainer>().initContainer();
                if (equipTemp1 != null)
                {
                    iv.setGoods(equipTemp1.goodsId, 0u);
                    NGUITools.FindChild(iv.gameObject, "melmeza").SetActive(true);
                }
                else
                {
                    iv.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0u);
                    NGUITools.FindChild(iv.gameObject, "melmeza").SetActive(false);
                }
                iv.setTipsActive(false);
                iv.SetBind((byte)0);
                iv.updateGoodsSprite();
                // The 1-based name is read back by OnEquipClick.
                iv.gameObject.name = (i + 1).ToString();
                iv.onClick = OnEquipClick;
                iv.buttonType = Button.ButtonType.SimpleWithEvents;
                // The long-press button carries the worn item, or null for an empty slot;
                // onItemRepeatePress ignores null, and release closes the tip.
                SimpleRepeatButton repeatButton = iv.gameObject.AddMissingComponent<SimpleRepeatButton>();
                repeatButton.SetData(equipTemp1);
                repeatButton.onRepeatPress = onItemRepeatePress;
                repeatButton.onRelease = onItemRelease;
            }
        }

        /// <summary>
        /// 进阶值
        /// </summary>
        private void ZfValue()
        {
            if (guardnow.clear == true && guardinfo.bless == 0)
            {
                valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("GuardSpriteView_1500"));
            }
            else if (guardnow.clear == false)
            {
                valuetext.text = string.Format("[675446]{0}[-]", LanguageManager.GetWord("GuardSpriteView_1600"));
            }
            // Same slider and material line as the CODE_2 branch in DataUpdated, but taken from
            // guardinfo.
            slider.value = guardinfo.bless / (float)guardnow.bless_value;
            txt.text = guardinfo.bless.ToString();
            var goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.guardnow.goods[0]);

            var sysitemvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.guardnow.goods[0]);
            var str = GoodsConst.ConvertColorFormat(sysitemvo.color);
            if (goodsnum < this.guardnow.goods[1])
            {
                usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1700"), goodsnum.ToString());
            }
            else
            {
                usetext.text = string.Format(str, sysitemvo.name + "x" + (uint)this.guardnow.goods[1]) + string.Format(LanguageManager.GetWord("GuardSpriteView_1800"), goodsnum.ToString());
            }

        }
        #endregion
        #region 点击

        /// <summary>
        /// A single attempt. It clears atuojj first so the reply does not start the loop. With
        /// auto-buy on, a shortage goes through the mall purchase whose confirm sends
        /// request2(true). With auto-buy off, a shortage opens the guide view instead. Enough
        /// material sends request2(false).
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            this.atuojj = false;
            int goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)guardnow.goods[0]);
            if (autobuy.value)
            {
                if (goodsnum < guardnow.goods[1])
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView((uint)guardnow.goods[0], "GuardAdvanced", true, () =>
                    {
                        Singleton<GuardSpriteControl>.Instance.request2(true);
                    }, null);
                }
                else
                {
                    Singleton<GuardSpriteControl>.Instance.request2(false);
                }
            }
            else
            {
                if (goodsnum < guardnow.goods[1])
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)guardnow.goods[0]);
                }
                else
                {
                    Singleton<GuardSpriteControl>.Instance.request2(false);
                }
            }
        }

        /// <summary>
        /// Runs once per attempt of the repeated advance: from the button at first, then from
        /// DataUpdated after each reply. goodsnum is counted before the dialog, and the callback
        /// uses that count.
        /// </summary>
        private void OnATJJClick(GameObject obj)
        {
            if (buttonac)
            {
                this.atuojj = true;
                btn_stop.SetActive(true);
                btn_up.SetActive(false);
                btn_upauto.SetActive(false);
                buttonac = false;
            }
            var goodsnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)guardnow.goods[0]);
            // A changed, nonzero level in the last reply means the tier went up. The loop flag is
            // cleared and full info is requested, and no further attempt is made.
            if (Singleton<GuardSpriteMode>.Instance.jinjiemsg != null)
            {
                if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.lvl != jinjiechenggong && Singleton<GuardSpriteMode>.Instance.jinjiemsg.lvl != 0)
                {
                    this.atuojj = false;
                    Singleton<GuardSpriteControl>.Instance.request1();
                    return;
                }
            }
            // With auto-buy on, every attempt opens the confirmation dialog, and cancelling it
            // stops the loop.
            if (autobuy.value)
            {
                ShowAutoBuyView((uint)guardnow.goods[0], "GuardAdvanced", true, delegate
                {
                    if (goodsnum >= guardnow.goods[1])
                    {
                        Singleton<GuardSpriteControl>.Instance.request2(false);
                       
                    }
                    else
                    {
                        // Price lookup tries shop 1, then shop 5; the item must be listed in one
                        // of them.
                        PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, (uint)guardnow.goods[0]);
                        if (pLimitGoods == null)
                        {
                            pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, (uint)guardnow.goods[0]);
                        }
                        // When price × count is more than the player's diamonds, the loop is
                        // stopped so no attempt follows this one's reply. This attempt's
                        // request2(true) is still sent.
                        if ((ulong)(pLimitGoods.price * guardnow.goods[1]) > MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond))
                        {
                            this.OnStopClick(null);
                            this.atuojj = false;
                        }
                        Singleton<GuardSpriteControl>.Instance.request2(true);
                    }
                }, delegate
                {
                    OnStopClick(null);
                    this.atuojj = false;
                });
            }
            else
            {
                if (goodsnum >= guardnow.goods[1])
                {
                    Singleton<GuardSpriteControl>.Instance.request2(false);
                    
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)guardnow.goods[0]);
                }
            }
        }
        /// <summary>
        /// The useBindDiamond argument is replaced by whether the player holds any bound diamonds,
        /// which picks between the two price texts. Price lookup here tries shop 5 before shop 1,
        /// and the item must be in one of them.
        /// </summary>
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            string itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (pLimitGoods == null)
            {
                pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            useBindDiamond = (MeVo.instance.bindingDiamond != 0);
            string content = null;
            if (useBindDiamond)
            {
                content = string.Format(LanguageManager.GetWord("MallMode_300"), itemName, pLimitGoods.price);
            }
            else
            {
                content = string.Format(LanguageManager.GetWord("MallMode_200"), itemName, pLimitGoods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(content, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// Puts the buttons and flags back in their idle state; it is used by the stop button, the
        /// STOPAUTO code, CloseView and the failure paths above.
        /// </summary>
        private void OnStopClick(GameObject obj)
        {
            this.atuojj = false;
            btn_stop.SetActive(false);
            btn_up.SetActive(true);
            btn_upauto.SetActive(true);
            buttonac = true;
        }
        #endregion
        #region
        private void initGuardGrid()
        {
            loadRoleMode();
        }

        private void onEquipClick(GameObject go)
        {
            // Sends the browsed tier as a 1-based number.
            Singleton<GuardSpriteControl>.Instance.request9((byte)(guardindex + 1));
        }
        /// <summary>
        /// Disposes any shown model and requests the one for the browsed tier, guardID being that
        /// tier's level. Loading finishes later in LoadModelComplete. The equip button is worked
        /// out at once.
        /// </summary>
        private void loadRoleMode()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
            }
            GuardVo guardVo = new GuardVo();
            guardVo.ModelLoadCallBack = LoadModelComplete;
            SysGuardAdvance vo = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardindex + 1];
            guardVo.guardID = vo.level;
            guardDisplay = DisplayCreater.CreateGuard(guardVo, false);
            setEquipBtn();
        }

        /// <summary>
        /// The view may have closed while loading; the model is then disposed and not attached.
        /// </summary>
        private void LoadModelComplete(BaseDisplay go)
        {
            if (!gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }
            guardDisplay = (GuardDisplay)go;
            modelSpin.target = guardDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3f;
            // Parents the model under the container with a small upward offset and a large uniform
            // scale, and puts it on the "Mode" layer so it shows with the UI.
            guardDisplay.GoBase.transform.parent = modelContainer.transform;
            guardDisplay.GoBase.transform.localPosition = new Vector3(0f, 30f, 0f);
            guardDisplay.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);

            guardDisplay.effectControler.SetVisible(true);
            NGUITools.SetLayer(guardDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            guardDisplay.GoBase.SetActive(true);

            guardDisplay.ChangeDire(3);
            guardDisplay.PlayUIShow();
        }

        /// <summary>
        /// v0 is the config of the guard the player has equipped, and vo is the browsed tier. The
        /// button is hidden when they are the same tier with the same model and print. Below the
        /// top level, it is also hidden when the browsed tier's level equals the length of
        /// GuardAdvancedIdList.
        /// </summary>
        private void setEquipBtn()
        {
            SysGuardAdvance v0 = BaseDataMgr.instance.GetDataById<SysGuardAdvance>((uint)MeVo.instance.guardVO.guardID);
            SysGuardAdvance vo = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardindex + 1];
            btn_equip.SetActive(true);
            if (guardinfo.lvl != Singleton<GuardSpriteMode>.Instance.guardDic.Count)
            {
                if (MeVo.instance.guardVO.guardID == (guardindex + 1) && v0.model == vo.model && v0.print == vo.print || vo.level == Singleton<GuardSpriteMode>.Instance.GuardAdvancedIdList.Count)
                {
                    btn_equip.SetActive(false);
                }
            }
            else
            {
                if (MeVo.instance.guardVO.guardID == (guardindex + 1) && v0.model == vo.model && v0.print == vo.print)
                {
                    btn_equip.SetActive(false);
                }
            }
        }
        public void destoryModel()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }

        #endregion

        public override void CloseView()
        {
            // Only an open view runs the close steps, so a second close does nothing.
            if (!IsOpened) return;
            OnStopClick(null);
            foreach (var up in attrgridsprites)
            {
                NGUITools.SetActive(up, false);
            }
            foreach (var lsup in attrgridlsattrs)
            {
                NGUITools.SetActive(lsup, false);
            }
            // The wish-value tip opens only when asked for, when the current tier can clear its
            // bless, and when either bless is nonzero. Its expiry is guardinfo's, or jinjiemsg's
            // when guardinfo's is 0.
            if (Controltanview)
            {
                if (guardnow !=null)
                {
                    if (guardnow.clear == true)
                    {
                        if (guardinfo.bless !=0||Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless !=0)
                        {
                            var gettime=guardinfo.blessExpire;
                            if (gettime == 0 && Singleton<GuardSpriteMode>.Instance.jinjiemsg.blessExpire != 0)
                            {
                                gettime = Singleton<GuardSpriteMode>.Instance.jinjiemsg.blessExpire;
                            }
                            Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)guardinfo.bless, guardnow.bless_value, gettime, AdvancetipsView.Tipstype.Guard);
                            Controltanview = false;
                        }
                    }
                }
                
            }
            base.CloseView();
        }
        public override void Clear()
        {
            // The model is disposed before the base clear so it is not left in the scene.
            destoryModel();
            base.Clear();
        }

        /// <summary>
        /// When leaving the preview tier, the preview arrows and values are hidden and the attack
        /// bless markers come back if any bless is nonzero. Then guardindex goes down by one,
        /// stopping at 0, and the name, model and selected id follow.
        /// </summary>
        private void OnLeftthingClick(GameObject obj)
        {
            if (guardindex >= guardinfo.lvl)
            {
                foreach (var up in attrgridsprites)
                {
                    NGUITools.SetActive(up, false);
                }
                foreach (var lsup in attrgridlsattrs)
                {
                    NGUITools.SetActive(lsup, false);
                }
                if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless!=0||guardinfo.bless!=0)
                {
                    NGUITools.SetActive(up, true);
                    NGUITools.SetActive(lsnum, true);
                }
               
            }
            guardindex--;
            // From 0 the decrement gives -1, which is clamped back to 0 with guardIdList[0].
            if (guardindex <= 0)
            {
                this.curSeclectGoodsId = guardIdList[0];
                guardindex = 0;
            }
            else
            {
                this.curSeclectGoodsId = guardIdList[guardindex];
            }

           SysGuardAdvance vo = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardindex + 1];
            string colorformat = GoodsConst.ConvertColorFormat(vo.color);
            guardname.text = string.Format(colorformat, vo.name.Split(new char[] { '·', })[1]);
            guardjieshu.text = string.Format(colorformat, vo.name.Split(new char[] { '·', })[0]);
            loadRoleMode();
        }

        /// <summary>
        /// Steps forward. Reaching guardinfo.lvl clamps there and previews the first unowned tier
        /// through GuardLSAttr, with the attack bless markers hidden. With level 4 and guardindex
        /// 3, the index becomes 4 and guardDic[5] is previewed.
        /// </summary>
        private void OnRightthingClick(GameObject obj)
        {
            guardindex++;
            if (guardindex >= guardinfo.lvl)
            {
                guardindex =(int)guardinfo.lvl;
                this.curSeclectGoodsId = guardIdList[(int)guardinfo.lvl];
                GuardLSAttr((SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardindex + 1]);
                NGUITools.SetActive(up, false);
                NGUITools.SetActive(lsnum, false);
            }
            else
            {
                this.curSeclectGoodsId = guardIdList[guardindex];
            }
            SysGuardAdvance vo = (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardindex + 1];
            string colorformat = GoodsConst.ConvertColorFormat(vo.color);
            guardname.text = string.Format(colorformat, vo.name.Split(new char[] { '·', })[1]);
            guardjieshu.text = string.Format(colorformat, vo.name.Split(new char[] { '·', })[0]);
            loadRoleMode();
        }

        /// <summary>
        /// 属性赋值
        /// </summary>
        private void GuardLSAttr(SysGuardAdvance lsguard)
        {
            var lsguardgrowvalue = Singleton<GuardSpriteMode>.Instance.GetGuardGrowAttrs((uint)lsguard.level);
            for (var i = 0; i < lsguardgrowvalue.Count; i++)
            {
                float attr = lsguardgrowvalue[i].val;
                if (i < 4)
                {
                    attr += guardinfo.talent * goodszizhiindex[i][1] + guardinfo.grow * (goodsgrowindex[0] / (float)10000) * guardinfo.talent * goodszizhiindex[i][1];
                }
                for (int j = 0; j < guardinfo.skillList.Count; j++)
                {
                    SysSkillBaseVo sskillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(guardinfo.skillList[j].val);
                    if (sskillVo.key == lsguardgrowvalue[i].key)
                    {
                        attr += sskillVo.value;
                    }
                }
                // Unlike GuardAttr, the preview adds the value of the previewed tier's own skill
                // to the attribute row whose key matches. For slot 0 it also uses att_p_max instead of extra_attr.
                if (lsguard.skill.Length > 0 && lsguard.skill[1] != 0)
                {
                    var skillvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)lsguard.skill[1]);
                    if (skillvo.key == lsguardgrowvalue[i].key)
                    {
                        attr += skillvo.value;
                    }
                }
                NGUITools.SetActive(attrgridsprites[i], true);
                NGUITools.SetActive(attrgridlsattrs[i], true);
                switch (i)
                {
                    case 0:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 4)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.att_p_max + pGoods.star * (TempV.att_p_max * 0.2f);
                            }
                        }

                        break;
                    case 1:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 3)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.def_p + pGoods.star * (TempV.def_p * 0.2f);
                            }
                        }
                        break;
                    case 2:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 2)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.def_m + pGoods.star * (TempV.def_m * 0.2f);
                            }
                        }
                        break;
                    case 3:
                        for (var l = 0; l < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; l++)
                        {
                            if (Singleton<GuardSpriteMode>.Instance.GuardEquipList[l].pos == 1)
                            {
                                PGoods pGoods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[l];//穿戴装备
                                SysEquipVo TempV = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);//获取当前装备
                                attr += TempV.hp + pGoods.star * (TempV.hp * 0.2f);
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (i > 3)
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", attr / 100f + "%");
                }
                else
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", attr);
                }

            }
        }

        /// <summary>
        /// Redraws the bless countdown at most once per second of real time, but only while the
        /// tier can clear its bless and some bless is nonzero. If no reply expiry is known and
        /// guardinfo's expiry has passed, the method returns early, which also skips the arrow
        /// update and base.Update.
        /// </summary>
        public override void Update()
        {
            if (guardnow != null)
            {
                if (guardnow.clear == true)
                {
                    if (guardinfo.bless !=0 ||Singleton<GuardSpriteMode>.Instance.jinjiemsg.bless!=0)
                    {
                        if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.blessExpire != 0)
                        {
                        }
                        else
                        {
                            if (IsOpened && guardinfo.blessExpire <= ServerTime.Instance.Timestamp)
                            {
                                return;
                            }
                        }
                        
                        if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1f
                            && valuetext != null)
                        {
                            valuetext.text = GetDownCountStr();
                            lastUpdateDownCountTime = Time.realtimeSinceStartup;
                        }
                    }

                }
            }
            // The left arrow is hidden at tier 0. Otherwise the right arrow is hidden at index 9
            // or at the preview tier. Both are shown again on each call before the checks.
            btnrightthing.SetActive(true);
            btnleftthing.SetActive(true);
            if (guardindex == 0)
            {
                btnleftthing.SetActive(false);
            }
            else if (guardindex == 9)
            {
                btnrightthing.SetActive(false);
            }
            else if (guardindex == guardinfo.lvl)
            {
                btnrightthing.SetActive(false);
            }
            base.Update();
        }
        /// <summary>
        /// Counts down to the reply's expiry, or guardinfo's when that is 0. ts.Hours is only the
        /// hours part of the span, so days are not shown. A span with no hours, minutes or seconds
        /// gives an empty string.
        /// </summary>
        public string GetDownCountStr()
        {
            var startTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            uint gettimestamp = 0;
            if (Singleton<GuardSpriteMode>.Instance.jinjiemsg.blessExpire!=0)
            {
                gettimestamp = Singleton<GuardSpriteMode>.Instance.jinjiemsg.blessExpire;
            }
            else
            {
                gettimestamp = guardinfo.blessExpire;
            }
            var endTime = TimeUtil.GetTime(gettimestamp);
            var ts = endTime - startTime;
            if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
            {
                return string.Empty;
            }
            str1 = null;
            str2 = null;
            str3 = null;
            if (ts.Hours <= 9) { str1 = "0"; }
            if (ts.Minutes <= 9) { str2 = "0"; }
            if (ts.Seconds <= 9) { str3 = "0"; }
            // {1} and {2} take the zero padding for minutes and seconds, and str1 fills {0} only
            // where the language entry contains it. 1 h 5 m 30 s gives the entry's text, then 1,
            // then "：05", then "：30".
            return string.Format(LanguageManager.GetWord("GuardSpriteView_1900") + ts.Hours + "：{1}" + ts.Minutes + "：{2}" + ts.Seconds + "[-]", str1, str2, str3);
        }

        private void OnaptitudeClick(GameObject obj)
        {
            // Passes the owned tier's aptitude config for the tip to show.
            Singleton<GuardTalentTipsView>.Instance.OpenView(guardnow.aptitude_max);
        }
        private void OngrowupClick(GameObject obj)
        {
            Singleton<GuardGrowupTipsView>.Instance.OpenView(guardnow.grow_max, guardnow.aptitude_max[0]);
        }
        /// <summary>
        /// Returns the guard equipment in the bag for one slot position.
        /// </summary>
        public List<PGoods> GetEquip(byte pos)
        {
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.GuardEquip, pos);
        }
        private void onItemRelease(GameObject go, object data)
        {
            Singleton<WingEquipView>.Instance.CloseView();
        }
        /// <summary>
        /// Long press on a worn slot shows its item in WingEquipView; empty slots carry null and
        /// open nothing.
        /// </summary>
        private void onItemRepeatePress(GameObject go, object data)
        {
            if (data != null)
            {
                PGoods pGoods = (PGoods)data;
                Singleton<WingEquipView>.Instance.OpenView(pGoods, false);
            }
        }
    }
}
