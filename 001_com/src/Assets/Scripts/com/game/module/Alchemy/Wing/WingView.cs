/*
 * Drives a wing-advancement screen: it shows the current wing level and stars, the wish-value
 * progress, attribute totals, skills, wing equipment and a rotatable role model wearing the wing
 * being previewed. Opening the view sends WingControl.request1, and the reply comes back through
 * DataUpdated as UPDATE_CODE_1, which runs WingNow and then initWingGrid. WingNow copies the
 * mode's winginfo, looks up the matching grow row (wingnow) and redraws every panel from those two
 * objects. The advance buttons send request2; in auto mode each UPDATE_CODE_2 reply calls
 * OnATJJClick again, so requests chain until OnStopClick, a level change or a shortage of goods
 * ends the loop. The left and right arrows move wingindex through wingIdList and swap the model's
 * wing, and Update refreshes the wish countdown and the arrow visibility every frame.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.Alchemy;
using com.game.module.Closet;
using com.game.module.effect;
using com.game.module.Guild;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Com.Game.Module;
using Com.Game.Module.Closet;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.StormDay;
using UnityEngine;

using Proto;
using PGoods = PCustomDataType.PGoods;
using PLimitGoods = PCustomDataType.PLimitGoods;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// A singleton view, so the handlers below reach their own instance again through
    /// Singleton&lt;WingView&gt;.Instance when they change the model's wing.
    /// </summary>
    internal class WingView : BaseView<WingView>
    {
        private WingViewType subViewType;
        /// <summary>
        /// Item ids read by OnEquipClick at index slot number minus one, so the list needs an entry
        /// for every equipment slot under equipgrid.
        /// </summary>
        private List<uint> idList = new List<uint> { 41001, 41101, 41201, 41301 };
        private UIToggle ckb_advanced;
        private UIToggle ckb_awaken;
        private UIToggle ckb_change;

        private UISprite hhhd_advanced;
        private UISprite hhhd_awaken;
        private UISprite hhhd_change;

        private GameObject go_aptitudeTips;
        private GameObject go_growupTips;

        private Button btn_equip;
        private Button btnGotoGet;

        private Button btnleftthing;
        private Button btnrightthing;
        private Button btnaptitude;
        private Button btngrowup;
        private UIGrid skillgrid;
        private UIGrid equipgrid;
        private UILabel txtNone;
        private Button btnProperty;
        private Button btnCloset;

        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject gridItemBase;
        private GameObject wingListGo;
        private GameObject noneObj;
        private GameObject desc;
        /// <summary>
        /// Set by the arrow handlers to the wing id that is now on the model.
        /// </summary>
        public uint curSeclectGoodsId = 0;
        /// <summary>
        /// Indexed by wingindex, and position n pairs with the grow-table row of level n + 1 in
        /// wingDic.
        /// </summary>
        private List<uint> wingIdList;
        /// <summary>
        /// Zero-based position of the previewed wing. WingNow resets it to winginfo.lvl - 1 unless
        /// auto mode is running, and the right arrow can push it to winginfo.lvl, one step past the
        /// owned wing, to preview the next level.
        /// </summary>
        private int wingindex = 0;
        private UILabel wingjieshu;

        private UILabel zhanlivalue;
        private UIGrid attrgrid;

        //高级奖励
        private GameObject advancejl1;

        private GameObject advancejl2;
        //阶级值
        private UILabel valuetext;

        private UILabel usetext;
        private UILabel txt;
        private UISprite spr_useicon;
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
        private UISprite fengxian;
        private UISprite up_hhhd;

        private UIGrid starGrid;
        private UISprite[] stars;

        private UILabel[] lab_LinShis;

        /// <summary>
        /// Number of SysWingGrowVo rows, used as the top level; when winginfo.lvl equals it, the
        /// advance and reward panels are hidden.
        /// </summary>
        private int ADVANCE_MAX_LVL;
        private List<UILabel> attrnames;
        private List<UILabel> attrgridattrs;
        private List<UISprite> attrgridsprites;
        private List<UILabel> attrgridlsattrs;

        /// <summary>
        /// Level recorded by the last WingNow. A later advance reply whose non-zero level differs
        /// from it means a level was crossed, which stops auto mode and re-requests the full data.
        /// </summary>
        private int jinjiechenggong = 0;
        /// <summary>
        /// Star last drawn by UpdateStar; DataUpdated compares the incoming star with it to decide
        /// whether to play the star effect and recompute attributes.
        /// </summary>
        private int oldStar;

        // 翅膀数据
        private WingInfoMsg_51_1 winginfo = new WingInfoMsg_51_1();
        /// <summary>
        /// Grow-table row for the current level, taken from wingDic in WingNow. It is null until
        /// the first WingNow, which is why UpdateGoodsNum, Update and HandleBeforeCloseView check
        /// it.
        /// </summary>
        private SysWingGrowVo wingnow;
        /// <summary>
        /// Parsed in shuju from the attr strings of the aptitude_max[0] and grow_max[0] items.
        /// WingAttr and WingLSAttr read the second entry of each aptitude pair and take the first
        /// grow entry as a ten-thousandths factor.
        /// </summary>
        private int[][] goodszizhiindex;
        private int[] goodsgrowindex;

        // 宝物装备
        private bool trumpEquipTip1;
        /// <summary>
        /// Equip overwrites these on every slot iteration, so after it runs they hold the result
        /// for the last filled slot and the last empty slot; TrumpEquipTip ORs them.
        /// </summary>
        private bool trumpEquipTip2;

        private byte equippos;
        /// <summary>
        /// True while auto-advance is running. UpdateButton uses it to swap the stop button with
        /// the two advance buttons, and it also keeps WingNow from resetting wingindex.
        /// </summary>
        private bool atuojj = false;
        /// <summary>
        /// Lets the start of auto mode switch the buttons only once per run; OnStopClick and
        /// OpenView set it back to true.
        /// </summary>
        private bool buttonac = true;
        private List<int> count = new List<int>();

        /// <summary>
        /// Real time of the last countdown write. Starting at -1 lets the first eligible frame pass
        /// the one-second gap check in Update.
        /// </summary>
        private float lastUpdateDownCountTime = -1f;
        private string str1;
        private string str2;
        private string str3;

        #region override

        public override string url { get { return "UI/Wing/WingView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override ViewType viewType { get { return ViewType.CityView; } }

        public override bool IsShowMoney { get { return true; } }

        public override bool IsFullUI { get { return false; } }

        public override int panelID { get { return 65; } }

        /// <summary>
        /// The view is destroyed on close, so Init runs again for every new instance and Clear
        /// disposes the role model.
        /// </summary>
        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            // Init binds every UI node and click handler once. It also hands the child WingUpAlert
            // object to its singleton, moves it to the TopUI layer and hides it.
            ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysWingGrowVo>().Count;
            desc = FindChild("desc");
            Singleton<WingUpAlert>.Instance.gameObject = FindChild("WingUpAlert");
            NGUITools.SetLayer(Singleton<WingUpAlert>.Instance.gameObject, UnityEngine.LayerMask.NameToLayer("TopUI"));
            Singleton<WingUpAlert>.Instance.gameObject.SetActive(false);
            //关闭
            gameObject.FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            // skillitems and equipitems are replaced just below with the grid children, so these
            // two lists start out empty only until then.
            adjianglis = new List<GameObject>();
            skillitems = new List<GameObject>();
            equipitems = new List<GameObject>();

            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            wingListGo = FindChild("list");
            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");
            btn_equip = FindInChild<Button>("left/btn_equip");
            btn_equip.label.text = LanguageManager.GetWord("WingView_100");
            btn_equip.SetActive(false);
            btn_equip.onClick = onEquipClick;

            btnleftthing = FindInChild<Button>("left/btn_leftthing");
            btnleftthing.onClick = OnLeftthingClick;

            btnrightthing = FindInChild<Button>("left/btn_rightthing");
            btnrightthing.onClick = OnRightthingClick;

            btnaptitude = FindInChild<Button>("left/aptitude");
            btnaptitude.onClick = OnaptitudeClick;
            go_aptitudeTips = NGUITools.FindChild(btnaptitude.gameObject, "tips");

            btngrowup = FindInChild<Button>("left/growup");
            btngrowup.onClick = OngrowupClick;
            go_growupTips = NGUITools.FindChild(btngrowup.gameObject, "tips");

            skillgrid = FindInChild<UIGrid>("left/skill/Grid");
            // Children are taken in grid order. Skill indexes skillitems by skill position, and
            // Equip names each equipitems entry after its slot number, i + 1.
            skillitems = NGUITools.GetChildren(skillgrid.gameObject);
            equipgrid = FindInChild<UIGrid>("left/equip/Grid");
            equipitems = NGUITools.GetChildren(equipgrid.gameObject);

            // Only a reference is kept here; WingNow reads the list again when the level changes.
            wingIdList = Singleton<WingNewMode>.Instance.WingAdvancedIdList;
            wingjieshu = FindInChild<UILabel>("left/name/jieshu");
            zhanlivalue = FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            zhanlivalue.text = string.Empty;
            attrgrid = FindInChild<UIGrid>("advanced/new/attr/Grid");

            advancejl1 = FindChild("advanced/new/advancejiangli/1");
            advancejl2 = FindChild("advanced/new/advancejiangli/2");
            adjianglis.Add(advancejl1);
            adjianglis.Add(advancejl2);

            valuetext = FindInChild<UILabel>("advanced/new/advance/Label");
            valuetext.text = string.Empty;
            usetext = FindInChild<UILabel>("advanced/new/advance/use/Label");
            spr_useicon = FindInChild<UISprite>("advanced/new/advance/use/icon");
            slider = FindInChild<UISlider>("advanced/new/advance/zhi");
            txt = FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            autobuy = FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            autobuy.value = false;
            btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
            btn_up.onClick = OnJJClick;
            up_hhhd = FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
            btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
            btn_upauto.onClick = OnATJJClick;
            btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
            btn_stop.onClick = OnStopClick;
            btn_stop.SetActive(false);
            starGrid = FindInChild<UIGrid>("advanced/new/advance/stars");
            // The star sprites are cached in child order, and both UpdateStar and ZfValue loop
            // over the whole array.
            stars = new UISprite[starGrid.transform.childCount];
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                var child = starGrid.transform.GetChild(i);
                stars[i] = child.GetComponent<UISprite>();
            }

            none = FindChild("advanced/new/none");
            advancejiangli = FindChild("advanced/new/advancejiangli");
            advance = FindChild("advanced/new/advance");
            fengxian = FindInChild<UISprite>("bg/fengexian");
            // 加载属性和值
            for (int j = 0; j < attrgrid.transform.childCount; j++)
            {
                Transform t = attrgrid.transform.GetChild(j);
            }

            attrnames = new List<UILabel>();
            attrgridattrs = new List<UILabel>();
            attrgridsprites = new List<UISprite>();
            attrgridlsattrs = new List<UILabel>();
            // Each attribute row carries a name label on the row itself, a "num" value label, a
            // "Sprite" and an "addnum" label that WingLSAttr shows for next-level previews, and a
            // "linshinum" label for the wish-value gain. All five collections share the row index
            // that WingAttr and WingLSAttr use.
            lab_LinShis = new UILabel[attrgrid.transform.childCount];
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                Transform tra = attrgrid.transform.GetChild(i);
                attrnames.Add(tra.GetComponent<UILabel>());
                UILabel attrgridattr = NGUITools.FindInChild<UILabel>(tra.gameObject, "num");
                attrgridattr.text = string.Empty;
                UISprite sprite = NGUITools.FindInChild<UISprite>(tra.gameObject, "Sprite");
                NGUITools.SetActive(sprite, false);
                UILabel attrlsgridattr = NGUITools.FindInChild<UILabel>(tra.gameObject, "addnum");
                NGUITools.SetActive(attrlsgridattr, false);
                attrgridattrs.Add(attrgridattr);
                attrgridsprites.Add(sprite);
                attrgridlsattrs.Add(attrlsgridattr);
                lab_LinShis[i] = NGUITools.FindInChild<UILabel>(tra.gameObject, "linshinum");
            }
        }

        private void UpdateTips()
        {
            // Both tip flags come straight from WingNewMode, and the up-button dot is worked out
            // locally by UpdateUpTips.
            go_aptitudeTips.SetActive(Singleton<WingNewMode>.Instance.CheckAptitudeTips());
            go_growupTips.SetActive(Singleton<WingNewMode>.Instance.CheckGrowupTips());
            NGUITools.SetActive(up_hhhd, UpdateUpTips());
        }

        private bool UpdateUpTips()
        {
            // Returns false whenever the mode's level is 6 or more, without consulting the bag.
            if (Singleton<WingNewMode>.Instance.winginfo.lvl >= 6)
            {
                return false;
            }
            // Reads wingnow.level, so wingnow must already be set by WingNow before any tip update
            // runs.
            var wingadvdata = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)wingnow.level);
            if (wingadvdata == null)
            {
                return false;
            }
            // With no row for the next level there is nothing to advance to, so no dot is shown.
            var wingadvdatabf = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)(wingnow.level + 1));
            if (wingadvdatabf == null)
            {
                    return false;
            }
            var goods = wingadvdata.goods;
            var goodsvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)goodsvo.id);
            // goods[0] is the item id and goods[1] is the required count; with goods {id, 5}, a
            // bag holding 5 shows the dot and a bag holding 4 does not.
            return goods[1] <= count;
        }

        public void OpenView(WingViewType _subViewType = WingViewType.Advanced)
        {
            // Awaken mode makes every model preview use star 10 instead of the star WingMode
            // reports for that wing.
            subViewType = _subViewType;
            this.buttonac = true;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives as UPDATE_CODE_1 and fills every panel, so until then the labels
            // keep the blank text set in Init.
            Singleton<WingControl>.Instance.request1();
            btn_equip.SetActive(false);
            // desc is shown only while StormDayMode reports that entry open.
            desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10003));
            // Built only once per instance, since RoleModel is kept until destoryModel clears it.
            loadRoleMode();
        }

        public override void RegisterUpdateHandler()
        {
            // Both modes feed the same DataUpdated, which tells them apart by sender;
            // CancelUpdateHandler must remove exactly these two subscriptions.
            Singleton<WingNewMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingNewMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<WingNewMode>.Instance)
            {
                // WingNow must run first, because initWingGrid reads the wingindex it sets.
                if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_1)
                {
                    WingNow();
                    initWingGrid();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_2)
                {
                    // In auto mode each advance reply immediately triggers the next attempt
                    // through OnATJJClick with a null object, which skips the manual-click
                    // shortage check.
                    if (this.atuojj)
                    {
                        OnATJJClick(null);
                    }
                    else
                    {
                        // A non-zero reply level different from the last recorded level means the
                        // wing moved up, so the full wing data is requested again and answers as
                        // UPDATE_CODE_1.
                        if (Singleton<WingNewMode>.Instance.jinjiemsg.lvl != jinjiechenggong &&
                            Singleton<WingNewMode>.Instance.jinjiemsg.lvl != 0)
                        {
                            this.atuojj = false;
                            Singleton<WingControl>.Instance.request1();
                        }
                    }
                    // Gain labels are shown only while the previewed wing is below the owned level
                    // stored in the cached winginfo.
                    for (int i = 0; i < lab_LinShis.Length; i++)
                    {
                        if (wingindex < winginfo.lvl)
                        {
                            NGUITools.SetActive(lab_LinShis[i], true);
                        }
                        else
                        {
                            NGUITools.SetActive(lab_LinShis[i], false);
                        }
                    }
                    // Each gain label shows the share of the next step that the wish value has
                    // filled. For example, with a star cap of 100, a wish value of 25, this star's
                    // row value of 300 and the previous step's value of 200, the label gets (25 /
                    // 100) * (300 - 200) = 25.
                    SysWingGrowVo dwing =
                        BaseDataMgr.instance.GetDataById<SysWingGrowVo>(
                            (uint)Singleton<WingNewMode>.Instance.jinjiemsg.lvl);
                    // The star is 1-based, so star 1 reads index 0 of bless_value and att.
                    float num = dwing.bless_value[Singleton<WingNewMode>.Instance.jinjiemsg.star - 1];
                    uint[][] atts = dwing.att[Singleton<WingNewMode>.Instance.jinjiemsg.star - 1];
                    uint[][] preAtts = null;
                    // At star 1 above level 1 the previous step is the last star row of the level
                    // below. At level 1 star 1 there is none, so the whole row value is scaled
                    // instead.
                    if (Singleton<WingNewMode>.Instance.jinjiemsg.star == 1 &&
                        Singleton<WingNewMode>.Instance.jinjiemsg.lvl > 1)
                    {
                        SysWingGrowVo preGrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)Singleton<WingNewMode>.Instance.jinjiemsg.lvl - 1);
                        preAtts = preGrowVo.att[preGrowVo.att.Length - 1];
                    }
                    else if (Singleton<WingNewMode>.Instance.jinjiemsg.star > 1)
                    {
                        preAtts = dwing.att[(int)Singleton<WingNewMode>.Instance.jinjiemsg.star - 2];
                    }
                    if (preAtts != null)
                    {
                        for (int i = 0; i < lab_LinShis.Length; i++)
                        {
                            lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"),
                                (uint)((Singleton<WingNewMode>.Instance.jinjiemsg.bless / num) *
                                       (atts[i][1] - preAtts[i][1])));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < lab_LinShis.Length; i++)
                        {
                            lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"),
                                (uint)((Singleton<WingNewMode>.Instance.jinjiemsg.bless / num) * (atts[i][1])));
                        }
                    }
                    // The slider divides by the cap in wingnow, the current-level row; for example
                    // a wish value of 30 against a cap of 120 gives 0.25.
                    slider.value = (float)Singleton<WingNewMode>.Instance.jinjiemsg.bless / wingnow.bless_value[Singleton<WingNewMode>.Instance.jinjiemsg.star - 1];

                    txt.text = Singleton<WingNewMode>.Instance.jinjiemsg.bless.ToString();
                    // This check has to run before UpdateStar, which overwrites oldStar with the
                    // new star.
                    if (oldStar != Singleton<WingNewMode>.Instance.jinjiemsg.star)
                    {
                        //播放特效
                        ShowStarEffect(Singleton<WingNewMode>.Instance.jinjiemsg.star);
                        //属性刷新
                        WingAttr();
                    }

                    UpdateStar((int)Singleton<WingNewMode>.Instance.jinjiemsg.star);
                    UpdateGoodsNum();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_3)
                {
                    // After the aptitude or growth tips are refreshed, request1 reloads the wing
                    // data so the attribute totals include the change.
                    Singleton<ZizhitipsView>.Instance.Update();
                    Singleton<WingControl>.Instance.request1();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_4)
                {
                    Singleton<GrowuptipsView>.Instance.Update();
                    Singleton<WingControl>.Instance.request1();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_6)
                {
                    // Skill changes alter the skill bonus inside WingAttr, so both are redrawn,
                    // and the skill tips are refreshed only if they are already open.
                    this.Skill();
                    this.WingAttr();
                    if (Singleton<SkilltipsView>.Instance.IsOpened)
                        Singleton<SkilltipsView>.Instance.Update();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_7)
                {
                    this.WingNow();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_8)
                {
                    UpdateGoodsNum();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_9)
                {
                    initWingGrid();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_10)
                {
                    // An equipment change updates the chooser panel and the attribute totals; the
                    // slot icons are redrawn on UPDATE_CODE_12.
                    Singleton<ChoiceequipView>.Instance.Update();
                    this.WingAttr();
                }
                else if (code == Singleton<WingNewMode>.Instance.UPDATE_CODE_12)
                {
                    this.Equip();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Bag changes alter the tip dots and the owned/needed count of the advance item.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                    UpdateGoodsNum();
                }
            }
        }

        /// <summary>
        /// With star 3, indices 0 and 1 get "star02" and the rest get "star01"; with star 1, none
        /// are lit.
        /// </summary>
        private void UpdateStar(int star)
        {
            oldStar = star;
            for (int i = 0; i < stars.Length; ++i)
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

        private void ShowStarEffect(byte newStar)
        {
            // Targets stars[newStar - 2], the last star UpdateStar lights for the new value; for
            // example, newStar 3 plays the effect on stars[1], and star 1 plays nothing.
            var index = newStar - 1;
            if (index > 0)
            {
                EffectMgr.Instance.CreateUIEffect("30063", (stars[index - 1]).transform.position, null, true);
            }

        }

        private void UpdateGoodsNum()
        {
            // Skipped at the top level and before the first WingNow, so the label keeps its last
            // text.
            if (winginfo.lvl != ADVANCE_MAX_LVL && wingnow != null)
            {
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
                var vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)wingnow.goods[0]);
                spr_useicon.SetItemIcon(vo.icon);
                // For example, owning 3 of 5 required shows "3/5" in red, and 5 or more shows it
                // in the normal colour.
                if (count < wingnow.goods[1])
                {
                    usetext.text = ColorConst.RedText(count + "/" + wingnow.goods[1]);
                }
                else
                {
                    usetext.text = ColorConst.Color1Text(count + "/" + wingnow.goods[1]);
                }
            }
        }

        private void WingNow()
        {
            // winginfo must be refreshed first, because every step below reads its level, star,
            // wish value, talent and growth.
            winginfo = Singleton<WingNewMode>.Instance.winginfo;
            if (!atuojj)
            {
                wingindex = winginfo.lvl - 1;
            }

            // wingDic is keyed by level, so the current row is the one keyed by winginfo.lvl.
            wingnow = ((SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)winginfo.lvl]);
            var wingvo = BaseDataMgr.instance.getEquipVo((uint)wingnow.wing);
            var wingName = GoodsConst.ConvertColorFormat(wingvo.color, true);
            wingjieshu.text = string.Format(wingName, wingnow.name);
            // shuju has to run before WingAttr, which reads the aptitude and growth arrays it
            // parses.
            shuju();
            WingAttr();
            // A level change from a non-zero recorded level reloads the wing id list and stops
            // auto mode, so a run never continues past the level it started on.
            if (jinjiechenggong != winginfo.lvl && jinjiechenggong != 0)
            {
                wingIdList = Singleton<WingNewMode>.Instance.WingAdvancedIdList;
                OnStopClick(null);
            }
            foreach (var sprite in attrgridsprites)
            {
                NGUITools.SetActive(sprite, false);
            }

            foreach (var sprite in attrgridlsattrs)
            {
                NGUITools.SetActive(sprite, false);
            }

            // Recorded only after the comparison above, so the next WingNow compares against this
            // level.
            jinjiechenggong = winginfo.lvl;
            this.Skill();
            this.UpdateTips();
            this.Equip();
            // At the top level the advance and reward panels are replaced by "none", and the
            // return skips JiangLi and ZfValue, which would read rows beyond the last level.
            if (winginfo.lvl == ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
                NGUITools.SetActive(fengxian, false);
                return;
            }
            this.JiangLi();
            this.ZfValue();
        }

        void shuju()
        {
            // Both lookups treat the first entry of aptitude_max and grow_max as an item id whose
            // attr string holds the multiplier data.
            var goodszizhivo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)wingnow.aptitude_max[0]);
            goodszizhiindex = StringUtils.GetArrayStringToInt2(goodszizhivo.attr);
            var growvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)wingnow.grow_max[0]);
            goodsgrowindex = StringUtils.GetArrayStringToInt(growvo.attr);
        }

        void WingAttr()
        {
            // Attribute rows for the current level and the current star, using the same 1-based
            // star index as elsewhere.
            var att = Singleton<WingNewMode>.Instance.GetWingGrowAttrs(winginfo.lvl)[winginfo.star - 1];


            for (int i = 0; i < att.Length; i++)
            {
                // Rows past the number of attribute labels are named nowhere, so the label list
                // bounds what is shown.
                if (i < attrnames.Count)
                {
                    attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)att[i].key) + "：";
                }
            }
            for (int i = 0; i < att.Length; i++)
            {
                // The total is the base value plus the aptitude/growth bonus, the skill bonus and
                // the equipment bonus. For example, with base 100, talent 10, multiplier 2, grow 5
                // and a growth factor of 2000, the first bonus is 10 * 2 + 5 * 0.2 * 10 * 2 = 40,
                // for 140 before the skill and equipment bonuses.
                float attrvalue = (float)att[i].val;
                //1.基础属性+资质加成+成长加成
                foreach (int[] x in goodszizhiindex)
                {
                    // A match on the attribute key adds the bonus using the multiplier from the
                    // row at the same position i, not from x.
                    if (x[0] == (int)att[i].key)
                    {
                        attrvalue = attrvalue + winginfo.talent * goodszizhiindex[i][1] +
                                    winginfo.grow * (goodsgrowindex[0] / 10000f) * winginfo.talent *
                                    goodszizhiindex[i][1];
                    }
                }
                //1.基础属性+技能属性 
                for (int j = 0; j < winginfo.skillList.Count; j++)
                {
                    var skillvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(winginfo.skillList[j].val);
                    if (skillvo.key == att[i].key)
                    {
                        attrvalue = attrvalue + skillvo.value;
                    }
                }
                // 1.基础属性+装备
                foreach (var value in Singleton<WingNewMode>.Instance.WingEquipList)
                {
                    // Each worn piece contributes its advance-equipment properties for its id and
                    // star, and only positive values matching this row's key are added.
                    var dic = GoodsConst.GetAdvanceEquipProperty(value.goodsId, value.star);
                    foreach (PropertyConst v in dic.Keys)
                    {
                        if (att[i].key == (uint)v && dic[v] > 0)
                        {
                            attrvalue = attrvalue + dic[v];
                        }
                    }
                }
                // 如果含有%
                bool isContainPercent = VoUtils.IsPercent((PropertyConst)(att[i].key));
                // Percent-type attributes go through VoUtils.GetAttrPercent; all others are
                // truncated to a whole number.
                if (isContainPercent == true)
                {
                    attrgridattrs[i].text = VoUtils.GetAttrPercent((ulong)attrvalue);
                }
                else
                {
                    attrgridattrs[i].text = ((uint)attrvalue).ToString();
                }
            }

            // With no wish value there is no gain to preview, so every gain label is hidden;
            // otherwise the same step formula as in DataUpdated runs on the cached winginfo.
            if (winginfo.bless == 0)
            {
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            else
            {
                SysWingGrowVo dwing = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)winginfo.lvl);
                float num = dwing.bless_value[winginfo.star - 1];
                uint[][] atts = dwing.att[winginfo.star - 1];
                uint[][] preAtts = null;
                if (winginfo.star == 1 && winginfo.lvl > 1)
                {
                    SysWingGrowVo preGrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>((uint)winginfo.lvl - 1);
                    preAtts = preGrowVo.att[preGrowVo.att.Length - 1];
                }
                else if (winginfo.star > 1)
                {
                    preAtts = dwing.att[(int)winginfo.star - 2];
                }

                if (preAtts != null)
                {
                    for (int i = 0; i < lab_LinShis.Length; i++)
                    {
                        NGUITools.SetActive(lab_LinShis[i], true);
                        lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((winginfo.bless / num) * (atts[i][1] - preAtts[i][1])));
                    }
                }
                else
                {
                    for (int i = 0; i < lab_LinShis.Length; i++)
                    {
                        NGUITools.SetActive(lab_LinShis[i], true);
                        lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"),
                            (uint)((winginfo.bless / num) * atts[i][1]));
                    }
                }
            }
            // Fight power comes from WingAdvancetipsMode.AllAttr, weighted by the player's job
            // attribute type and level, and is shown truncated to an int.
            float zhanli = GoodsConst.CalcFightPoint(WingAdvancetipsMode.AllAttr(),
                                  VoUtils.getAttType(MeVo.instance.job),
                                  MeVo.instance.Level);
            zhanlivalue.text = (int)zhanli + "";
        }

        void JiangLi()
        {
            // Each reward entry is an item id and a count, mapped by index onto adjianglis, which
            // holds two objects.
            int[][] rewards = wingnow.rewards;
            for (int i = 0; i < rewards.Length; ++i)
            {
                int[] reward = rewards[i];
                // AddMissingComponent reuses the container that an earlier refresh added.
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(adjianglis[i]);
                ic.initContainer();
                ic.setGoods((uint)reward[0], 0, true);
                ic.labelNumber.text = reward[1].ToString();
                ic.SetBind(0);
                ic.updateGoodsSprite(true);
            }
        }

        #endregion

        #region 技能装备相关

        void Skill()
        {
            // Skill icons line up with skillList by position, so skillitems needs at least as many
            // children as there are skills.
            var skilllist = Singleton<WingNewMode>.Instance.winginfo.skillList;
            for (int i = 0; i < skilllist.Count; i++)
            {
                var skill = skilllist[i];
                var skillvo = ((SysSkillBaseVo)BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill.val));
                var go = skillitems[i];
                UISprite skillicon = skillitems[i].FindInChild<UISprite>("icon");
                UISprite skillup = skillitems[i].FindInChild<UISprite>("uptips");
                skillicon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                skillicon.spriteName = skillvo.icon.ToString();
                skillicon.width = 60;
                skillicon.height = 60;
                NGUITools.SetActive(skillup, false);
                // A skill at level 0 is shown greyed out.
                if (skillvo.skill_lvl > 0)
                {
                    skillicon.IsGray = false;
                }
                else
                {
                    skillicon.IsGray = true;
                }
                // The up-tip shows when the bag holds at least goods_need[1] of the item
                // goods_need[0].
                if (skillvo != null && skillvo.goods_need.Length > 0)
                {
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)skillvo.goods_need[0]);
                    if (count >= skillvo.goods_need[1])
                    {
                        NGUITools.SetActive(skillup, true);
                    }
                }
                // Renaming the object to the skill id is what OnSkillClick parses to find the
                // skill.
                go.name = skill.val.ToString();
                go.GetComponent<Button>().onClick = OnSkillClick;
            }
        }

        /// <summary>
        /// 点击技能
        /// </summary>
        void OnSkillClick(GameObject go)
        {
            // The id comes from the object name set in Skill; the matching skillList entry's key
            // is passed along as the second argument.
            uint skillid = uint.Parse(go.name);

            Singleton<SkilltipsView>.Instance.OpenView(skillid, (int)Singleton<WingNewMode>.Instance.winginfo.skillList.Find(o => { return o.val == skillid; }).key);
        }
        public bool TrumpEquipTip()
        {
            // True if either the last filled slot had a better piece in the bag or the last empty
            // slot had a usable piece.
            if (trumpEquipTip1 || trumpEquipTip2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        void Equip()
        {
            var equiplist = Singleton<WingNewMode>.Instance.WingEquipList;
            // Slot i + 1 is matched against each worn piece's pos, and a later match overwrites an
            // earlier one.
            for (int i = 0; i < equipitems.Count; i++)
            {
                PGoods pGoods = null;
                for (int j = 0; j < equiplist.Count; j++)
                {
                    if (i + 1 == equiplist[j].pos)
                    {
                        pGoods = equiplist[j];
                    }
                }
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(equipitems[i]).initContainer();

                if (pGoods != null)
                {
                    ic.setGoods(pGoods.goodsId, 0, true);
                    ic.GoodsInfo = pGoods;
                    trumpEquipTip1 = trumpEquipCompare((byte)(i + 1), pGoods);
                    // The "melmeza" child of a filled slot is shown when the bag holds a stronger
                    // piece that the current level can wear.
                    NGUITools.FindChild(ic.gameObject, "melmeza").SetActive(trumpEquipTip1);
                }
                else
                {
                    ic.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
                    trumpEquipTip2 = trumpEquipInGoods((byte)(i + 1));
                    // An empty slot shows the placeholder icon and flags any bag piece for that
                    // slot that the current level can wear.
                    NGUITools.FindChild(ic.gameObject, "melmeza").SetActive(trumpEquipTip2);
                }
                ic.setTipsActive(false);
                ic.SetBind(0);
                ic.updateGoodsSprite(true);
                // The object name is the 1-based slot number that OnEquipClick parses.
                ic.gameObject.name = (i + 1).ToString();
                ic.onClick = OnEquipClick;
                ic.buttonType = Button.ButtonType.Custom;
            }
        }

        private bool trumpEquipInGoods(byte pos)
        {
            // Returns true as soon as one bag piece for this slot needs a level no higher than
            // wingnow.level; an empty list returns false.
            var goodslist = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.WingEquip, pos);
            if (goodslist.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < goodslist.Count; ++i)
            {
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(goodslist[i].goodsId).lvl <= wingnow.level)
                {
                    return true;
                }
            }
            return false;
        }

        bool trumpEquipCompare(byte pos, PGoods pg)
        {
            List<PGoods> goodslist = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.WingEquip, pos);
            if (goodslist.Count != 0)
            {
                for (int i = 0; i < goodslist.Count; ++i)
                {
                    // A bag piece counts only if getAtt rates it strictly higher than the worn
                    // piece and its required level is within the current wing level.
                    if ((getAtt(goodslist[i])) > (getAtt(pg)) && BaseDataMgr.instance.GetDataById<SysEquipVo>(goodslist[i].goodsId).lvl <= wingnow.level)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        private double getAtt(PGoods goods)
        {
            // Uses the first non-zero of hp, def_m and def_p, falling back to extra_attr[0][2];
            // without an equipment row the base is 0.
            double num = 0;
            SysEquipVo sysEquip = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (sysEquip != null)
            {
                if (sysEquip.hp != 0)
                {
                    num = sysEquip.hp;
                }
                else if (sysEquip.def_m != 0)
                {
                    num = sysEquip.def_m;
                }
                else if (sysEquip.def_p != 0)
                {
                    num = sysEquip.def_p;
                }
                else
                {
                    num = sysEquip.extra_attr[0][2];
                }
            }
            // Each star adds 20 percent of the base: hp 500 at star 2 gives 500 + 500 * 0.2 * 2 =
            // 700, and star 0 leaves the base unchanged.
            if (goods.star >= 1)
            {
                num += num * 0.2 * goods.star;
            }
            return num;
        }

        private void OnEquipClick(GameObject obj)
        {
            // The slot number from the object name selects both the slot and idList[slot - 1].
            Singleton<ChoiceequipView>.Instance.OpenView(byte.Parse(obj.name), AdvancetipsView.Tipstype.Wing, idList[byte.Parse(obj.name) - 1]);
        }
        #endregion

        #region 进阶相关
        void ZfValue()
        {
            // 不显示数字
            starGrid.cellWidth = 30;
            // Only level_2 - 1 star slots are shown; for example level_2 of 5 shows stars 0
            // through 3. The cell width is set before Reposition so the visible stars are packed
            // together.
            for (int i = 0; i < stars.Length; ++i)
            {
                NGUITools.SetActive(stars[i], i < (wingnow.level_2 - 1));
            }
            starGrid.Reposition();
            // When the level clears its wish value and none is stored, or when it never clears, a
            // fixed text is shown. When it clears and a value is stored, the text is left for the
            // countdown in Update.
            if (wingnow.clear && winginfo.bless == 0)
            {
                valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
            }
            else if (!wingnow.clear)
            {
                valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
            }

            UpdateStar((int)winginfo.star);
            // Uses the cap of the current star, as the slider in DataUpdated does.
            slider.value = (float)winginfo.bless / wingnow.bless_value[winginfo.star - 1];

            txt.text = winginfo.bless.ToString();
            UpdateGoodsNum();
        }

        /// <summary>
        /// 进阶
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            // A manual advance always ends auto mode. Short on goods, it opens the mall auto-buy,
            // whose confirmation sends request2(true), when autobuy is ticked, and the get-guide
            // otherwise; with enough goods it sends request2(false).
            atuojj = false;
            int ownnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
            if (ownnum < wingnow.goods[1])
            {
                if (this.autobuy.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(
                             (uint)wingnow.goods[0],
                             "WingAdvanced",
                             true,
                             () =>
                             {
                                 Singleton<WingControl>.Instance.request2(true);
                             });
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
                }
            }
            else
            {
                Singleton<WingControl>.Instance.request2(false);
            }
        }

        private void OnATJJClick(GameObject obj)
        {
            // Called by the button with a non-null object and by DataUpdated with null for every
            // chained step.
            int ownnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
            // Only a manual click with too few goods and autobuy off opens the guide and returns
            // before auto mode starts.
            if (obj != null && ownnum < wingnow.goods[1] && autobuy.value == false)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
                return;
            }

            // The buttons switch to the stop state only on the first call of a run.
            if (this.buttonac)
            {
                atuojj = true;
                UpdateButton();
                buttonac = false;
            }
            // A level change since the last WingNow ends the chain and reloads the data; the reply
            // then runs WingNow, which stops auto mode.
            if (Singleton<WingNewMode>.Instance.jinjiemsg != null && Singleton<WingNewMode>.Instance.jinjiemsg.lvl != jinjiechenggong &&
                   Singleton<WingNewMode>.Instance.jinjiemsg.lvl != 0)
            {
                this.atuojj = false;
                Singleton<WingControl>.Instance.request1();
                return;
            }

            // Running short mid-run asks to buy the item with autobuy on, and cancelling that
            // prompt stops the run. With autobuy off, the run stops at once.
            if (ownnum < wingnow.goods[1])
            {
                if (this.autobuy.value)
                {
                   ShowAutoBuyView(
                        (uint)wingnow.goods[0],
                        "WingAdvanced",
                        true,
                        () =>
                        {
                            Singleton<WingControl>.Instance.request2(true);
                        }, () =>
                        {
                            OnStopClick(null);
                        }
                   );
                }
                else
                {
                    OnStopClick(null);
                }
            }
            else
            {
                Singleton<WingControl>.Instance.request2(false);
            }
        }

        void UpdateButton()
        {
            // The stop button and the two advance buttons are never visible at the same time.
            btn_stop.SetActive(atuojj);
            btn_up.SetActive(!atuojj);
            btn_upauto.SetActive(!atuojj);
        }

        void OnStopClick(GameObject obj)
        {
            // Only clears the flags and buttons; a reply already on its way then finds atuojj
            // false and does not chain.
            atuojj = false;
            UpdateButton();
            buttonac = true;
        }

        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun,  ClickCallback cancelFun = null)
        {
            string name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            // The limit-goods entry is looked up under mall type 5 first and under type 1 if that
            // finds nothing.
            PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (goods == null)
            {
                goods = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }

            // The caller's useBindDiamond is replaced here by whether the player holds any bound
            // diamonds, which picks between the two price messages.
            useBindDiamond = MeVo.instance.bindingDiamond != 0L;

            string strMsg = null;
            if (useBindDiamond)
            {
                strMsg = string.Format(LanguageManager.GetWord("MallMode_300"), name, goods.price);
            }
            else
            {
                strMsg = string.Format(LanguageManager.GetWord("MallMode_200"), name, goods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(strMsg, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        #endregion
        void initWingGrid()
        {
            // Shows wingIdList[wingindex] on the model, with star 10 in Awaken mode and otherwise
            // the star WingMode has for that wing.
            Singleton<WingView>.Instance.ChangeWing(wingIdList[wingindex], subViewType == WingViewType.Awaken ? (byte)10 : Singleton<WingMode>.Instance.GetWingStar(wingIdList[wingindex]));
        }

        #region ModelLoad

        void onItemRelease(GameObject go, object data)
        {
            Singleton<WingEquipView>.Instance.CloseView();
        }

        void onItemRepeatePress(GameObject go, object data)
        {
            if (data != null)
            {
                // data must be a PGoods; null data opens nothing.
                PGoods goods = (PGoods)data;
                Singleton<WingEquipView>.Instance.OpenView(goods, false);
            }
        }

        void onEquipClick(GameObject go)
        {
            // Nothing happens while the model wears no wing.
            if (RoleModel.GetVo().WingId == 0) return;
            //当前已装备
            if (RoleModel.GetVo().WingId == MeVo.instance.WingId) { Singleton<WingControl>.Instance.request9(0); } else
            {
                byte t = 0;
                // Finds the grow level whose wing matches the previewed wing; if several match,
                // the last one wins, and if none match, t stays 0.
                foreach (object wingvo in Singleton<WingNewMode>.Instance.wingDic.Values)
                {
                    var vo = ((SysWingGrowVo)wingvo);
                    if (vo.wing == (int)RoleModel.GetVo().WingId)
                        t = (byte)vo.level;
                }
                //装备中
                wingindex = t - 1;
                // Sends the level to equip, moves the preview index to that level and asks the
                // closet to reload all its data.
                Singleton<WingControl>.Instance.request9(t);
                Singleton<ClosetControl>.Instance.request1(ClosetDataType.all);

            }

        }

        void loadRoleMode()
        {
            if (RoleModel == null)
            {
                // The model starts in the player's current fashion and wing, and LoadRoleCallBack
                // finishes setup once it has loaded.
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar,
                    LoadRoleCallBack, 2);
            }
        }

        void LoadRoleCallBack(GameObject go)
        {
            // The load may finish after the view object is gone, so the callback stops there.
            if (this.gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }

        void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Facing angle by job: 1 faces 180, 2 faces 175 and 3 faces 150 degrees, and any
                // other job keeps 180.
                float rotation = 180f;
                switch (MeVo.instance.job)
                {
                    case 1:
                        rotation = 180f;
                        break;
                    case 3:
                        rotation = 150f;
                        break;
                    case 2:
                        rotation = 175f;
                        break;
                }
                // Parented into the container with its local position and rotation reset, so the
                // turn above is relative to the container.
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(rotation, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, UnityEngine.LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                // The cloth object is set to idle at once and its collider is turned off.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        //设置翅膀
        public void ChangeWing(uint wingId, byte star)
        {
            // Before the model exists only the equip button is updated; the model picks up the
            // player's own wing when it is created.
            if (RoleModel != null)
            {
                RoleModel.ChangeWing(wingId, star);
            }
            setEquipBtn();
        }

        /// <summary>
        /// 设置按钮
        /// </summary>
        void setEquipBtn()
        {
            // Needs the model's vo and also wingnow, which the comparison below reads.
            if (RoleModel == null || RoleModel.GetVo() == null)
            {
                return;
            }
            // Wearing the previewed wing shows one label, a wing id above the current row's wing
            // hides the button, and any other wing shows the equip label.
            uint wid = RoleModel.GetVo().WingId;
            //当前已装备
            if (wid == MeVo.instance.WingId)
            {
                btn_equip.SetActive(true);
                btn_equip.label.text = LanguageManager.GetWord("ShenBingView_1300");
            } //已有更优翅膀
            else if (wid > wingnow.wing)
            {
                btn_equip.SetActive(false);
            } else
            {
                btn_equip.SetActive(true);
                btn_equip.label.text = LanguageManager.GetWord("ShenBingView_1400");
            }
        }

        public void destoryModel()
        {
            if (RoleModel != null)
            {
                // Disposes the model and clears the reference so the next loadRoleMode creates a
                // new one.
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
        #endregion

        protected override void HandleBeforeCloseView()
        {
            // Closing first ends any auto run and hides the next-level preview parts.
            OnStopClick(null);
            foreach (var sprite in attrgridsprites)
            {
                NGUITools.SetActive(sprite, false);
            }

            foreach (var sprite in attrgridlsattrs)
            {
                NGUITools.SetActive(sprite, false);
            }

            // When the wish value clears and some is stored, the tips view is opened with the
            // value, the current star's cap and an expiry. The expiry comes from winginfo if set,
            // else from the last advance reply, else 0.
            if (wingnow!=null && wingnow.clear && winginfo.bless != 0)
            {
                uint expireTime = 0;
                if (winginfo.blessExpire != 0)
                {
                    expireTime = winginfo.blessExpire;
                }
                else
                {
                    if (Singleton<WingNewMode>.Instance.jinjiemsg != null && Singleton<WingNewMode>.Instance.jinjiemsg.blessExpire != 0)
                    {
                        expireTime = Singleton<WingNewMode>.Instance.jinjiemsg.blessExpire;
                    }

                }
                Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)winginfo.bless, wingnow.bless_value[(int)Singleton<WingNewMode>.Instance.winginfo.star - 1], expireTime, AdvancetipsView.Tipstype.Wing);
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public override void Clear()
        {
            // The model is disposed before the base clear so it is not left behind once the view
            // is destroyed.
            destoryModel();
            base.Clear();
        }

        #region 翅膀切换
        void OnLeftthingClick(GameObject obj)
        {
            // Leaving a next-level preview hides its green preview parts, and the gain labels come
            // back if any wish value is stored.
            if (wingindex >= winginfo.lvl)
            {
                foreach (var sprite in attrgridsprites)
                {
                    NGUITools.SetActive(sprite, false);
                }

                foreach (var sprite in attrgridlsattrs)
                {
                    NGUITools.SetActive(sprite, false);
                }
                if ((Singleton<WingNewMode>.Instance.jinjiemsg != null &&
                    Singleton<WingNewMode>.Instance.jinjiemsg.bless != 0) || (winginfo.bless != 0))
                {
                    for (int i = 0; i < lab_LinShis.Length; i++)
                    {
                        NGUITools.SetActive(lab_LinShis[i], true);
                    }
                }
            }
            // Clamped at 0; for example, at owned level 3, moving left from the preview at index 3
            // lands on index 2, which is wing wingIdList[2] with the level 3 row.
            wingindex -= 1;
            if (wingindex <= 0)
            {
                curSeclectGoodsId = wingIdList[0];
                wingindex = 0;
            }
            else
            {
                curSeclectGoodsId = wingIdList[wingindex];
            }
            // The name label always comes from the row keyed wingindex + 1.
            var wingdata = ((SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)(wingindex + 1)]);
            var vo = BaseDataMgr.instance.getEquipVo((uint)wingdata.wing);
            var wingName = GoodsConst.ConvertColorFormat(vo.color, true);
            wingjieshu.text = string.Format(wingName, wingdata.name);
            //改变翅膀
            Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId, subViewType == WingViewType.Awaken ? (byte)10 : Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
        }

        void OnRightthingClick(GameObject obj)
        {
            // Moving past the owned level clamps to index winginfo.lvl and previews the row of
            // level lvl + 1. For example, at level 3, index 2 becomes 3 and the level 4 row is
            // previewed, while the gain labels are hidden.
            wingindex += 1;
            if (wingindex >= winginfo.lvl)
            {
                //最高能穿的翅膀（大于等于已点亮的翅膀就变为已亮的）
                wingindex = winginfo.lvl;
                // Needs wingIdList and wingDic entries beyond the owned level; Update hides this
                // arrow at ADVANCE_MAX_LVL - 1 and at the owned level.
                curSeclectGoodsId = wingIdList[(int)winginfo.lvl];
                WingLSAttr((SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)(wingindex + 1)]);
                for (int i = 0; i < lab_LinShis.Length; i++)
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            else
            {
                curSeclectGoodsId = wingIdList[wingindex];
            }
            var wingdata = ((SysWingGrowVo)Singleton<WingNewMode>.Instance.wingDic[(uint)(wingindex + 1)]);
            var vo = BaseDataMgr.instance.getEquipVo((uint)wingdata.wing);
            var wingName = GoodsConst.ConvertColorFormat(vo.color, true);
            wingjieshu.text = string.Format(wingName, wingdata.name);
            Singleton<WingView>.Instance.ChangeWing(curSeclectGoodsId, subViewType == WingViewType.Awaken ? (byte)10 : Singleton<WingMode>.Instance.GetWingStar(curSeclectGoodsId));
        }

        void WingLSAttr(SysWingGrowVo lsWing)
        {
            // Uses the first-star row of the previewed level.
            var att = Singleton<WingNewMode>.Instance.GetWingGrowAttrs((uint)lsWing.level)[0];

            for (int i = 0; i < att.Length; i++)
            {
                float attrvalue = (float)att[i].val;
                // Only the first four rows get the aptitude/growth bonus, read from the row at the
                // same position.
                if (i < 4)
                {
                    //1.基础属性+资质加成+成长加成
                    attrvalue = attrvalue + winginfo.talent * goodszizhiindex[i][1] +
                                winginfo.grow * (goodsgrowindex[0] / 10000f) * winginfo.talent *
                                goodszizhiindex[i][1];
                }
                //1.基础属性+技能属性 
                for (int j = 0; j < winginfo.skillList.Count; j++)
                {
                    var skillvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(winginfo.skillList[j].val);
                    if (skillvo.key == att[i].key)
                    {
                        attrvalue = attrvalue + skillvo.value;
                    }
                }
                // The previewed level's own skill adds its value to every row, on top of the
                // skills already owned.
                if (lsWing.skill.Length > 0)
                {
                    var skillvo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)lsWing.skill[1]);
                    attrvalue = attrvalue + skillvo.value;
                }
                NGUITools.SetActive(attrgridsprites[i], true);
                NGUITools.SetActive(attrgridlsattrs[i], true);
                // Rows 0 to 3 add the worn piece from slots 4, 3, 2 and 1 in turn, reading
                // att_p_max, def_p, def_m and hp, plus 20 percent per star; for example def_p 100
                // at star 2 adds 140.
                switch (i)
                {
                    case 0:
                        for (int j = 0; j < Singleton<WingNewMode>.Instance.WingEquipList.Count; j++)
                        {
                            if (Singleton<WingNewMode>.Instance.WingEquipList[j].pos == 4)
                            {
                                var goods = Singleton<WingNewMode>.Instance.WingEquipList[j];
                                var equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                                attrvalue += (float)(equipvo.att_p_max + goods.star * (equipvo.att_p_max * 0.2));
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < Singleton<WingNewMode>.Instance.WingEquipList.Count; j++)
                        {
                            if (Singleton<WingNewMode>.Instance.WingEquipList[j].pos == 3)
                            {
                                var goods = Singleton<WingNewMode>.Instance.WingEquipList[j];
                                var equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                                attrvalue += (float)(equipvo.def_p + goods.star * (equipvo.def_p * 0.2));
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < Singleton<WingNewMode>.Instance.WingEquipList.Count; j++)
                        {
                            if (Singleton<WingNewMode>.Instance.WingEquipList[j].pos == 2)
                            {
                                var goods = Singleton<WingNewMode>.Instance.WingEquipList[j];
                                var equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                                attrvalue += (float)(equipvo.def_m + goods.star * (equipvo.def_m * 0.2));
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < Singleton<WingNewMode>.Instance.WingEquipList.Count; j++)
                        {
                            if (Singleton<WingNewMode>.Instance.WingEquipList[j].pos == 1)
                            {
                                var goods = Singleton<WingNewMode>.Instance.WingEquipList[j];
                                var equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                                attrvalue += (float)(equipvo.hp + goods.star * (equipvo.hp * 0.2));
                            }
                        }
                        break;
                }
                // Rows past the fourth are shown divided by 100 with a percent sign, so 250 reads
                // "2.5%".
                if (i > 3)
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", (attrvalue / 100f) + "%");
                }
                else
                {
                    attrgridlsattrs[i].text = string.Format("[09C600]{0}[-]", attrvalue);
                }
            }
        }

        #endregion

        public override void Update()
        {
            // The countdown runs only while the level clears its wish value, some value is stored
            // and the expiry has not passed, and it rewrites the text at most once per second of
            // real time.
            if (wingnow!=null &&wingnow.clear && Singleton<WingNewMode>.Instance.winginfo != null && Singleton<WingNewMode>.Instance.winginfo.bless != 0 &&
                Singleton<WingNewMode>.Instance.winginfo.blessExpire >= ServerTime.Instance.Timestamp)
            {
                if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1
                    &&
                    valuetext != null)
                {
                    valuetext.text = this.GetDownCountStr();
                    lastUpdateDownCountTime = Time.realtimeSinceStartup;
                }
            }

            // Both arrows are reset every frame. The checks are exclusive, so at index 0 only the
            // left arrow is hidden, and the right one is hidden at the last table index or at the
            // owned level.
            btnrightthing.SetActive(true);
            btnleftthing.SetActive(true);
            if (wingindex == 0)
            {
                btnleftthing.SetActive(false);
            }
            else if (wingindex == ADVANCE_MAX_LVL - 1)
            {
                btnrightthing.SetActive(false);
            }
            else if (wingindex == winginfo.lvl)
            {
                btnrightthing.SetActive(false);
            }

            base.Update();
        }

        //倒计时
        public string GetDownCountStr()
        {
            // Seconds left are the expiry minus the server timestamp. More than a day (86400
            // seconds) shows the fixed clear or no-clear text, a negative value is clamped to 0,
            // and 0 shows the same fixed text.
            int sec = (int)Singleton<WingNewMode>.Instance.winginfo.blessExpire - ServerTime.Instance.Timestamp;
            {
                if (sec > 1 * 60 * 60 * 24)
                {
                    if (wingnow.clear)
                    {
                        return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
                    }
                    else if (!wingnow.clear)
                    {
                        return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
                    }
                }
            }

            if (sec < 0)
            {
                sec = 0;
            }

            string timestr = TimeUtil.GetTimeHhmmss(sec);
            if (sec == 0)
            {
                if (wingnow.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
                }
                else if (!wingnow.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
                }
            }
            // Any other remaining time is formatted by TimeUtil.GetTimeHhmmss into the countdown
            // template.
            return string.Format(LanguageManager.GetWord("WingView_2000"), timestr);
        }

        private void OnaptitudeClick(GameObject obj)
        {
            // The panel is given the current row's aptitude_max array, whose first entry shuju
            // also reads.
            Singleton<ZizhitipsView>.Instance.OpenView(wingnow.aptitude_max);
        }

        private void OngrowupClick(GameObject obj)
        {
            // The growth panel gets grow_max together with the aptitude item id, aptitude_max[0].
            Singleton<GrowuptipsView>.Instance.OpenView(wingnow.grow_max, wingnow.aptitude_max[0]);
        }

        #region  子界面注入技能以及装备时、

        private void UpdateSkillEquip(UIGrid grid)
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Transform t = grid.transform.GetChild(i);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(t.gameObject).initContainer();
                ic.setTipsActive(false);
                ic.SetBind(0);
                ic.updateGoodsSprite(true);

                if (grid == skillgrid)
                {
                    ic.onClick = (e) =>
                    {
                        Singleton<SkilltipsView>.Instance.OpenView();
                    };
                }
                else
                {
                    ic.onClick = (e) =>
                    {
                        if (ic.gameObject.name == "item")
                        {
                            Singleton<ChoiceequipView>.Instance.OpenView();
                        }
                        else
                        {
                            Singleton<WingEquipView>.Instance.OpenView();
                        }
                    };
                }
            }

        }
        public List<PGoods> GetEquip(byte pos)
        {
            // Returns the bag's wing equipment for the given slot, the same list trumpEquipInGoods
            // and trumpEquipCompare check.
            return Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.WingEquip,
                pos);
        }
        #endregion
    }
}
