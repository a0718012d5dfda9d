/*
 * Shows a tooltip panel for one equipment item. OpenViewByVo or OpenViewById store the goods
 * record, an optional equipment slot record and a display state, then open the view.
 * HandleAfterOpenView then loads the item's config row and fills the header labels, the attribute
 * sections through InitAttr and the action buttons through UpdateBtnGroup. The state decides which
 * buttons appear, where the panel is placed and how closing is routed; in BagShowCompare mode,
 * closing goes through EquiptTipsCompareView. The attribute sections share attrDic, which
 * InitBaseAttr fills and the strengthen and refine sections read, so InitBaseAttr has to run
 * first. While the panel is open, Update counts down the durability repair time, GoodsMode and
 * ChatMode events refresh durability, buttons, fight delta and praise count, and ClearData resets
 * the per-open state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.Equip;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.Role.Equip;
using Com.Game.Module.Chat;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.marry;
using com.game.module.SystemData;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using UnityEngine;
using XLua;
using com.net;

/// <summary>
/// The XLua Hotfix attribute lets Lua patches replace this class's methods at run time.
/// </summary>
[Hotfix]
public class EquiptTipsView : BaseView<EquiptTipsView>
{
    /// <summary>
    /// Read from config data once, when the instance is constructed.
    /// </summary>
    private readonly int maxRefineLv = BaseDataMgr.instance.GetPurifyMaxLv();
    /// <summary>
    /// Pool and layout grid for the action buttons; Init gives it the btn_temp template, and
    /// ShowFuncBtns takes pooled buttons from it by index.
    /// </summary>
    public ItemAsynCreater btnGrid;
    public Button btn_paimai;
    public Button btn_identify;
    public Button btn_advance;
    public Button btn_compose;
    public Button btn_show;
    public Button btn_fix;
    public Button btn_equip;
    public Button btn_streng;
    public Button btn_Praise;
    public Button btn_close;
    public Button btn_train;
    public Button btn_unbundling;

    public UILabel lab_needLvl;
    private UILabel lab_repairtime;
    public UILabel lab_durableName;
    public UILabel lab_Prasie;
    public UILabel lab_durable;
    public UILabel lab_name;
    public UILabel lab_parts;
    public UISprite spr_background;
    public UILabel lab_quality;
    public UILabel lab_fightPoint;
    public UILabel lab_job;
    public UILabel lab_lv;
    public UILabel lab_cur;

    public UISprite lab_fightjiantou;
    public ItemContainer item;
    /// <summary>
    /// Bind flag copied from the goods record in OpenViewByVo or set through SetBind, and applied
    /// to the item icon.
    /// </summary>
    private byte bind;
    /// <summary>
    /// moveUIlabel reads this array of labels and moves each one relative to needMovePiont.
    /// </summary>
    private UILabel[] needMoveLableArray;
    /// <summary>
    /// Holds lab_lv's local y as captured in Init; moveUIlabel uses it as the base height.
    /// </summary>
    private Vector3 needMovePiont;
    /// <summary>
    /// Slot number of the polish record shown in the xilian section. InitAttr resets it to 1, the
    /// arrow buttons step it, and InitXiLian clamps it to the range 1..polishAttrs.Count.
    /// </summary>
    private int xilianindex = 1;
    public Button leftbutton;
    public Button rightbutton;

    public GameObject refineStarGo;
    public GameObject baseAttrGo;
    public GameObject equipSkillGo;
    public GameObject insertAttrGo;
    public GameObject refineAttrGo;
    public GameObject strengthenAttrGo;
    public GameObject bestAttributeGO;
    public GameObject marrryRingStrenAttrGo;
    public GameObject superAttrGo;
    public GameObject xiLianAttrGo;
    public GameObject luckAttrGo;
    public GameObject specialAttrGo;
    /// <summary>
    /// Goods record of the item being shown. ClearData nulls it, and HandleAfterOpenView adopts the
    /// item container's record if it is null.
    /// </summary>
    private PGoods _pGoodsInfo;
    /// <summary>
    /// Slot record carrying refine, grade, luck and polish data; when it is null, the refine,
    /// strengthen, luck, star and xilian sections are left unfilled.
    /// </summary>
    private PEquipPos _equipPos;
    private uint _goodsId;
    /// <summary>
    /// The twelve refine star sprites that Init builds and InitRefineStar lights.
    /// </summary>
    private UISprite[] Stars;

    /// <summary>
    /// Display mode; it selects the buttons, the position and the close routing, and UpdateBtnGroup
    /// may switch it to FuncBtns.
    /// </summary>
    public EquiptTipsState State;

    public UIScrollView scrollView;
    public UITable table;
    /// <summary>
    /// Separator placed between an attribute name and its value in every section.
    /// </summary>
    private readonly string AttrGap = "：";
    private SysEquipVo _equipVo;

    private int[][] stren_att;

    /// <summary>
    /// Parsed from the config row's refine_att string in HandleAfterOpenView and cleared by
    /// ClearData.
    /// </summary>
    private int[][] refine_att;

    /// <summary>
    /// Runs at most once, at the end of the next HandleAfterOpenView, and is then cleared.
    /// </summary>
    public Action openCallBack;

    /// <summary>
    /// Label/handler pairs queued by AddFuncBtns; ShowFuncBtns turns them into buttons and then
    /// empties the list.
    /// </summary>
    private List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>> funcBtnsData = new List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>>();

    /// <summary>
    /// Fight value after equipping this item, as computed in UpdateFightInfo; 0 means no comparison
    /// is shown.
    /// </summary>
    public uint FightPoint;

    /// <summary>
    /// Property-to-value map of base attributes. InitBaseAttr rebuilds it, and InitStrengthenAttr
    /// and InitRefineAttr index it, so it must be filled before they run.
    /// </summary>
    private Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
    private List<PPolish> polishAttrs;

    /// <summary>
    /// Whether the xilian section should be shown; InitXiLian or the special-type branch of
    /// InitAttr sets it, and InitAttr reads it afterwards.
    /// </summary>
    private bool xilian = true;
    private bool HaveEquiptSkill;
    /// <summary>
    /// Number of luck config rows; InitLuckAttr never looks up a luck level above this count.
    /// </summary>
    private readonly int LUCK_MAX = BaseDataMgr.instance.GetDataListByType<SysLuckyExpVo>().Count;

    public bool IsShowLabFight = true;

    private bool isChatShow;
    /// <summary>
    /// Owner whose item is praised; OnPraiseClick replaces 0 with the player's own id.
    /// </summary>
    private ulong roleId = 0;

    /// <summary>
    /// Set in OpenViewByVo when RoleMode finds this instance id among the worn equipment.
    /// </summary>
    private bool isEquiped = false;

    /// <summary>
    /// Asset bundle path the base view loads the panel prefab from.
    /// </summary>
    public override string url
    {
        get
        {
            return "UI/Tips/EquipmentTips/EquiptTipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool IsAdaptive
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.SCALE; }
    }

    /// <summary>
    /// Resolves the child widgets by hierarchy path and binds the button handlers; the per-item
    /// content is filled later in HandleAfterOpenView.
    /// </summary>
    protected override void Init()
    {
        spr_background = FindInChild<UISprite>("spr_background");
        scrollView = FindInChild<UIScrollView>("panel");
        table = FindInChild<UITable>("panel/table");

        lab_name = FindInChild<UILabel>("lab_name");
        lab_parts = FindInChild<UILabel>("lab_parts");
        lab_quality = FindInChild<UILabel>("lab_quality");
        lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
        lab_fightjiantou = lab_fightPoint.gameObject.FindInChild<UISprite>("jiantou");

        lab_job = FindInChild<UILabel>("lab_job");
        lab_lv = FindInChild<UILabel>("lab_lv");
        lab_Prasie = FindInChild<UILabel>("praise");
        lab_durable = FindInChild<UILabel>("lab_durable");
        lab_durableName = FindInChild<UILabel>("durableName");

        lab_cur = FindInChild<UILabel>("lab_cur");
        lab_repairtime = FindInChild<UILabel>("repairtime");

        // Only the y coordinate is kept, because moveUIlabel keeps each label's own x and changes
        // only its height.
        needMovePiont = new Vector3(0, lab_lv.transform.localPosition.y, 0);

        // AddMissingComponent reuses an ItemContainer that is already on the object, or adds a new
        // one.
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();

        btnGrid = FindChild("btnGrid").AddComponent<ItemAsynCreater>();
        // The template object the grid clones when ShowFuncBtns asks for more pooled buttons than
        // exist.
        btnGrid.itemTemplete = FindChild("btnGrid/btn_temp");

        btn_equip = FindInChild<Button>("btnGrid/btn_equip");
        btn_equip.onClick = OnEquipBtnClick;
        btn_unbundling = FindInChild<Button>("btnGrid/btn_unbundling");
        // Passes the current goods record to SmeltUnbindView, then closes the tip.
        btn_unbundling.onClick = delegate(GameObject o)
        {
            Singleton<SmeltUnbindView>.Instance.OpenView(_pGoodsInfo);
            CloseView();
        };
        btn_streng = FindInChild<Button>("btnGrid/btn_streng");
        btn_streng.onClick = OnStrengBtnClick;
        btn_identify = FindInChild<Button>("btnGrid/btn_identify");
        btn_identify.onClick = OnIdentifyBtnClick;
        btn_compose = FindInChild<Button>("btnGrid/btn_compose");
        btn_compose.onClick = OnComposeBtnClick;
        btn_advance = FindInChild<Button>("btnGrid/btn_advance");
        btn_advance.onClick = OnAdvanceBtnClick;
        btn_show = FindInChild<Button>("btnGrid/btn_show");
        btn_show.onClick = OnShowEquip;
        btn_fix = FindInChild<Button>("btnGrid/btn_fix");
        btn_fix.onClick = OnFix;
        btn_Praise = FindInChild<Button>("btn_praise");
        btn_Praise.onClick = OnPraiseClick;
        btn_train = FindInChild<Button>("btn_train");
        btn_train.onClick = OnTrain;
        lab_needLvl = FindInChild<UILabel>("lab_needLvl");
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = OnCloseView;
        btn_paimai = FindInChild<Button>("btnGrid/btn_paimai");
        // Opens the auction sell view with both the goods type id and the instance id. The tip
        // closes even without a record, and OnCloseView handles the compare-mode routing.
        btn_paimai.onClick = delegate
        {
            if (_pGoodsInfo != null)
            {
                Singleton<AuctionSellView>.Instance.Open(_pGoodsInfo.goodsId, _pGoodsInfo.id,
                    AuctionMode.Opr.On);
            }
            OnCloseView(null);
        };

        refineStarGo = FindChild("refineStar");
        refineStarGo.SetActive(true);
        baseAttrGo = FindChild("panel/table/baseAttr");
        equipSkillGo = FindChild("panel/table/equipSkill");
        equipSkillGo.SetActive(false);
        refineAttrGo = FindChild("panel/table/refineAttr");
        bestAttributeGO = FindChild("panel/table/bestAttribute");
        strengthenAttrGo = FindChild("panel/table/strengthenAttr");
        luckAttrGo = FindChild("panel/table/luckAttr");
        xiLianAttrGo = FindChild("panel/table/xilianAttr");

        specialAttrGo = FindChild("panel/table/specialAttr");

        leftbutton = xiLianAttrGo.FindInChild<Button>("leftButton");
        leftbutton.onClick = OnLeftClick;
        rightbutton = xiLianAttrGo.FindInChild<Button>("rightButton");
        rightbutton.onClick = OnRightClick;

        superAttrGo = FindChild("panel/table/superAttr");

        // Twelve slots; InitRefineStar lights refine % 12 of them.
        Stars = new UISprite[12];

        GameObject star = FindChild("refineStar/star");
        UISprite sprite = star.GetComponent<UISprite>();
        // The template is set to the unlit sprite before cloning, so every clone starts unlit.
        sprite.spriteName = "star01";
        // Slot 0 reuses the template and later slots are clones under the same parent, placed 20
        // units apart on x. For example, with the template at x = -100, slot 3 lands at x = -40.
        for (int i = 0; i < Stars.Length; i++)
        {
            GameObject go = star;
            if (i > 0)
            {
                go = GameObject.Instantiate(star);
                go.transform.parent = star.transform.parent;
                go.transform.localScale = Vector3.one;
            }
            go.transform.localPosition = new Vector3(star.transform.localPosition.x + i*20, star.transform.localPosition.y);
            sprite = go.GetComponent<UISprite>();
            Stars[i] = sprite;
        }
    }

    /// <summary>
    /// Fills every section for the current item. _equipVo has to be loaded first, because the
    /// labels, attributes and buttons all read it.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        // Cleared on each open; Update writes the countdown back while the item is broken.
        lab_repairtime.text = string.Empty;
        SetToLayerTopUI();
        _equipVo = BaseDataMgr.instance.getEquipVo(_goodsId); // 目前以ID作为配置数据传入
        refine_att = StringUtils.GetArrayStringToInt2(_equipVo.refine_att);

        string color = GoodsConst.ConvertColorFormat(_equipVo.color);

        btn_train.SetActive(false);
        // For type 5, the third label shows a partner-related word chosen by which view is open.
        // The train button appears only when RoleView or GoodsView is open.
        if (_equipVo.type == 5)
        {
            if (Singleton<OtherInfoView>.Instance.IsOpened)
            {
                btn_train.SetActive(false);
                // Reads the first entry of RoleMode.otherAttr, the data behind OtherInfoView.
                lab_quality.text = Singleton<RoleMode>.Instance.otherAttr[0].loveId == 0
                    ? LanguageManager.GetWord("EquiptTipsView_6400")
                    : LanguageManager.GetWord("EquiptTipsView_6500") + Singleton<RoleMode>.Instance.otherAttr[0].loveName;
            }
            else if (Singleton<RoleView>.Instance.IsOpened || Singleton<GoodsView>.Instance.IsOpened)
            {
                lab_quality.text = MeVo.instance.IsSingleDog
                    ? LanguageManager.GetWord("EquiptTipsView_6600")
                    : LanguageManager.GetWord("EquiptTipsView_6700") + MeVo.instance.loveName;
                btn_train.SetActive(true);
            }
            else
            {
                btn_train.SetActive(false);
                lab_quality.text = string.Empty;
            }
        }
        else
        {
            lab_quality.text = _equipVo.grade + LanguageManager.GetWord("EquiptTipsView_5500");
        }

        if (_equipVo.job == 0)
        {
            lab_job.text = LanguageManager.GetWord("EquiptTipsView_2900");
        }
        else
        {
            // The job name is wrapped in red when it differs from the player's job, and in white
            // otherwise.
            lab_job.text = LanguageManager.GetWord("EquiptTipsView_3000") +
                           String.Format(_equipVo.job != MeVo.instance.job ? "[ff0000]{0}[-]" : "[FFFFFF]{0}[-]",
                               PlayerConst.getJobNameById((PlayerConst.PlayerJobConst) _equipVo.job));
        }

        lab_needLvl.color = Color.white;
        // Red when the required level is above the player's level, green otherwise.
        string lvlColor = _equipVo.lvl > MeVo.instance.Level ? "[FF0001]" : "[09C600]";
        // Levels above 150 are shown as a count of 150-level tiers plus a remainder. For example,
        // 310 gives 310/150 = 2 and 310 % 150 = 10, shown with words 6800 and 6900. An exact
        // multiple such as 300 is shown as 300/150 - 1 = 1 with word 7000.
        if (_equipVo.lvl > 150)
        {
            if (_equipVo.lvl % 150 != 0)
            {
                lab_needLvl.text = lvlColor + (_equipVo.lvl / 150) +
                                   LanguageManager.GetWord("EquiptTipsView_6800") + _equipVo.lvl % 150 +
                                   LanguageManager.GetWord("EquiptTipsView_6900");
            }
            else
            {
                lab_needLvl.text = lvlColor + (_equipVo.lvl / 150 - 1) +
                                   LanguageManager.GetWord("EquiptTipsView_7000");
            }
        }
        else
        {
            lab_needLvl.text = lvlColor + _equipVo.lvl + LanguageManager.GetWord("EquiptTipsView_7100");
        }

        UpdateDurable();

        lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetEquipPosName(_equipVo.pos);
        lab_lv.text = LanguageManager.GetWord("EquiptTipsView_3600") + _equipVo.lvl;
        lab_lv.color = ColorConst.Color4_color;
        if (_equipVo.lvl > MeVo.instance.Level)
        {
            lab_lv.color = ColorConst.red;
        }

        // InitAttr hides lab_fightPoint, so it must run before UpdateBtnGroup; in compare mode,
        // UpdateBtnGroup shows the fight delta again through UpdateFightInfo.
        InitAttr();

        UpdateBtnGroup();

        item.setTipsActive(false);
        // With a record, the container loads the item by type id and instance id. Without one, it
        // loads by config id with instance 0, and its built record becomes _pGoodsInfo.
        if (_pGoodsInfo != null)
        {
            item.setGoods(_pGoodsInfo.goodsId, _pGoodsInfo.id);
        }
        else
        {
            item.setGoods(_goodsId, 0);
            _pGoodsInfo = item.GoodsInfo;
        }

        // Reads equip[0], so the goods record must carry at least one equip entry.
        item.SetElement(_pGoodsInfo.equip[0].elemType);

        item.labelTrans.gameObject.SetActive(false);
        lab_name.text = String.Format(color, VoUtils.GetEquipNameShow(_pGoodsInfo));

        item.updateGoodsSprite();
        item.SetBind(bind);
        item.setMaskColor(Color.white);

        // The global click handler is installed one frame later through AddGlobalClick.
        CoroutineManager.StartCoroutine(AddGlobalClick());

        if (btn_close != null)
        {
            // In compare mode, the close button is hidden for the item that is already worn.
            if (State == EquiptTipsState.BagShowCompare && isEquiped)
            {
                btn_close.SetActive(false);
            }
            else
            {
                btn_close.SetActive(true);
            }
        }

        if (openCallBack != null)
        {
            openCallBack();
            openCallBack = null;
        }
    }

    /// <summary>
    /// While durability is 0 and the repair time is still ahead, shows the remaining time and
    /// blanks the durability label. Once that time has passed (but is not 0), shows word 500 and
    /// closes the tip.
    /// </summary>
    public override void Update()
    {
        if (_pGoodsInfo.durability == 0 && _pGoodsInfo.durabilityTime - ServerTime.Instance.Timestamp > 0)
        {
            var leftSeconds = (int) Math.Max(0, _pGoodsInfo.durabilityTime - ServerTime.Instance.Timestamp);
            if (leftSeconds > 0)
            {
                lab_repairtime.text = string.Format(LanguageManager.GetWord("EquiptRepairTipsView_200"),
                    TimeUtil.GetTimeMmss(leftSeconds));
                lab_durable.text = null;
            }
        }
        else if (_pGoodsInfo.durability == 0 && _pGoodsInfo.durabilityTime != 0)
        {
            lab_repairtime.text = LanguageManager.GetWord("EquiptRepairTipsView_500");
            CloseView();
        }
    }

    /// <summary>
    /// A config durability of 0 or less means the item has no durability, so both labels are
    /// cleared. Otherwise the label shows current/max, or a red word when current durability is 0.
    /// The name line appears only when durabilityName is set.
    /// </summary>
    private void UpdateDurable()
    {
        if (_equipVo.durability <= 0)
        {
            lab_durable.text = null;
            lab_durableName.text = null;
        }
        else
        {
            lab_durable.text = _pGoodsInfo.durability > 0
                ? String.Format(LanguageManager.GetWord("EquiptTipsView_5600"), _pGoodsInfo.durability,
                    _equipVo.durability)
                : "[FF0001]" + LanguageManager.GetWord("EquiptTipsView_5700");
            lab_durableName.text = string.IsNullOrEmpty(_pGoodsInfo.durabilityName)
                ? null
                : string.Format(LanguageManager.GetWord("EquiptTipsView_5800"), "[FF0001]", _pGoodsInfo.durabilityName);
        }
    }

    /// <summary>
    /// BagShowCompare leaves the position untouched. BagShow is pinned at x = -276. EquipListShow
    /// and NoBtns use x = -280 while IdentifyView is open and -130 otherwise. Every other state
    /// uses the base placement.
    /// </summary>
    public override void SelfAdaptive()
    {
        if (State == EquiptTipsState.BagShowCompare)
        {
            return;
        }
        if (State == EquiptTipsState.BagShow)
        {
            transform.localPosition = new Vector3(-276f, 0, 0);
            return;
        }
        if (State == EquiptTipsState.EquipListShow || State == EquiptTipsState.NoBtns)
        {
            if (Singleton<IdentifyView>.Instance.IsOpened)
            {
                transform.localPosition = new Vector3(-280f, 0, 0);
            }
            else
            {
                transform.localPosition = new Vector3(-130f, 0, 0);
            }
            return;
        }

        base.SelfAdaptive();
    }

    /// <summary>
    /// A click outside this panel closes it, unless a guide is showing. A click inside, or any
    /// click during a guide, re-arms the handler for the next click through AddGlobalClick.
    /// </summary>
    private void OnGlobalClickHandler(GameObject e)
    {
        if (!IsOpened || e == null)
        {
            return;
        }

        if (!CommonMode.IsChild(gameObject, e) && !Singleton<GuideModel>.Instance.IsShowGuide)
        {
            CloseView();
        }
        else
        {
            CoroutineManager.StartCoroutine(AddGlobalClick());
        }
    }

    /// <summary>
    /// Waits one frame before registering OnGlobalClickHandler with UICamera.
    /// </summary>
    IEnumerator AddGlobalClick()
    {
        yield return 1;
        UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler);
    }


    /// <summary>
    /// Rebuilds the button row from scratch: everything is hidden first, so each call reflects only
    /// the current state and record. NoBtns leaves the row empty.
    /// </summary>
    public void UpdateBtnGroup()
    {
        HideBtns();

        NGUITools.SetActive(lab_cur, false);

        if (State == EquiptTipsState.NoBtns)
        {
            return;
        }

        // Types 4 and 6 queue a single function button and switch the state to FuncBtns. The
        // switch persists, so later calls, such as from GoodsUpdate, also take the FuncBtns path.
        if (_equipVo.type == 4)
        {
            AddFuncBtns(LanguageManager.GetWord("EquiptTipsView_3800"),
                delegate(GameObject o)
                {
                    ViewManager.CloseAllView();
                    Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
                });
            State = EquiptTipsState.FuncBtns;
        }
        if (_equipVo.type == 6)
        {
            AddFuncBtns(LanguageManager.GetWord("Equip.BtnUp"),
                delegate(GameObject o)
                {
                    ViewManager.CloseAllView();
                    Singleton<ExchangeView>.Instance.OpenView(1);
                });
            State = EquiptTipsState.FuncBtns;
        }


        // FuncBtns shows only the queued buttons, including any queued by other callers through
        // the public AddFuncBtns.
        if (State == EquiptTipsState.FuncBtns)
        {
            ShowFuncBtns();
            return;
        }

        //是否可以鉴定
        bool identify = _pGoodsInfo.CanIdentify() && !_pGoodsInfo.IsIdentify();
        bool common = GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]);
        // An item with durability 0 cannot be equipped from the tip.
        bool durable = _pGoodsInfo.durability > 0;

        // Unidentified common equipment that can be identified gets only the identify button;
        // every other button stays hidden.
        if (identify && common)
        {
            btn_identify.SetActive(true);
        }
        else
        {
            switch (State)
            {
                // Compare mode: the equip button shows for an unworn item with durability left.
                // Unbind shows for bound (bind 1) star-2 items. lab_cur marks the worn item.
                // Auction shows for unbound items whose config lists an auction type. The fight
                // delta is refreshed.
                case EquiptTipsState.BagShowCompare:
                    btn_equip.SetActive(!isEquiped && durable);

                    btn_unbundling.SetActive(_pGoodsInfo.bind == 1 && _equipVo.star == 2);
                    NGUITools.SetActive(lab_cur, isEquiped);
                    btn_paimai.SetActive(_pGoodsInfo.bind == 0
                                         && _equipVo.auction_type != null && _equipVo.auction_type.Length > 0);
                    UpdateFightInfo();
                    break;
                case EquiptTipsState.BagShow:
                    btn_equip.SetActive(durable && durable);

                    btn_unbundling.SetActive(_pGoodsInfo.bind == 1 && _equipVo.star == 2);
                    btn_paimai.SetActive(_pGoodsInfo.bind == 0
                                         && _equipVo.auction_type != null && _equipVo.auction_type.Length > 0);
                    break;
                case EquiptTipsState.EquipListShow:
                    // The strengthen button is offered from the equipment list for common
                    // equipment only.
                    if (common)
                    {
                        btn_streng.SetActive(true);
                    }
                    break;
            }


            // lab_cur was set by the compare branch above, so these checks see the current state.
            // Repair is offered when durability is below the config maximum, except for the worn
            // item in compare mode. The show button is offered only when repair is not.
            if (_pGoodsInfo.durability < _equipVo.durability && (State != EquiptTipsState.BagShowCompare || !isEquiped))
            {
                btn_fix.SetActive(true);
            }
            else if (_equipVo.color >= (int) GoodsOrColor.WHITE && _equipVo.pos != (int) PartConst.PART_TIANJIANG
                     && !lab_cur.gameObject.activeSelf && _equipVo.pos != (int) PartConst.PART_TIANBING)
            {
                btn_show.SetActive(true);
            }

            // Advance is offered under the same color and position conditions as the show button.
            // Compose additionally needs a nonzero config target.
            if (_equipVo.color >= (int) GoodsOrColor.WHITE && _equipVo.pos != (int) PartConst.PART_TIANJIANG
                && !lab_cur.gameObject.activeSelf && _equipVo.pos != (int) PartConst.PART_TIANBING)
            {
                btn_advance.SetActive(true);
                btn_compose.SetActive(!(_equipVo.target == 0));
            }
        }

        // Lays out the buttons that are active.
        btnGrid.Reposition();
    }

    /// <summary>
    /// Walks the children from last to first and deactivates each one, including pooled function
    /// buttons.
    /// </summary>
    private void HideBtns()
    {
        int i = btnGrid.transform.childCount;
        while (--i > -1)
        {
            btnGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Searches the active children from last to first for a Button whose label text matches
    /// exactly; returns null when none matches.
    /// </summary>
    public Button GetActiveBtnByLabel(string str)
    {
        int i = btnGrid.transform.childCount;
        while (--i > -1)
        {
            GameObject go = btnGrid.transform.GetChild(i).gameObject;
            if (!go.activeSelf)
            {
                continue;
            }

            var btn = go.GetComponent<Button>();
            if (btn == null)
            {
                continue;
            }

            if (btn.label.text == str)
            {
                return btn;
            }
        }
        return null;
    }

    /// <summary>
    /// Only queues the pair; no button appears until ShowFuncBtns runs in FuncBtns state.
    /// </summary>
    public void AddFuncBtns(string lab, UIWidgetContainer.VoidDelegate handler)
    {
        var tuple = new com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>(lab, handler);
        funcBtnsData.Add(tuple);
    }

    /// <summary>
    /// Assigns pooled button i to queued entry i. The queue is cleared afterwards, so entries do
    /// not pile up across opens.
    /// </summary>
    private void ShowFuncBtns()
    {
        if (funcBtnsData.Count == 0 || State != EquiptTipsState.FuncBtns)
        {
            return;
        }

        for (int i = 0; i < funcBtnsData.Count; i++)
        {
            var tuple = funcBtnsData[i];
            Button btn = btnGrid.GetPoolItem<Button>(i);
            btn.SetActive(true);
            btn.label.text = tuple.item1;
            btn.onClick = tuple.item2;
        }
        btnGrid.Reposition();
        funcBtnsData.Clear();
    }


    /// <summary>
    /// Hides every optional section first; the Init methods then turn sections back on through
    /// SetAttrValue according to their content. Types 4, 5 and 6 skip the strengthen, refine, best
    /// and xilian sections, and only type 5 gets the special section.
    /// </summary>
    private void InitAttr()
    {
        strengthenAttrGo.SetActive(false);
        refineAttrGo.SetActive(false);
        bestAttributeGO.SetActive(false);
        equipSkillGo.SetActive(false);
        superAttrGo.SetActive(false);
        luckAttrGo.SetActive(false);
        xiLianAttrGo.SetActive(false);
        specialAttrGo.SetActive(false);

        InitRefineStar();
        // Runs before the strengthen and refine sections because it fills attrDic, which they
        // index.
        InitBaseAttr();

        bool special = false;
        switch (_equipVo.type)
        {
            case 4:
                special = true;
                break;
            case 6:
                special = true;
                break;
            case 5:
                special = true;

                InitSpecialAttr();
                break;
        }

        // Each open starts the xilian section on slot 1.
        xilianindex = 1;
        if (!special)
        {
            InitStrengthenAttr();
            InitRefineAttr();
            InitBestAttr();
            InitXiLian();
        }
        else
        {
            xiLianAttrGo.SetActive(false);
            xilian = false;
        }

        InitLuckAttr();

        InitSuperAttr();

        if (xilian)
        {
            // Even when there is xilian content, the section stays hidden in compare mode and when
            // there is no slot record.
            if ((State == EquiptTipsState.BagShowCompare) || (_equipPos == null))
            {
                xiLianAttrGo.SetActive(false);
            }
            else
            {
                xiLianAttrGo.SetActive(true);
            }
        }

        // Hidden here and shown again only by UpdateFightInfo, which UpdateBtnGroup calls in
        // compare mode.
        NGUITools.SetActive(lab_fightPoint, false);

        // The table is laid out again after the sections are toggled, so hidden sections take no
        // space and the scroll starts at the top.
        scrollView.ResetPosition();
        table.Reposition();
    }


    /// <summary>
    /// FightPoint is 0 for a worn item or another job's item; otherwise it is GoodsMode's fight
    /// value with this item equipped. An equal or zero value hides the label. A lower value shows
    /// the loss in red with the arrow turned -90 degrees, and a higher value shows the gain in
    /// green at +90; for example, 10000 against 10450 shows a green 450.
    /// </summary>
    private void UpdateFightInfo()
    {
        ulong curFight = MeVo.instance.FightPoint;
        FightPoint = isEquiped || _equipVo.job != MeVo.instance.job
            ? 0
            : (uint)Singleton<GoodsMode>.Instance.GetUpdateEquipFight(_pGoodsInfo.id);
        if (curFight == FightPoint || FightPoint == 0)
        {
            lab_fightPoint.gameObject.SetActive(false);
        }
        else if (curFight > FightPoint)
        {
            lab_fightPoint.gameObject.SetActive(true);
            lab_fightjiantou.spriteName = "zhiyin_3";
            lab_fightjiantou.transform.localRotation = Quaternion.Euler(0, 0, -90);
            lab_fightPoint.text = "[FF0001]" +(curFight - FightPoint);
        }
        else
        {
            lab_fightPoint.gameObject.SetActive(true);
            lab_fightjiantou.spriteName = "zhiyin_2";
            lab_fightjiantou.transform.localRotation = Quaternion.Euler(0, 0, 90);
            lab_fightPoint.text = "[09C600]" + (FightPoint - curFight);
        }
    }

    /// <summary>
    /// Fills attrDic and the base section. Type 4 takes wingAttr pairs. Type 5 takes the ring
    /// config's base_attr [property, value], plus ringStrenAttr[0] when present; for example, 100 +
    /// 30 gives 130. Type 6 shows GoodsConst's amulet text and returns early. Other types use
    /// GoodsConst.GetEquipProperty.
    /// </summary>
    private void InitBaseAttr()
    {
        string valt = string.Empty;
        string labt = string.Empty;
        if (_equipVo == null)
        {
            return;
        }

        bool wing = _equipVo.type == 4;
        bool special = false;

        attrDic.Clear();
        if (wing)
        {
            special = true;
            foreach (var attrInfoPair in _pGoodsInfo.equip[0].wingAttr)
            {
                attrDic.Add((PropertyConst)attrInfoPair.key, (int)attrInfoPair.val);
            }
        }
        else if (_equipVo.type == 5)
        {
            special = true;
            var ring = BaseDataMgr.instance.GetDataById<SysRingVo>((uint) _equipVo.id);
            if (_pGoodsInfo.equip[0].ringStrenAttr.Count == 0)
            {
                attrDic.Add((PropertyConst)ring.base_attr[0], (int)ring.base_attr[1]);
            }
            else
            {
                attrDic.Add((PropertyConst)ring.base_attr[0], (int)_pGoodsInfo.equip[0].ringStrenAttr[0] + (int)ring.base_attr[1]);
            }
        }
        else
        {
            if (_equipVo.type == 6)
            {
                special = true;
                valt = GoodsConst.GetAmuletPropertyDesc(_equipVo, "{0}" + AttrGap + "[09C600]{1}[-]\n");
                foreach (PropertyConst key in attrDic.Keys)
                {
                    if (attrDic[key] == 0 || key == PropertyConst.att_p_max
                        || key == PropertyConst.att_p_min
                        || key == PropertyConst.att_m_max
                        || key == PropertyConst.att_m_min)
                    {
                        continue;
                    }
                    valt += PlayerConst.getPropertyNameById(key, false) + AttrGap +
                            string.Format("[09C600]{0}[-]\n", attrDic[key]);
                }

                SetAttrValue(baseAttrGo, SubStringEndBr("[9d7354]" + valt));
                return;
            }
            // attrDic now refers to the dictionary this call returns, and the next InitBaseAttr
            // clears that dictionary.
            attrDic = GoodsConst.GetEquipProperty(_pGoodsInfo);
        }

        // Zero values and the four attack min/max keys are skipped here. Each listed value gets
        // any suit bonus text appended.
        foreach (PropertyConst key in attrDic.Keys)
        {
            if (attrDic[key] == 0 || key == PropertyConst.att_p_max
                || key == PropertyConst.att_p_min
                || key == PropertyConst.att_m_max
                || key == PropertyConst.att_m_min)
            {
                continue;
            }
            labt += PlayerConst.getPropertyNameById(key, false) + AttrGap;
            valt += string.Format("[09C600]{0}[-]\n",
                attrDic[key] + GetSuitAtt(attrDic[key]));
        }

        // For normal equipment with a nonzero attack range, the label and value text are replaced
        // by a single range line. For example, p_min 50 and p_max 80 give "50-80". Indexing these
        // four keys requires them to be present in attrDic.
        if (!special)
        {
            if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
            {
                labt = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + AttrGap;
                valt = "[09C600]" + attrDic[PropertyConst.att_p_min] + "-" + attrDic[PropertyConst.att_p_max] +
                       GetSuitAtt(attrDic[PropertyConst.att_p_min], attrDic[PropertyConst.att_p_max]) + "[-]";
            }
            else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
            {
                labt = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + AttrGap;
                valt = "[09C600]" + attrDic[PropertyConst.att_m_min] + "-" + attrDic[PropertyConst.att_m_max] +
                       GetSuitAtt(attrDic[PropertyConst.att_m_min], attrDic[PropertyConst.att_m_max]) + "[-]";
            }
        }
        SetAttrValue(baseAttrGo, labt, SubStringEndBr(valt), string.Empty);
    }

    /// <summary>
    /// Returns bonus text when the player's top suit entry (curSuit[0]) is at least this item's
    /// prefix. The rate comes from suit_att rows [threshold, percent]: an exact threshold match for
    /// curSuit[1] uses that row, and the first higher threshold uses the row before it. For
    /// example, with rows [2,5],[4,10],[6,20] and a count of 5, the rate is 10/100, so att1 200
    /// gives "(+20)". If no row stops the loop, the rate stays 0 and the text is empty.
    /// </summary>
    private string GetSuitAtt(int att1, int att2 = 0)
    {
        string str = string.Empty;

        var curSuit = Singleton<RoleMode>.Instance.GetSuitInfo(); // 当前八重最高的套装

        if (_pGoodsInfo.prefix > 0 && curSuit[0] > 0
            && curSuit[0] >= _pGoodsInfo.prefix) //当前是有装备等级符合的套装才加成
        {
            float rate = 0;
            var suitVo = BaseDataMgr.instance.GetDataById<SysSuitVo>((uint) curSuit[0]); // 套装类型对应的类型
            for (int i = 0; i < suitVo.suit_att.Length; i++)
            {
                if (suitVo.suit_att[i][0] > curSuit[1])
                {
                    rate = suitVo.suit_att[i - 1][1]/100f;
                    break;
                }
                else if (suitVo.suit_att[i][0] == curSuit[1])
                {
                    rate = suitVo.suit_att[i][1]/100f;
                    break;
                }
            }

            if (rate != 0 && att2 == 0)
            {
                str = String.Format("(+{0})【{1}】", (int)(att1 * rate), suitVo.name);
            }
            else if (rate != 0)
            {
                // Two-value form for attack ranges, starting on a new line and scaling both ends
                // by the same rate.
                str = String.Format("\n+({0}-{1})【{2}】", (int)(att1 * rate), (int)(att2 * rate), suitVo.name);
            }
        }
        return str;
    }

    /// <summary>
    /// Lists each nonzero gem property RuneMode reports for the slot, one per line.
    /// </summary>
    private void InitInsertAttr()
    {
        string valt = string.Empty;
        Dictionary<PropertyConst, int> dic = Singleton<RuneMode>.Instance.getEquiptGemProperDic(_equipPos);
        if (dic.Count != 0)
        {
            foreach (PropertyConst key in dic.Keys)
            {
                if (dic[key] == 0)
                {
                    continue;
                }
                valt += PlayerConst.getPropertyNameById(key, false) + AttrGap + dic[key] + "\n";
            }
        }

        SetAttrValue(insertAttrGo, SubStringEndBr(valt));
    }

    /// <summary>
    /// Needs a slot record. Only refine additions whose base value in attrDic is positive are
    /// listed. The label is rewritten on each match while the values accumulate. With no match, the
    /// section stays hidden. Suit bonus = refine value * suit att / 100 in integer math; for
    /// example, 37 and 20 give 7.
    /// </summary>
    private void InitRefineAttr()
    {
        string valt = string.Empty;
        int params_refine = 0;
        if (_equipPos != null)
        {
            params_refine = _equipPos.refine;
            var refineProperties = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_goodsId, _equipPos);
            foreach (PropertyConst key in refineProperties.Keys)
            {
                if (attrDic[key] > 0)
                {
                    string suitname = string.Empty;

                    var curSuit = VoUtils.GetSuitVo(_pGoodsInfo); // 当前八重选择的最高的套装
                    if (_pGoodsInfo != null && curSuit != null)
                    {
                        int suitadd = refineProperties[key]*curSuit.att/100;
                        suitname = "(+" + suitadd + ")" + String.Format(LanguageManager.GetWord("ForgingView_100"),
                            curSuit.name);
                    }
                    valt += string.Format("[09C600]{0}[-]\n", "+" + refineProperties[key] + suitname);
                    SetAttrValue(refineAttrGo,
                        PlayerConst.getPropertyNameById(key, false) + AttrGap, SubStringEndBr("[9d7354]" + valt),
                        string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// extra_attr rows are [property, mode, value]. Mode 1 shows value/100 as a percentage, so 250
    /// becomes +2.5%; any other mode shows the raw value.
    /// </summary>
    private void InitBestAttr()
    {
        string valt = string.Empty;
        string labt = string.Empty;
        int params_best = 0;
        if (_equipVo != null)
        {
            params_best = _equipVo.extra_attr.Length;

            if (params_best > 0)
            {
                foreach (uint[] item in _equipVo.extra_attr)
                {
                    labt += (PlayerConst.getPropertyNameById((PropertyConst)item[0], false)) + AttrGap + "\n";
                    if(item[1] == 1)
                    {
                        valt += String.Format("[09C600]{0}[-]\n", "+" + (float)item[2]/100 + "%" );
                    }
                    else
                    {
                        valt += String.Format("[09C600]{0}[-]\n", "+" + (float)item[2]);
                    }
                }
            }
        }
        SetAttrValue(bestAttributeGO, SubStringEndBr(labt), SubStringEndBr(valt), String.Empty);
    }

    /// <summary>
    /// Needs a slot record. Every nonzero non-attack key in attrDic is listed with the same
    /// StrengthenMode value, plus a suit bonus of value * att / 100. If the item has an attack
    /// range, a single attack line replaces the whole text.
    /// </summary>
    private void InitStrengthenAttr()
    {
        string valt = string.Empty;
        string labt = string.Empty;
        // 锻造
        int params_strength = 0;
        if (_equipPos != null)
        {
            params_strength = _equipPos.grade;
            if (params_strength >= 0)
            {
                foreach (PropertyConst key in attrDic.Keys)
                {
                    if (attrDic[key] == 0 || key == PropertyConst.att_p_max
                        || key == PropertyConst.att_p_min
                        || key == PropertyConst.att_m_max
                        || key == PropertyConst.att_m_min)
                    {
                        continue;
                    }
                    string suitname = string.Empty;

                    var curSuit = VoUtils.GetSuitVo(_pGoodsInfo); // 当前八重选择的最高的套装
                    if (_pGoodsInfo != null && curSuit != null)
                    {
                        int suitadd = Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos)*
                                      curSuit.att/100;
                        suitname = "(+" + suitadd + ")" + String.Format(LanguageManager.GetWord("ForgingView_100"),
                            curSuit.name);
                    }

                    labt += PlayerConst.getPropertyNameById(key, false) + AttrGap;
                    valt += string.Format("[09C600]{0}[-]\n", "+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos) + suitname);
                }

                // The suit bonus is computed once for the attack line that may replace the list.
                var curSuit2 = VoUtils.GetSuitVo(_pGoodsInfo); // 当前八重选择的最高的套装
                string suitname2 = String.Empty;
                if (_pGoodsInfo != null && curSuit2 != null)
                {
                    int suitadd = Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos)*
                                  curSuit2.att/100;
                    suitname2 = "(+" + suitadd + ")" + String.Format(LanguageManager.GetWord("ForgingView_100"),
                        curSuit2.name);
                }
                if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
                {
                    labt = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, false) + AttrGap;
                    valt = "[09C600]" + "+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos) +
                           suitname2 + "[-]";
                }
                else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
                {
                    labt = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, false) + AttrGap;
                    valt = "[09C600]" + "+" + Singleton<StrengthenMode>.Instance.GetStrenProperty(_pGoodsInfo, _equipPos) +
                           suitname2 + "[-]";
                }
            }
        }
        SetAttrValue(strengthenAttrGo, labt, SubStringEndBr(valt), string.Empty);
    }

    /// <summary>
    /// Skipped for the PART_TIANBING position. Items that cannot be identified, or are not
    /// identified yet, show a grey notice. Identified items list each appraise entry in its own
    /// color; percentage values are divided by 100 and rounded to two places, so 1234 gives 12.34%.
    /// </summary>
    private void InitSuperAttr()
    {
        string strText = string.Empty;
        if (_equipVo.pos != (int) PartConst.PART_TIANBING && _equipVo != null)
        {
            if (!IdentifyPGoods.CanIdentify(_pGoodsInfo))
            {
                strText = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5100");
            }
            else if (!IdentifyPGoods.IsIdentify(_pGoodsInfo))
            {
                strText = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5200");
            }
            else
            {
                List<PEquipAppraise> appraiseAttr = _pGoodsInfo.equip[0].appraiseAttr;
                foreach (var appraise in appraiseAttr)
                {
                    string valt = appraise.isPerc? Math.Round(((float)appraise.val /100),2) +"%": appraise.val.ToString();
                    string attr = PlayerConst.getPropertyNameById((PropertyConst) appraise.type, false) + AttrGap + valt;
                    strText += ColorUtils.GetEquipColor(appraise.color, attr) + "\n";
                }
            }
        }

        SetAttrValue(superAttrGo, SubStringEndBr(strText), string.Empty);
    }

    /// <summary>
    /// Only PART_TIANBING items fill this section. The value is special_attr[1] plus
    /// ringStrenAttr[1]; when that list is non-empty it needs at least two entries, because index 1
    /// is read.
    /// </summary>
    private void InitSpecialAttr()
    {
        string strText = string.Empty;
        if (_equipVo.pos == (int) PartConst.PART_TIANBING)
        {
            var ringStrengthVo = BaseDataMgr.instance.GetDataById<SysRingVo>((uint) _equipVo.id);
            ulong value;
            if (_pGoodsInfo.equip[0].ringStrenAttr.Count == 0)
            {
                value = ringStrengthVo.special_attr[1];
            }
            else
            {
                value = _pGoodsInfo.equip[0].ringStrenAttr[1] + ringStrengthVo.special_attr[1];
            }
            var ringData =VoUtils.RoleAttrFormat((PropertyConst) ringStrengthVo.special_attr[0],
                value, total: true, single: true, greenColor: false, split: AttrGap);
            strText += ringData;
        }

        SetAttrValue(specialAttrGo, SubStringEndBr(strText), String.Empty);
    }

    /// <summary>
    /// Shows one polish slot across five labels, zhuan1 to zhuan5. It runs only in EquipListShow
    /// with at least one record; otherwise it clears the xilian flag. num counts empty labels. When
    /// the chosen slot is entirely empty and several slots exist, it falls back to slot Count - 1
    /// with title word 6000; for example, with 3 slots it shows slot 2.
    /// </summary>
    private void InitXiLian()
    {
        // Number of attribute labels in the section.
        int params_polish = 5;

        if (_equipPos != null)
        {
            polishAttrs = _equipPos.polishAttrs;

            var curSuit = VoUtils.GetSuitVo(_pGoodsInfo); // 当前八重选择的最高的套装

            if (polishAttrs.Count == 0 || State != EquiptTipsState.EquipListShow)
            {
                xilian = false;
                return;
            }

            if (xilianindex > polishAttrs.Count)
            {
                xilianindex = polishAttrs.Count;
            }
            else if (xilianindex < 1)
            {
                xilianindex = 1;
            }

            UILabel lab_title = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "zhuan");
            lab_title.text = String.Format(LanguageManager.GetWord("EquiptTipsView_5900"), xilianindex);

            int num = 0;
            for (int i = 0; i < params_polish; i++)
            {
                string str = string.Empty;

                // 装备洗练
                PPolish p_polish = GetCurSlot(xilianindex);
                if (i >= p_polish.polish.Count || p_polish.polish[i] == 0)
                {
                    str = string.Empty;
                }
                else
                {
                    SysPolishVo vo;//不作为返回值
                    str = GetPropertyString(p_polish.polish[i], curSuit, out vo);
                }

                string tempNum = (i + 1).ToString();
                UILabel lab_temp = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "Attrs/zhuan" + tempNum);
                lab_temp.text = str;
                if (string.IsNullOrEmpty(str))
                {
                    ++num;
                }
            }

            // The fallback pass fills the labels again for the new slot but does not recount num.
            if (polishAttrs.Count > 1 & num == params_polish)
            {
                xilianindex = polishAttrs.Count - 1;
                lab_title.text = string.Format(LanguageManager.GetWord("EquiptTipsView_6000"), xilianindex);
                for (int i = 0; i < params_polish; i++)
                {
                    string str = string.Empty;

                    // 装备洗练
                    PPolish p_polish = GetCurSlot(xilianindex);
                    if (i >= p_polish.polish.Count || p_polish.polish[i] == 0)
                    {
                        str = string.Empty;
                    }
                    else
                    {
                        SysPolishVo vo;//不作为返回值
                        str = GetPropertyString(p_polish.polish[i], curSuit, out vo);
                    }

                    string tempNum = (i + 1).ToString();
                    UILabel lab_temp = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "Attrs/zhuan" + tempNum);
                    lab_temp.text = str;
                }
            }

            // The title and arrows appear only when there is more than one slot to switch between.
            if (polishAttrs.Count > 1)
            {
                NGUITools.SetActive(lab_title, true);
                leftbutton.SetActive(true);
                rightbutton.SetActive(true);
            }
            else
            {
                NGUITools.SetActive(lab_title, false);
                leftbutton.SetActive(false);
                rightbutton.SetActive(false);
            }


            // A single slot with all five labels empty hides the section.
            if (num == params_polish && polishAttrs.Count == 1)
            {
                xiLianAttrGo.SetActive(false);
                xilian = false;
            }
            else
            {
                xilian = true;
            }
        }
    }

    /// <summary>
    /// Linear search for the record whose slot equals index; returns null when none matches.
    /// </summary>
    private PPolish GetCurSlot(int index)
    {
        foreach (var val in _equipPos.polishAttrs)
        {
            if (index == val.slot)
            {
                return val;
            }
        }

        return null;
    }

    /// <summary>
    /// Steps back one slot and rebuilds; InitXiLian clamps the index, so pressing left at slot 1
    /// goes to 0 and is reset to 1.
    /// </summary>
    void OnLeftClick(GameObject go)
    {
        AddSlot("left");

        InitXiLian();
    }

    /// <summary>
    /// Steps forward one slot and rebuilds; past the last slot, InitXiLian clamps back to
    /// polishAttrs.Count.
    /// </summary>
    void OnRightClick(GameObject go)
    {
        AddSlot("right");

        InitXiLian();
    }

    /// <summary>
    /// Any string other than "left" moves forward.
    /// </summary>
    private void AddSlot(string str)
    {
        if (str == "left")
        {
            xilianindex--;
        }
        else
        {
            xilianindex++;
        }
    }

    /// <summary>
    /// Formats one polish attribute from its config row, with star count and a color string taken
    /// from ColorStrings at color - 1. Suit bonus = att / 100 * value, truncated to long; for
    /// example, att 15 and value 200 give 30. Any exception returns a single space with vo null;
    /// that space is not empty, so InitXiLian counts the label as filled.
    /// </summary>
    private string GetPropertyString(uint id, SysSuitVo suitVo,out SysPolishVo vo)
    {
        try
        {
            vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
            long suitadd = 0;
            string suitname = string.Empty;

            if (_pGoodsInfo != null && suitVo != null)
            {
                suitadd = (long) (suitVo.att/100f*vo.value);
                suitname = "[09C600](+" + suitadd + ")" + String.Format(LanguageManager.GetWord("ForgingView_100"),
                    suitVo.name);
            }

            string text =
                PlayerConst.getPropertyNameById((PropertyConst) vo.attr, false);

            text =
                String.Format(LanguageManager.GetWord("EquiptTipsView_6100"),
                    VoUtils.RoleAttrFormat((PropertyConst) vo.attr, (ulong) vo.value, false, true, true, "：", String.Empty, String.Empty), vo.star,
                    ColorUtils.ColorStrings[vo.color - 1]) + suitname;
            return text;
        }
        catch
        {
            vo = null;
            return " ";
        }
    }

    /// <summary>
    /// Shows the item skill's name and description, or a grey notice when there is none.
    /// PART_TIANBING items show nothing. HaveEquiptSkill records whether a skill id was found.
    /// </summary>
    private void InitEquipSkill()
    {
        string valt = string.Empty;

        HaveEquiptSkill = false;
        uint id = VoUtils.GetEquiptSkillID(_pGoodsInfo);
        if (id > 0)
        {
            HaveEquiptSkill = true;
            var skillbase = BaseDataMgr.instance.GetSysSkillBaseVo(id);
            valt = skillbase.name + AttrGap + skillbase.desc;
        }
        else
        {
            valt = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5300");
        }

        if (_equipVo.pos == (int) PartConst.PART_TIANBING)
        {
            valt = String.Empty;
        }

        SetAttrValue(equipSkillGo, SubStringEndBr(valt));
    }

    /// <summary>
    /// Only the weapon slot (PART_ARM) shows luck, and the section is active exactly when that
    /// holds. The next level for the config lookup is luck + 1, capped at LUCK_MAX; for example,
    /// with a cap of 10, luck 4 looks up 5 and luck 10 looks up 10.
    /// </summary>
    private void InitLuckAttr()
    {
        bool isWeipon = _equipPos != null && _equipPos.pos == (int) PartConst.PART_ARM;

        if (isWeipon)
        {
            byte luckLevel = _equipPos.luck;
            byte _tempLevel = luckLevel;
            if (luckLevel < LUCK_MAX)
            {
                _tempLevel = (byte) (luckLevel + 1);
            }
            uint luckExp = BaseDataMgr.instance.GetDataById<SysLuckyExpVo>(_tempLevel).exp;

            string valt = ColorConst.Color4Text(LanguageManager.GetWord("EquiptTipsView_6200")) +
                String.Format("[09C600]{0}[-]\n", luckLevel.ToString());
            SetAttrValue(luckAttrGo, SubStringEndBr(valt), string.Empty);
        }

        luckAttrGo.SetActive(isWeipon);
    }

    /// <summary>
    /// Two-column form: shows the "lab" and "value" labels and hides "lab_value". It then reapplies
    /// the type-based visibility. Types 4 and 6 show only the base section; type 5 shows base and
    /// special. Other types light the star row and show this section only when it has text.
    /// </summary>
    private void SetAttrValue(GameObject go, string labt, string valt, string title = "")
    {
        //从gameObject里找到名字为title的UILabel
        var vuLabl = NGUITools.FindInChild<UILabel>(go, "value");
        UILabel labl = NGUITools.FindInChild<UILabel>(go, "lab");
        UILabel lab_value = NGUITools.FindInChild<UILabel>(go, "lab_value");
        vuLabl.gameObject.SetActive(true);
        labl.gameObject.SetActive(true);
        lab_value.gameObject.SetActive(false);


        labl.text = labt;
        vuLabl.text = valt;
        if (!string.IsNullOrEmpty(title))
        {
            UILabel lab = NGUITools.FindInChild<UILabel>(go, "title");
            if (lab != null)
            {
                lab.text = title;
            }
        }

        if (_equipVo.type == 4 || _equipVo.type == 6)
        {
            baseAttrGo.SetActive(true);
            refineStarGo.SetActive(false);
            equipSkillGo.SetActive(false);
            refineAttrGo.SetActive(false);
            bestAttributeGO.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
        }
        else if (_equipVo.type == 5)
        {
            baseAttrGo.SetActive(true);
            specialAttrGo.SetActive(true);
            refineStarGo.SetActive(false);
            equipSkillGo.SetActive(false);
            refineAttrGo.SetActive(false);
            bestAttributeGO.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
        }
        else
        {
            refineStarGo.SetActive(true);
            go.SetActive(!(string.IsNullOrEmpty(valt) && string.IsNullOrEmpty(labt)));
        }
    }

    /// <summary>
    /// One-column form: shows "lab_value" alone and hides the two column labels. It applies the
    /// same type-based visibility as the two-column form, but here the star row is left alone for
    /// ordinary types.
    /// </summary>
    private void SetAttrValue(GameObject go, string value, string title = "")
    {
        //从gameObject里找到名字为title的UILabel

        var valtLab = NGUITools.FindInChild<UILabel>(go, "value");
        UILabel labl = NGUITools.FindInChild<UILabel>(go, "lab");
        UILabel lab_value = NGUITools.FindInChild<UILabel>(go, "lab_value");
        valtLab.gameObject.SetActive(false);
        labl.gameObject.SetActive(false);
        lab_value.gameObject.SetActive(true);

        lab_value.text = value;
        if (!string.IsNullOrEmpty(title))
        {
            UILabel lab = NGUITools.FindInChild<UILabel>(go, "title");
            if (lab != null)
            {
                lab.text = title;
            }
        }

        if (_equipVo.type == 4 || _equipVo.type == 6)
        {
            baseAttrGo.SetActive(true);
            refineStarGo.SetActive(false);
            equipSkillGo.SetActive(false);
            refineAttrGo.SetActive(false);
            bestAttributeGO.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
        }
        else if (_equipVo.type == 5)
        {
            baseAttrGo.SetActive(true);
            specialAttrGo.SetActive(true);
            refineStarGo.SetActive(false);
            equipSkillGo.SetActive(false);
            refineAttrGo.SetActive(false);
            bestAttributeGO.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
        }
        else
        {
            go.SetActive(!(string.IsNullOrEmpty(value)));
        }
    }

    /// <summary>
    /// Removes one trailing newline; for example, "a\nb\n" becomes "a\nb". A string of length 1 is
    /// returned unchanged, even a lone "\n".
    /// </summary>
    private string SubStringEndBr(string str)
    {
        if (!string.IsNullOrEmpty(str) && str.Length > 1)
        {
            char c = str[str.Length - 1];
            if (c.Equals('\n'))
            {
                return str.Substring(0, str.Length - 1);
            }
        }
        return str;
    }

    /// <summary>
    /// Clears the previous item's data first when the panel is already open. Without a given slot
    /// record, EquipListShow and BagShowCompare fetch it from RoleMode using the first equip
    /// entry's position. The container's world position becomes the popup anchor, and isEquiped is
    /// resolved by instance id before OpenView.
    /// </summary>
    public void OpenViewByVo(PGoods equip, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, GameObject container = null,
        ulong roleId = 0,
        bool isChatShow = false, PEquipPos equipPos = null)
    {
        if (IsOpened)
        {
            ClearData();
        }
        popupRule = rule;
        _pGoodsInfo = equip;
        _equipPos = equipPos;

        if (_equipPos == null && equip.equip.Count > 0)
        {
            if (state == EquiptTipsState.EquipListShow || state == EquiptTipsState.BagShowCompare)
            {
                _equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.equip[0].pos);
            }
        }

        _goodsId = _pGoodsInfo.goodsId;
        State = state;
        this.roleId = roleId;
        this.isChatShow = isChatShow;

        if (container != null)
        {
            SetClickWorldPos(container.transform.position.x, container.transform.position.y);
        }
        bind = equip.bind;


        isEquiped = Singleton<RoleMode>.Instance.getEquipById(_pGoodsInfo.id) != null;
        OpenView();
    }

    /// <summary>
    /// Also updates the icon immediately if the item container already exists.
    /// </summary>
    public void SetBind(byte bind)
    {
        this.bind = bind;
        if (item != null)
        {
            item.SetBind(bind);
        }
    }

    /// <summary>
    /// Builds a goods record from a config id, with optional appraise entries, and opens it with no
    /// owner and no chat flag.
    /// </summary>
    public void OpenViewById(uint goodsId, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule,
        GameObject container = null,
        PEquipPos equipPos = null, List<PEquipAppraise> appraiseAttr=null)
    {
        _pGoodsInfo =
            GoodsConst.BuildEquipPGoodsInfo(goodsId, appraiseAttr:appraiseAttr);
        OpenViewByVo(_pGoodsInfo, state, rule, container, 0, false, equipPos);
    }

    public override float GetPanelWidth()
    {
        return spr_background.width;
    }

    /// <summary>
    /// The background height plus a fixed 50-unit margin.
    /// </summary>
    public override float GetPanelHeight()
    {
        return spr_background.height + 50;
    }

    /// <summary>
    /// Unbound items (bind 0) go through an OK/Cancel confirmation first. The instance id is copied
    /// to a local before that, because closing runs ClearData and nulls _pGoodsInfo before the
    /// callback may fire. The equip set is the one selected in EquipSetView when it is open, else
    /// the player's current set.
    /// </summary>
    private void OnEquipBtnClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            if (_pGoodsInfo.bind == 0)
            {
                var goodsId = _pGoodsInfo.id;
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("EquiptTipsView_6300"), "OK_CANCEL",
                    delegate
                    {
                        Singleton<Equip1Control>.Instance.requestTakeOnEquip(goodsId, Singleton<GoodsMode>.Instance.EQUIP_BAG_REPOS,
                            Singleton<EquipSetView>.Instance.IsOpened? Singleton<EquipSetView>.Instance.curEquipSet:MeVo.instance.EquipSet);

                        CloseView();
                    });
            }
            else
            {
                Singleton<Equip1Control>.Instance.requestTakeOnEquip(_pGoodsInfo.id, Singleton<GoodsMode>.Instance.EQUIP_BAG_REPOS,
                    Singleton<EquipSetView>.Instance.IsOpened ? Singleton<EquipSetView>.Instance.curEquipSet : MeVo.instance.EquipSet);

                CloseView();
            }
        }
    }

    /// <summary>
    /// PART_TIANBING items go to guide 227. Other items preselect their position in SimpleEquipList
    /// and go to guide 2 with the config row.
    /// </summary>
    private void OnStrengBtnClick(GameObject go)
    {
        ViewManager.CloseAllView();
        if (_equipVo.pos == (int) PartConst.PART_TIANBING)
        {
            UIGuideConst.openByUIGuideID(227);
        }
        else
        {
            Singleton<SimpleEquipList>.Instance.preSelectPos = _equipVo.pos;
            UIGuideConst.openByUIGuideID(2, _equipVo);
        }
    }

    /// <summary>
    /// The id is read before CloseAllView, which may close this tip and clear _pGoodsInfo.
    /// </summary>
    private void OnIdentifyBtnClick(GameObject go)
    {
        var goodsId = _pGoodsInfo.id;
        ViewManager.CloseAllView();
        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, goodsId);
    }

    /// <summary>
    /// Same flow as identify, opening the "again" page.
    /// </summary>
    private void OnAdvanceBtnClick(GameObject go)
    {
        var goodsId = _pGoodsInfo.id;
        ViewManager.CloseAllView();
        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, goodsId);
    }

    /// <summary>
    /// Same flow as identify, opening the compose page.
    /// </summary>
    private void OnComposeBtnClick(GameObject go)
    {
        var goodsId = _pGoodsInfo.id;
        ViewManager.CloseAllView();
        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.compose, goodsId);
    }

    /// <summary>
    /// The repository passed depends on where the item sits: the worn list for EquipListShow, the
    /// bag otherwise.
    /// </summary>
    private void OnFix(GameObject go)
    {
        Singleton<GoodsControl>.Instance.FixEquip(_pGoodsInfo, _equipVo,
            State == EquiptTipsState.EquipListShow ? Singleton<GoodsMode>.Instance.EQUIP_REPOS : Singleton<GoodsMode>.Instance.EQUIP_BAG_REPOS);
        CloseView();
    }

    private void OnTrain(GameObject go)
    {
        ViewManager.CloseAllView();
        Singleton<MarryLifeView>.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Ring);
    }

    /// <summary>
    /// A player in a guild chooses between world and guild chat; everyone else posts to world chat
    /// directly.
    /// </summary>
    private void OnShowEquip(GameObject go)
    {
        uint goodsId = _pGoodsInfo.id;
        if (MeVo.instance.guildId > 0)
        {
            ConfirmMgr.Instance.ShowCommonAlert(
                LanguageManager.GetWord("TrumpInfoView_1700"),
                LanguageManager.GetWord("TrumpInfoView_1800"),
                delegate { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World); },
                LanguageManager.GetWord("TrumpInfoView_1900"),
                delegate { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.Guild); },
                LanguageManager.GetWord("TrumpInfoView_1800"));
        }
        else
        {
            Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
        }
    }

    /// <summary>
    /// Praises the item for roleId, or for the player when roleId is 0.
    /// </summary>
    private void OnPraiseClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            if (roleId == 0)
            {
                roleId = MeVo.instance.Id;
            }
            Singleton<ChatControl>.Instance.ReqParise(roleId, 1, _pGoodsInfo.id);
        }
    }

    /// <summary>
    /// Must remove exactly the handlers RegisterUpdateHandler adds, so events do not reach a closed
    /// tip.
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        Singleton<GoodsMode>.Instance.dataUpdated -= GoodsUpdate;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        Singleton<GoodsMode>.Instance.dataUpdated += GoodsUpdate;
    }

    /// <summary>
    /// After a repair, reloads the record from the worn equipment first and then from the bag, then
    /// refreshes durability and buttons. A fight update refreshes only the fight delta.
    /// </summary>
    private void GoodsUpdate(object sender, int code)
    {
        if (code == Singleton<GoodsMode>.Instance.UPDATE_FIX)
        {
            uint goodsId = _pGoodsInfo.id;
            _pGoodsInfo = Singleton<RoleMode>.Instance.getEquipById(goodsId);
            if (_pGoodsInfo == null)
            {
                _pGoodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsById(goodsId);
            }
            UpdateDurable();
            UpdateBtnGroup();
        }else if (code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP_FIGHT)
        {
            UpdateFightInfo();
        }
    }

    /// <summary>
    /// param is a uint array of [result, goods instance id], where result 1 is success.
    /// UPDATE_PRAISE2 shows the stored praise count plus one. UPDATE_PRAISE shows the count from a
    /// freshly fetched record.
    /// </summary>
    private void DataHandlerParm(object sender, int code, object param)
    {
        uint[] _id = param as uint[];
        if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE2 && _id[0] == 1)
        {
            if (_pGoodsInfo.id == _id[1])
            {
                lab_Prasie.text = (_pGoodsInfo.praise + 1u).ToString();
            }
            return;
        }

        if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE && _id[0] == 1) // Suc
        {
            PGoods pGoods = GoodsConst.GetEquipPGoodsInfoById(_id[1]);
            if (_pGoodsInfo.id == _id[1])
            {
                lab_Prasie.text = pGoods.praise.ToString();
            }
        }
    }

    /// <summary>
    /// Per-item data is reset on every close, so the next open starts clean.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        ClearData();
    }

    /// <summary>
    /// Resets the per-open fields; NoBtns becomes the state until the next open sets one.
    /// </summary>
    private void ClearData()
    {
        openCallBack = null;

        isChatShow = false;
        roleId = 0;

        this._goodsId = 0;
        this._pGoodsInfo = null;
        this.refine_att = null;
        State = EquiptTipsState.NoBtns;
    }


    /// <summary>
    /// Only common equipment with a position, not type 4, and with a slot record updates the stars;
    /// otherwise they keep their previous sprites. Lit count = refine % 12. A multiple of 12 lights
    /// all twelve only when refineGrade * 12 &lt; refine: refine 24 with grade 1 lights 12, with
    /// grade 2 lights 0, and refine 26 lights 2.
    /// </summary>
    private void InitRefineStar()
    {
        bool identify = _pGoodsInfo.equip[0].pos > 0 && GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]) &&
                        _equipVo.type != 4;
        if (!identify)
        {
            return;
        }
        if (_equipPos == null)
        {
            return;
        }

        int activeStar = _equipPos.refine % 12;
        if (activeStar == 0 && _equipPos.refineGrade * 12 < _equipPos.refine)
        {
            activeStar = 12;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            if (activeStar <= i)
            {
                Stars[i].spriteName = "star01";
            }
            else
            {
                Stars[i].spriteName = "star02";
            }
        }
    }


    /// <summary>
    /// True raises every listed label 10 units above the captured height; false returns them to it.
    /// </summary>
    private void moveUIlabel(bool isMove)
    {
        if (isMove)
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(
                    needMoveLableArray[i].transform.localPosition.x, needMovePiont.y + 10f, 0);
            }
        }
        else
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(
                    needMoveLableArray[i].transform.localPosition.x, needMovePiont.y, 0);
            }
        }
    }

    /// <summary>
    /// Uses CommonMode's alpha tween for the open animation.
    /// </summary>
    protected override void AddOpenTween()
    {
        showTween = Singleton<CommonMode>.Instance.GetOpenViewAlphaTween(gameObject);
    }

    /// <summary>
    /// In compare mode, closing is handed to EquiptTipsCompareView instead of closing this view
    /// directly.
    /// </summary>
    public override void CloseView()
    {
        if (State == EquiptTipsState.BagShowCompare)
        {
            Singleton<EquiptTipsCompareView>.Instance.CloseView();
            return;
        }

        base.CloseView();
    }

    /// <summary>
    /// Button-handler form of CloseView with the same compare-mode routing.
    /// </summary>
    public void OnCloseView(GameObject go)
    {
        if (State == EquiptTipsState.BagShowCompare)
        {
            Singleton<EquiptTipsCompareView>.Instance.CloseView();
            return;
        }

        base.CloseView();
    }
    
    /// <summary>
    /// Closes this view directly, bypassing the compare-mode routing.
    /// </summary>
    public void BaseCloseView()
    {
        base.CloseView();
    }

    /// <summary>
    /// Moves the whole panel hierarchy to the TopUI layer.
    /// </summary>
    protected void SetToLayerTopUI()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
    }

    /// <summary>
    /// Moves the whole panel hierarchy to the Viewport layer.
    /// </summary>
    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }
}
