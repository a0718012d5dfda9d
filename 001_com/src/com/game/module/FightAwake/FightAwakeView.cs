/*
 * Drives the fight-awake advancement panel. Init binds the widgets once, HandleAfterOpenView loads
 * the star effects and asks FightAwakeControl for data, and FightAwakeMode events then refresh
 * each section. Two levels are tracked side by side: m_CurFightSpiritInfo holds the server state
 * (level, star, bless, active level), while m_CurFightSpiritLvl is the level the player browses
 * with the left and right arrows, which LoadMode keeps between 1 and one past the reached level.
 * The attributes, star row, skill icons, cost panel and 3D model are redrawn from these two values
 * whenever either changes. Advancing is a request to FightAwakeControl whose result comes back as
 * an UPDATE_FIGHT_SPIRIT_ADVANCE event; in auto mode that event calls the advance handler again,
 * so auto advancing runs until OnStopClick, a level change or a shortage with auto-buy off ends
 * it.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.StormDay;
using com.game.module.test;
using com.game.manager;
using com.game.module.SystemData;
using com.game.utils;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Proto;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.game.module.FightAwake
{
    using com.game.module.Mall;
    using com.game.vo;

    /// <summary>
    /// Widget fields are filled once by Init. The numeric fields hold the view's copy of the server
    /// state and the browsing position, which the Update* methods read, so those methods assume
    /// UpdateMountInfo has run at least once.
    /// </summary>
    internal class FightAwakeView : BaseView<FightAwakeView>
    {
        private Button btn_equip;
        private Button btnGotoGet;
        private Button btn_left;
        private Button btn_right;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UICenterOnChild centerOnChild;
        private SpinWithMouse modelSpin;
        private BaseDisplay PetModel;
        private GameObject modelContainer;
        private GameObject gridItemBase;
        private GameObject wingListGo;
        private GameObject noneObj;
        private GameObject desc;
        private UILabel wingjieshu;
        private UILabel zhanlivalue;
        private UIGrid attrgrid;
        private UILabel usetext;
        private UILabel txt;
        private UISprite spr_useIcon;
        private UISlider slider;
        private UIToggle btn_Autobuy;
        private Button btn_up;
        private Button btn_upauto;
        private Button btn_stop;
        private List<UILabel> m_SkillLvl;
        private List<UILabel> m_NormalSkillLvl;
        private List<UISprite> m_SkillSprite;
        private List<UISprite> m_NormalSkillSprite;
        private List<Button> m_SkillBtns;
        private List<Button> m_NormalSkillBtns;
        private GameObject none;
        private GameObject advance;
        private GameObject objRbt;
        private UISprite fengxian;
        private UISprite hhhd_up;
        private UILabel labFull;
        /// <summary>
        /// One row per level below the top, one sprite per star in that row, indexed as [level -
        /// 1][star slot]; built in Init from the children of the stars node.
        /// </summary>
        private UISprite[][] allStars;
        /// <summary>
        /// GameObject of each star row, at the same index as allStars; UpdateGoodsInfo shows only
        /// the row of the browsed level.
        /// </summary>
        private GameObject[] allStarLvls;
        /// <summary>
        /// Temporary blessing-bonus label of each attribute row, at the same index as m_AttrNames
        /// and as the attribute tables read in UpdateLinShi.
        /// </summary>
        private UILabel[] lab_LinShis;
        /// <summary>
        /// Set in Init to the number of star rows plus one, so 9 rows give a top level of 10. That
        /// level has no star row and shows the none panel instead of the advance panel.
        /// </summary>
        private int ADVANCE_MAX_LVL;
        private List<UILabel> m_AttrNames;
        private List<UILabel> m_AttrNum;
        private List<UISprite> m_AttrSprites;
        private List<UILabel> m_AttrAddnum;
        private const int SPELLBOOK_ADVANCE_MAX_LVL = 9;

        /// <summary>
        /// One star effect per level slot, loaded asynchronously after the view opens; it stays
        /// null until the load finishes, which UpdateStar checks.
        /// </summary>
        private GameObject[] effectObjs;
        /// <summary>
        /// Effect placed on the last star of the shown row and visible only while that star is lit.
        /// </summary>
        private GameObject bigEffect;

        /// <summary>
        /// Server level recorded at the end of UpdateMountInfo. An advance result with a different
        /// level means the level went up, which ends auto advancing and refetches info.
        /// </summary>
        private int jinjiechenggong;
        /// <summary>
        /// Star value at the last attribute refresh; advance results compare against it so
        /// attributes are recomputed only when the star changes.
        /// </summary>
        private int oldStar;
        /// <summary>
        /// Server state cached by UpdateMountInfo; it is null until the first info update arrives,
        /// and handlers that index star rows or bless tables depend on it.
        /// </summary>
        private FightSpiritInfoMsg_108_1 m_CurFightSpiritInfo;
        /// <summary>
        /// Table row for the reached level, not the browsed one; it supplies the cost item, the
        /// bless thresholds and the passive skills.
        /// </summary>
        private SysFightAwakeVo m_CurFightAwakeVo;
        /// <summary>
        /// Level being browsed; 0 means not yet set, in which case UpdateMountInfo starts it at the
        /// active level.
        /// </summary>
        private uint m_CurFightSpiritLvl;
        /// <summary>
        /// True while auto advancing, which makes each advance result trigger the next attempt.
        /// </summary>
        private bool m_IsAtuojj;
        /// <summary>
        /// True while auto mode may be entered. OnAutoJJClick clears it on its first call so later
        /// calls from advance results skip the button swap, and OnStopClick sets it again.
        /// </summary>
        private bool buttonac;

        public FightAwakeView()
        {
            // buttonac starts true so the first auto click enters auto mode.
            this.buttonac = true;
            this.lastUpdateDownCountTime = -1f;
        }

        public override ViewLayer layerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override int panelID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0xea;
            }
        }

        /// <summary>
        /// Level of the model currently built; LoadMode rebuilds the model only when the browsed
        /// level differs from it or when none has been built yet.
        /// </summary>
        private uint modeLvl = 0u;

        private SysFightAwakeVo m_CurShowFightAwakeVo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            // Each optional widget is stored only when found, otherwise its field stays null.
            // Widgets used right after lookup without a check, such as btn_equip, the arrows,
            // btn_Autobuy and the up and stop buttons, must exist in the prefab.
            if (null != FindChild("desc"))
            {
                this.desc = this.FindChild("desc");
            }

            if (null != FindChild("list"))
            {
                this.wingListGo = this.FindChild("list");
            }

            if (null != FindChild("list/ScrollView/Grid/1"))
            {
                this.gridItemBase = this.FindChild("list/ScrollView/Grid/1");
            }

            if (null != FindInChild<UIScrollView>("list/ScrollView"))
            {
                this.scrollView = this.FindInChild<UIScrollView>("list/ScrollView");
            }

            if (null != FindInChild<UIGrid>("list/ScrollView/Grid"))
            {
                this.grid = this.FindInChild<UIGrid>("list/ScrollView/Grid");
            }

            if (null != FindInChild<UICenterOnChild>("list/ScrollView/Grid"))
            {
                this.centerOnChild = this.FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            }

            if (null != FindInChild<SpinWithMouse>("left/roleBg"))
            {
                this.modelSpin = this.FindInChild<SpinWithMouse>("left/roleBg");
            }

            if (null != FindChild("left/modelContainer"))
            {
                this.modelContainer = this.FindChild("left/modelContainer");
            }

            if (null != FindInChild<Button>("left/btn_equip"))
            {
                this.btn_equip = this.FindInChild<Button>("left/btn_equip");
            }

            // The equip button starts hidden with the FightAwakeView_400 text; UpdateMountInfo and
            // UpdateEquipBtn show it and switch its label once data arrives.
            this.btn_equip.label.text = LanguageManager.GetWord("FightAwakeView_400");
            this.btn_equip.SetActive(false);
            this.btn_equip.onClick = new UIWidgetContainer.VoidDelegate(this.onGoOutSpellbookClick);

            if (null != FindInChild<Button>("left/btn_leftthing"))
            {
                this.btn_left = this.FindInChild<Button>("left/btn_leftthing");
            }

            this.btn_left.onClick = new UIWidgetContainer.VoidDelegate(this.OnLeftClick);

            if (null != FindInChild<Button>("left/btn_rightthing"))
            {
                this.btn_right = this.FindInChild<Button>("left/btn_rightthing");
            }

            this.btn_right.onClick = new UIWidgetContainer.VoidDelegate(this.OnRightClick);

            if (null != FindInChild<UILabel>("advanced/new/advance/full"))
            {
                this.labFull = this.FindInChild<UILabel>("advanced/new/advance/full");
            }

            if (null != FindChild("advanced/new/advance/rbt"))
            {
                this.objRbt = this.FindChild("advanced/new/advance/rbt");
            }

            // The child count of the stars node sets both the top level and the size of the star
            // arrays built below.
            GameObject stars = this.FindChild("advanced/new/advance/stars");
            this.ADVANCE_MAX_LVL = stars.transform.childCount + 1;
            this.m_SkillLvl = new List<UILabel>();
            this.m_NormalSkillLvl = new List<UILabel>();
            this.m_SkillSprite = new List<UISprite>();
            this.m_NormalSkillSprite = new List<UISprite>();
            this.m_SkillBtns = new List<Button>();
            this.m_NormalSkillBtns = new List<Button>();
            // Only one active-skill slot is bound, at index 0. The normal-skill lists take every
            // child of the normal skill grid, so their count caps how many passive skills
            // UpdateSkillInfo can show.
            this.m_SkillBtns.Add(this.FindInChild<Button>("left/skill/Grid/item"));
            this.m_SkillSprite.Add(this.FindInChild<UISprite>("left/skill/Grid/item/icon"));
            this.m_SkillLvl.Add(this.FindInChild<UILabel>("left/skill/Grid/item/lv"));
            GameObject normalskill = this.FindChild("left/normalskill/Grid");

            foreach (Transform tran in normalskill.transform)
            {
                this.m_NormalSkillBtns.Add(tran.gameObject.GetComponent<Button>());
                this.m_NormalSkillSprite.Add(NGUITools.FindInChild<UISprite>(tran.gameObject, "icon"));
                this.m_NormalSkillLvl.Add(NGUITools.FindInChild<UILabel>(tran.gameObject, "lv"));
            }

            if (null != FindInChild<UILabel>("left/name/jieshu"))
            {
                this.wingjieshu = this.FindInChild<UILabel>("left/name/jieshu");
            }

            if (null != FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli"))
            {
                this.zhanlivalue = this.FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
                this.zhanlivalue.text = string.Empty;
            }

            if (null != FindInChild<UIGrid>("advanced/new/attr/Grid"))
            {
                this.attrgrid = this.FindInChild<UIGrid>("advanced/new/attr/Grid");
            }

            if (null != NGUITools.FindInChild<UILabel>(this.objRbt, "use/Label"))
            {
                this.usetext = NGUITools.FindInChild<UILabel>(this.objRbt, "use/Label");
            }

            if (null != NGUITools.FindInChild<UISprite>(this.objRbt, "use/icon"))
            {
                this.spr_useIcon = NGUITools.FindInChild<UISprite>(this.objRbt, "use/icon");
            }

            if (null != NGUITools.FindInChild<UISlider>(this.objRbt, "zhi"))
            {
                this.slider = NGUITools.FindInChild<UISlider>(this.objRbt, "zhi");
            }

            if (null != NGUITools.FindInChild<UILabel>(this.objRbt, "zhi/txt"))
            {
                this.txt = NGUITools.FindInChild<UILabel>(this.objRbt, "zhi/txt");
            }

            if (null != NGUITools.FindInChild<UIToggle>(this.objRbt, "ckb_danxuan_gou"))
            {
                this.btn_Autobuy = NGUITools.FindInChild<UIToggle>(this.objRbt, "ckb_danxuan_gou");
            }

            // Auto-buy starts off. Unticking it later calls OnStopClick through OnStateAuto, so a
            // running auto advance ends as soon as buying is turned off.
            this.btn_Autobuy.value = false;
            this.btn_Autobuy.onStateChange = new UIToggle.OnStateChange(OnStateAuto);

            if (null != NGUITools.FindInChild<Button>(this.objRbt, "btn_up"))
            {
                this.btn_up = NGUITools.FindInChild<Button>(this.objRbt, "btn_up");
            }

            this.btn_up.onClick = new UIWidgetContainer.VoidDelegate(this.OnJJClick);

            if (null != NGUITools.FindInChild<UISprite>(this.objRbt, "btn_up/tips"))
            {
                this.hhhd_up = NGUITools.FindInChild<UISprite>(this.objRbt, "btn_up/tips");
            }
                
            if (null != NGUITools.FindInChild<Button>(this.objRbt, "btn_upauto"))
            {
                this.btn_upauto = NGUITools.FindInChild<Button>(this.objRbt, "btn_upauto");
            }

            this.btn_upauto.onClick = new UIWidgetContainer.VoidDelegate(this.OnAutoJJClick);

            if (null != NGUITools.FindInChild<Button>(this.objRbt, "btn_stop"))
            {
                this.btn_stop = NGUITools.FindInChild<Button>(this.objRbt, "btn_stop");
            }

            this.btn_stop.onClick = new UIWidgetContainer.VoidDelegate(this.OnStopClick);
            // The stop button is hidden until auto advancing begins; UpdateButton swaps it with
            // the up buttons.
            this.btn_stop.SetActive(false);
            this.allStars = new UISprite[stars.transform.childCount][];
            this.allStarLvls = new GameObject[stars.transform.childCount];

            for (int i = 0; i < stars.transform.childCount; i++)
            {
                Transform star = stars.transform.GetChild(i);
                this.allStarLvls[i] = star.gameObject;
                this.allStars[i] = new UISprite[star.childCount];

                for (int j = 0; j < star.childCount; j++)
                {
                    // Star sprites are looked up by their index as the child name, so each row's
                    // children must be named 0 to n-1 for this lookup to find them.
                    this.allStars[i][j] = star.Find(j.ToString()).GetComponent<UISprite>();
                }
            }

            if (null != FindChild("advanced/new/none"))
            {
                this.none = FindChild("advanced/new/none");
            }

            if (null != FindChild("advanced/new/advance"))
            {
                this.advance = FindChild("advanced/new/advance");
            }

            if (null != FindInChild<UISprite>("advanced/new/bg/fengexian"))
            {
                this.fengxian = FindInChild<UISprite>("advanced/new/bg/fengexian");
            }

            this.m_AttrNames = new List<UILabel>();
            this.m_AttrNum = new List<UILabel>();
            this.m_AttrSprites = new List<UISprite>();
            this.m_AttrAddnum = new List<UILabel>();
            // Each child of the attribute grid is one attribute row. Its own label holds the name,
            // and its children num, Sprite, addnum and linshinum hold the value, the gain marker,
            // the gain amount and the temporary bonus. Index i ties the same row together across
            // all five collections.
            this.lab_LinShis = new UILabel[this.attrgrid.transform.childCount];
            for (var i = 0; i < this.attrgrid.transform.childCount; i++)
            {
                var tae = this.attrgrid.transform.GetChild(i);
                this.m_AttrNames.Add(tae.GetComponent<UILabel>());
                var lab = NGUITools.FindInChild<UILabel>(tae.gameObject, "num");
                // The value text is cleared and the gain widgets hidden so nothing stale shows
                // before the first attribute refresh.
                lab.text = string.Empty;
                var sprite = NGUITools.FindInChild<UISprite>(tae.gameObject, "Sprite");
                NGUITools.SetActive(sprite, false);
                var addsprite = NGUITools.FindInChild<UILabel>(tae.gameObject, "addnum");
                NGUITools.SetActive(addsprite, false);
                this.m_AttrNum.Add(lab);
                this.m_AttrSprites.Add(sprite);
                this.m_AttrAddnum.Add(addsprite);
                this.lab_LinShis[i] = NGUITools.FindInChild<UILabel>(tae.gameObject, "linshinum");
            }
        }
        /// <summary>
        /// Unticking auto-buy stops auto advancing. Ticking it does nothing here, because OnJJClick
        /// and OnAutoJJClick read the toggle's value on each attempt.
        /// </summary>
        private void OnStateAuto(bool state)
        {
            if (!state)
            {
                OnStopClick(null);
            }
        }

        /// <summary>
        /// 更新红点
        /// </summary>
        private void UpdateTips()
        {
            // The red dot on the up button follows UpdateUpTips; it is refreshed after each info
            // update and each bag change.
            NGUITools.SetActive(this.hhhd_up, this.UpdateUpTips());
        }

        /// <summary>
        /// 升级提示
        /// </summary>
        private bool UpdateUpTips()
        {
            // Returns true only when the reached level has a table row, a row for the next level
            // is found, and the bag holds at least the required count goods[1] of the cost item
            // goods[0]. For example, 4 in the bag against a cost of 5 gives false. When no
            // next-level row is found, as at the top level, the dot stays off.
            var sysFightAwakeVo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)this.m_CurFightSpiritInfo.lvl);

            if (sysFightAwakeVo == null)
            {
                return false;
            }

            var sysFightAwakeVo1 = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)this.m_CurFightSpiritInfo.lvl + 1);
            if (sysFightAwakeVo1 == null)
            {
                return false;
            }

            var goods = sysFightAwakeVo.goods;
            var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);
            return (goods[1] <= count);
        }


        /// <summary>
        /// 子类视图这个方法替换HandleBeforeOpenView方法，用于数据的初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleAfterOpenView()
        { 

            // The description is shown only when the StormDay mode reports that id open.
            desc.SetActive(Singleton<StormDayMode>.Instance.IsOpenById(10009));

            // If data cached from an earlier opening is already at the top level, the advance
            // panel is swapped for the none panel before fresh data arrives.
            if (this.m_CurFightSpiritInfo != null && this.m_CurFightSpiritInfo.lvl == this.ADVANCE_MAX_LVL)
            {
                this.none.SetActive(true);
                this.advance.SetActive(false);
            }

            // Both effect loads finish asynchronously. Each callback drops the result if the view
            // was closed meanwhile, and parents the copies under the view so they follow it.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30065"), delegate(GameObject o)
            {
                if (!this.IsOpened)
                {
                    return;
                }

                this.bigEffect = UnityEngine.Object.Instantiate(o);
                this.bigEffect.SetActive(false);
                this.bigEffect.transform.parent = gameObject.transform;
            });

            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30064"), delegate(GameObject o)
            {
                if (!this.IsOpened)
                {
                    return;
                }

                // One copy per level slot. These may arrive after the info update, so once they
                // exist the stars are redrawn here to match the current star.
                this.effectObjs = new GameObject[this.ADVANCE_MAX_LVL];
                for (var i = 0; i < this.effectObjs.Length; i++)
                {
                    this.effectObjs[i] = UnityEngine.Object.Instantiate(o);
                    this.effectObjs[i].SetActive(false);
                    this.effectObjs[i].transform.parent = gameObject.transform;
                }

                if (this.m_CurFightSpiritInfo != null)
                {
                    this.UpdateStar(this.m_CurFightSpiritInfo.star);
                }

            });
             // Requests the server state; the reply comes back as UPDATE_FIGHT_SPIRIT_INFO, which
             // fills the whole view through UpdateMountInfo.
             Singleton<FightAwakeControl>.Instance.AdvanceInfo();
        }

        /// <summary>
        /// Each subscription added here has a matching removal in CancelUpdateHandler, and the two
        /// lists must be kept in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam += this.FightAwakeDataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FightAwakeMode>.Instance.dataUpdatedWithParam -= this.FightAwakeDataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        private void FightAwakeDataUpdatedWithParam(object sender, int code, object param)
        {
            // Only events raised by FightAwakeMode itself are handled; the code chooses which
            // section to refresh.
            if (sender == Singleton<FightAwakeMode>.Instance)
            {
                if (code == FightAwakeMode.UPDATE_FIGHT_SPIRIT_INFO)
                {
                    // When the reached level has risen past the cached one, browsing steps right
                    // once before the refresh, so a player viewing the old level follows it to the
                    // new one. The comparison uses the cached object before UpdateMountInfo
                    // replaces it.
                    if (this.m_CurFightSpiritInfo != null && Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl > this.m_CurFightSpiritInfo.lvl)
                    {
                        this.OnRightClick(null);
                    }

                    this.UpdateMountInfo();
                }
                else if (code == FightAwakeMode.UPDATE_FIGHT_SPIRIT_STOPAUTO)
                {
                    this.OnStopClick(null);
                }
                else if (code == FightAwakeMode.UPDATE_WORK)
                {
                    this.UpdateEquipBtn();
                }
                else if (code == FightAwakeMode.UPDATE_FIGHT_SPIRIT_ADVANCE)
                {
                    // In auto mode the result immediately triggers the next attempt through
                    // OnAutoJJClick, which forms the auto loop. Outside auto mode, a level that
                    // differs from jinjiechenggong and is not 0 means the advance raised the
                    // level, so full info is refetched to redraw everything.
                    if (this.m_IsAtuojj)
                    {
                        this.OnAutoJJClick(null);
                    }
                    else
                    {
                        if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl != this.jinjiechenggong && Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl != 0)
                        {
                            this.m_IsAtuojj = false;
                            Singleton<FightAwakeControl>.Instance.AdvanceInfo();
                        }
                    }
                    // The rest redraws only what an advance changes: temporary bonuses, stars, the
                    // bless bar and the cost count.
                    UpdateLinShi();
                    UpdateStar(Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star);
                    // Bar fill is bless divided by the threshold for the current star,
                    // bless_value[star - 1]. For example, bless 50 against a threshold of 200
                    // gives 0.25. Star must be at least 1 for this index.
                    this.slider.value = Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.bless / (float)this.m_CurFightAwakeVo.bless_value[Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star-1];
                    this.txt.text = Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.bless.ToString();
                    // Attributes are recomputed only when the star changed, since a change in
                    // bless alone moves only the temporary bonus.
                    if (this.oldStar != Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star)
                    {
                        this.UpdateSpellbookAttr();
                        this.oldStar = Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star;
                    }
                    this.UpdateGoodsNum();
                }
            }
        }

        /// <summary>
        /// all data updated
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            // Bag changes refresh the red dot and the have/need count, so gaining or buying the
            // cost item updates the panel without a server info reply.
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateTips();
                this.UpdateGoodsNum();
            }
        }

        /// <summary>
        /// Expects m_CurFightSpiritLvl to be at least 1 and m_CurFightSpiritInfo to be set, since
        /// the browsed level picks the star row. The top level has no star row, so the none panel
        /// replaces the advance panel and nothing else is drawn.
        /// </summary>
        private void UpdateStar(int star)
        {
            if (m_CurFightSpiritLvl == this.ADVANCE_MAX_LVL)
            {
                this.none.SetActive(true);
                this.advance.SetActive(false);
                return;
            }

            this.none.SetActive(false);
            this.advance.SetActive(true);
            if (this.allStars.Length < star)
            {
                return;
            }

            UISprite[] sprites = this.allStars[this.m_CurFightSpiritLvl - 1];
            // Browsing a lower level than the reached one lights every star by treating star as
            // one past the row. Browsing a higher level grays them all with star 0. The reached
            // level uses the real star.
            if (this.m_CurFightSpiritLvl < this.m_CurFightSpiritInfo.lvl)
            {
                star = sprites.Length + 1;
            }
            else if (this.m_CurFightSpiritLvl > this.m_CurFightSpiritInfo.lvl)
            {
                star = 0;
            }

            // Sprite i is lit when i < star - 1, so star counts from 1 with nothing lit. With 5
            // sprites and star 3, sprites 0 and 1 are lit and 2 to 4 are gray. Each sprite's first
            // child, if it has one, is shown only while the sprite is lit.
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].IsGray = i >= star - 1;
                if (sprites[i].transform.childCount > 0)
                {
                    sprites[i].transform.GetChild(0).gameObject.SetActive(!sprites[i].IsGray);
                }

                // The big effect moves onto the last sprite of the row and is visible only when
                // that sprite is lit.
                if (i == sprites.Length - 1 && this.bigEffect)
                {
                    this.bigEffect.transform.parent = sprites[i].gameObject.transform;
                    this.bigEffect.transform.localPosition = Vector3.zero;
                    this.bigEffect.SetActive(!sprites[i].IsGray);
                }
            }
            // Effects are parented onto every sprite except the last, which has the big effect,
            // and each is active only while its sprite is lit. Slots beyond the row stay where
            // they were and are turned off.
            if (effectObjs != null)
            {
                for (int i = 0; i < effectObjs.Length; i++)
                {
                    if (this.effectObjs[i])
                    {
                        this.effectObjs[i].SetActive(i < star - 1 && i < sprites.Length - 1);
                        if (i < sprites.Length - 1)
                        {
                            this.effectObjs[i].transform.parent = sprites[i].gameObject.transform;
                            this.effectObjs[i].transform.localPosition = new Vector3(1.2f, 1.2f, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the bag count against the cost goods[1] of item goods[0] for the reached level,
        /// red when short (3/5) and in the normal colour when covered (5/5), and sets the item
        /// icon. Does nothing until m_CurFightAwakeVo is loaded, or when the level has no cost
        /// item.
        /// </summary>
        private void UpdateGoodsNum()
        {
            if (this.m_CurFightAwakeVo != null && this.m_CurFightAwakeVo.goods.Length > 0)
            {
                int goodsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.m_CurFightAwakeVo.goods[0]);
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)this.m_CurFightAwakeVo.goods[0]);
                spr_useIcon.SetItemIcon(itemVo.icon);
                if (goodsCount < this.m_CurFightAwakeVo.goods[1])
                {
                    this.usetext.text = ColorConst.RedText(goodsCount + "/" + this.m_CurFightAwakeVo.goods[1]);
                }
                else
                {
                    this.usetext.text = ColorConst.Color1Text(goodsCount + "/" + this.m_CurFightAwakeVo.goods[1]);
                }
            }
        }

        private void UpdateMountInfo()
        {
            // Buttons are set from the raw server level, before the defaults below. Level 0 means
            // nothing is unlocked yet, so advancing, browsing right and equipping are disabled.
            if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl == 0)
            {
                this.btn_up.isEnabled = false;
                this.btn_upauto.isEnabled = false;
                this.btn_right.SetActive(false);
                this.btn_equip.SetActive(false);
            }
            else
            {
                this.btn_up.isEnabled = true;
                this.btn_upauto.isEnabled = true;
                this.btn_right.SetActive(true);
                this.btn_equip.SetActive(true);
            }

            this.m_CurFightSpiritInfo = Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo;
            // A level of 0 is shown as level 1 at star 1, so the table lookups and star indexes
            // below find a valid row.
            if (this.m_CurFightSpiritInfo.lvl == 0)
            {
                this.m_CurFightSpiritInfo.lvl = 1;
                this.m_CurFightSpiritInfo.star = 1;
                this.m_CurFightSpiritInfo.activeLvl = 1;
            }

            // The browsed level is seeded only on the first update; later updates keep whatever
            // level the player is viewing.
            if (this.m_CurFightSpiritLvl == 0)
            {
                this.m_CurFightSpiritLvl = this.m_CurFightSpiritInfo.activeLvl;
            }

            // Order matters: m_CurFightAwakeVo is set first because the attribute, cost and skill
            // steps below read it, and jinjiechenggong is recorded last so later advance results
            // compare against this level.
            this.m_CurFightAwakeVo = Singleton<FightAwakeMode>.Instance.GetSysFightAwakeVo((uint)this.m_CurFightSpiritInfo.lvl);
            this.UpdateSpellbookAttr(0);
            // At the top level the cost panel is hidden; below it, UpdateGoodsInfo draws the star
            // row and cost for the browsed level.
            if (this.m_CurFightSpiritInfo.lvl == this.ADVANCE_MAX_LVL)
            {
                this.none.SetActive(true);
                this.advance.SetActive(false);
            }
            else
            {
                this.UpdateGoodsInfo();
            }

            this.UpdateSkillInfo();
            this.UpdateAdvanceView();
            this.LoadMode();
            this.jinjiechenggong = this.m_CurFightSpiritInfo.lvl;
            this.UpdateTips();
        }

 

        /// <summary>
        /// ilvl 0 has FightAwakeAdvancetipsMode.AllAttr fill the labels with the current
        /// attributes, and also writes the fight power computed from the returned values. A nonzero
        /// level fills the labels for that level, which is used to preview the next one, and leaves
        /// the power label unchanged.
        /// </summary>
        private void UpdateSpellbookAttr(uint ilvl=0)
        {
            var attrDictionary = FightAwakeAdvancetipsMode.AllAttr(ilvl,this.m_AttrNames, this.m_AttrNum, this.m_AttrAddnum);
            if (ilvl == 0)
            {
                this.zhanlivalue.text = GoodsConst.CalcFightPoint(attrDictionary).ToString();
            }
        }

        private void UpdateAdvanceView()
        {
            // The name and the attribute extras follow the browsed level. The name is that level's
            // table name in its colour, and the gain sprites and amounts show only when browsing
            // above the reached level, where they preview what that level adds.
            SysFightAwakeVo sysFightAwakeVo = Singleton<FightAwakeMode>.Instance.GetSysFightAwakeVo(this.m_CurFightSpiritLvl);
            this.wingjieshu.text = ColorUtils.GetEquipColor((int)sysFightAwakeVo.color, sysFightAwakeVo.name);
            bool showAttr = this.m_CurFightSpiritLvl > this.m_CurFightSpiritInfo.lvl;
            this.UpdateLinShi();
            foreach (UISprite t in this.m_AttrSprites)
            {
                NGUITools.SetActive(t, showAttr);
            }

            foreach (UILabel t1 in this.m_AttrAddnum)
            {
                NGUITools.SetActive(t1, showAttr);
            }
        }

        private void UpdateLinShi()
        {

            // Temporary bonus labels appear only while some bless is stored and the browsed level
            // is not above the reached level.
            for (var i = 0; i < this.lab_LinShis.Length; i++)
            {
                if (this.m_CurFightSpiritLvl <= this.m_CurFightSpiritInfo.lvl && this.m_CurFightSpiritInfo.bless != 0)
                {
                    NGUITools.SetActive(this.lab_LinShis[i], true);
                }
                else
                {
                    NGUITools.SetActive(this.lab_LinShis[i], false);
                }
            }
            // The bonus uses the server's current level and star, not the browsed level. full is
            // the bless threshold for the star, atts is this star's attribute table, and atts2 is
            // the table of the previous step: the prior star of this level, or for star 1 the last
            // star of the previous level.
            var vo = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>((uint)Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl);
            float full = vo.bless_value[Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star - 1];
            uint[][] atts = vo.att[Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star - 1];
            uint[][] atts2 = null;
            if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star == 1 && Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl > 1)
            {
                var vo2 = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl - 1u);
                atts2 = vo2.att[vo2.att.Length - 1];
            }
            else if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star > 1)
            {
                atts2 = vo.att[Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.star - 2];
            }
            // Each label shows the bless share of the gain from the previous step to this one,
            // with the fraction dropped. For example, bless 30 of 100 with values of 500 now and
            // 400 before gives 30. At level 1 star 1 there is no previous step, so the share of
            // the whole value is used: 30 of 100 on 500 gives 150. Rows are matched by index, so
            // the att tables need at least as many entries as there are labels.
            if (atts2 != null)
            {
                for (var i = 0; i < this.lab_LinShis.Length; i++)
                {
                    this.lab_LinShis[i].text =
                       string.Format(LanguageManager.GetWord("WingView_900"), (uint)(((float)Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.bless / full) * (atts[i][1] - atts2[i][1])));
                }
            }
            else
            {
                for (var i = 0; i < this.lab_LinShis.Length; i++)
                {
                    this.lab_LinShis[i].text =
                       string.Format(LanguageManager.GetWord("WingView_900"), ((uint)(((float)Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.bless / full) * atts[i][1])));
                }
            }


        }

        private void UpdateSkillInfo()
        {
            {
                // The active skill comes from the browsed level's row, and clicking its icon opens
                // the tip for that skill id.
                SysSkillBaseVo skVo = BaseDataMgr.instance.GetSysSkillBaseVo(Singleton<FightAwakeMode>.Instance.GetSysFightAwakeVo(m_CurFightSpiritLvl).skill);
                this.m_SkillSprite[0].atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                this.m_SkillSprite[0].spriteName = skVo.icon.ToString();
                this.m_SkillBtns[0].name = skVo.id.ToString();
                this.m_SkillBtns[0].onClick = delegate (GameObject f)
                {
                    Singleton<TrumpSkillTipsView>.Instance.OpenView((uint)skVo.id, true);
                };
                this.m_SkillLvl[0].text = skVo.name;
            }

            this.m_SkillLvl[0].color = ColorConst.Color1_color;

            // Passive skills come from the reached level's row, one slot per entry. An entry whose
            // second value is 0 is drawn gray and its name is left as it was. skill and skSprite
            // are declared inside the loop, so each click handler keeps its own pair, and the tip
            // is told whether that skill is unlocked. The row must not list more passive skills
            // than there are normal-skill slots.
            for (var i = 0; i < this.m_CurFightAwakeVo.passive_skill.Length; i++)
            {
                var skill = (uint)this.m_CurFightAwakeVo.passive_skill[i][0];
                SysSkillBaseVo skVo = BaseDataMgr.instance.GetSysSkillBaseVo(skill);
                var skSprite = this.m_NormalSkillSprite[i];
                skSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
                skSprite.spriteName = skVo.icon.ToString();
                skSprite.IsGray = this.m_CurFightAwakeVo.passive_skill[i][1] == 0;
                this.m_NormalSkillBtns[i].name = i.ToString();
                this.m_NormalSkillBtns[i].onClick = delegate (GameObject f)
                {
                    Singleton<TrumpSkillTipsView>.Instance.OpenView(skill, true, !skSprite.IsGray);
                };
                if (!skSprite.IsGray)
                {
                    this.m_NormalSkillLvl[i].text = skVo.name;
                    this.m_NormalSkillLvl[i].color = ColorConst.Color1_color;
                }
            }
        }

        /// <summary>
        /// 更新升阶
        /// </summary>
        private void UpdateGoodsInfo()
        {
            // Shows only the star row of the browsed level (row index level - 1), then draws its
            // stars.
            for (int i = 0; i < this.allStarLvls.Length; i++)
            {
                this.allStarLvls[i].SetActive(i == this.m_CurFightSpiritLvl - 1);
            }

            this.UpdateStar(this.m_CurFightSpiritInfo.star);
            // The cost panel, bless bar and count appear only for the reached level; for example,
            // bless 40 against a threshold of 200 fills 0.2. Other levels hide the panel, and
            // lower, completed levels show the full label instead.
            if (this.m_CurFightSpiritLvl == this.m_CurFightSpiritInfo.lvl)
            {
                this.objRbt.SetActive(true);
                NGUITools.SetActive(this.labFull, false);
                slider.value = this.m_CurFightSpiritInfo.bless / ((float)this.m_CurFightAwakeVo.bless_value[this.m_CurFightSpiritInfo.star - 1]);
                this.txt.text = this.m_CurFightSpiritInfo.bless.ToString();
                this.UpdateGoodsNum();
            }
            else
            {
                this.objRbt.SetActive(false);
                NGUITools.SetActive(this.labFull, this.m_CurFightSpiritLvl < this.m_CurFightSpiritInfo.lvl);
            }
        }

        /// <summary>
        /// 进阶
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            // Single advance. With enough of item goods[0], the request goes out with false. When
            // short and auto-buy is ticked, a purchase confirmation appears whose OK sends the
            // request with true and whose cancel stops auto mode. When short and auto-buy is
            // unticked, auto mode stops and the guide for getting the item opens.
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.m_CurFightAwakeVo.goods[0]);
            if (count < this.m_CurFightAwakeVo.goods[1])
            {
                if (this.btn_Autobuy.value)
                {
                    this.ShowAutoBuyView((uint)this.m_CurFightAwakeVo.goods[0], "SPELLBOOK_ADVANCED", true, delegate
                    {

                        Singleton<FightAwakeControl>.Instance.Advance(true);
                    },
                        () =>
                        {
                            this.OnStopClick(null);
                        });
                }
                else
                {
                    this.OnStopClick(null);
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)this.m_CurFightAwakeVo.goods[0]);
                }
            }
            else
            {
                Singleton<FightAwakeControl>.Instance.Advance(false);
            }
        }

        /// <summary>
        /// 自动进阶
        /// </summary>
        private void OnAutoJJClick(GameObject obj)
        {
            // Shared by the auto button and by each advance result while auto mode runs. Only the
            // first call enters auto mode and swaps the buttons, because buttonac stays false
            // until OnStopClick.
            if (this.buttonac)
            {
                this.m_IsAtuojj = true;
                this.UpdateButton();
                this.buttonac = false;
            }
            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)this.m_CurFightAwakeVo.goods[0]);

            // If the server level no longer matches the one recorded by the last info update, an
            // advance has raised the level, so the loop ends and fresh info is requested.
            // Otherwise the next attempt follows the same material rules as OnJJClick.
            if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl != this.jinjiechenggong && Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl != 0)
            {
                this.m_IsAtuojj = false;
                Singleton<FightAwakeControl>.Instance.AdvanceInfo();
            }
            else
            {
                if (count < this.m_CurFightAwakeVo.goods[1])
                {
                    if (this.btn_Autobuy.value)
                    {
                        this.ShowAutoBuyView((uint)this.m_CurFightAwakeVo.goods[0], "SPELLBOOK_ADVANCED", true, delegate
                        {

                            Singleton<FightAwakeControl>.Instance.Advance(true);
                        },
                        () =>
                        {
                            this.OnStopClick(null);
                        });
                    }
                    else
                    {
                        this.OnStopClick(null);
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)this.m_CurFightAwakeVo.goods[0]);
                    }
                }
                else
                {
                    Singleton<FightAwakeControl>.Instance.Advance(false);
                }
            }
        }

        private void ShowAutoBuyView(uint itemId,string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            // The price comes from the mall entry for the item, looked up with 5 as the first
            // argument and, if nothing is found, with 1.
            var name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;

            var limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (null == limitGoods)
            {
                limitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            // The useBindDiamond argument is overwritten: the MallMode_300 message is used
            // whenever the player holds any bound diamonds, otherwise MallMode_200, and both get
            // the item name and price. confirmCommand is passed to the alert together with the OK
            // and cancel callbacks.
            useBindDiamond = MeVo.instance.bindingDiamond != 0ul;
            string showMsg = null;
            if (useBindDiamond)
            {
                showMsg = string.Format(LanguageManager.GetWord("MallMode_300"), name, limitGoods.price);
            }
            else
            {
                showMsg = string.Format(LanguageManager.GetWord("MallMode_200"), name, limitGoods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(showMsg, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /// <summary>
        /// 停止进阶
        /// </summary>
        public void OnStopClick(GameObject obj)
        {
            // Ends auto mode, restores the normal buttons and re-arms buttonac so the next auto
            // click enters auto mode again. Called from the stop button, the auto-buy toggle, the
            // stop event, a shortage and CloseView.
            this.m_IsAtuojj = false;
            this.UpdateButton();
            this.buttonac = true;
        }

        /// <summary>
        /// 进阶按键显示
        /// </summary>
        private void UpdateButton()
        {
            // Destroyed Unity objects compare as false, so this returns quietly if the view or the
            // stop button no longer exists.
            if (!this.gameObject || !this.btn_stop)
            {
                return;
            }
            this.btn_stop.SetActive(this.m_IsAtuojj);
            this.btn_up.SetActive(!this.m_IsAtuojj);
            this.btn_upauto.SetActive(!this.m_IsAtuojj);
        }

        /// <summary>
        /// 替换
        /// </summary>
        private void onGoOutSpellbookClick(GameObject go)
        {
            // Sends the browsed level, cast to byte, as the chosen level.
            Singleton<FightAwakeControl>.Instance.SpiritChoose((byte)this.m_CurFightSpiritLvl);
        }

        private void LoadMode()
        {
            // Both arrows are shown, then one is hidden at an edge. Browsing stays between 1 and
            // the reached level + 1: with the reached level at 3, a browsed value of 5 becomes 4
            // and the right arrow hides. The top-level check comes before that clamp, so at the
            // top only the right arrow hides.
            this.btn_right.SetActive(true);
            this.btn_left.SetActive(true);
            if (this.m_CurFightSpiritLvl <= 1)
            {
                this.m_CurFightSpiritLvl = 1;
                this.btn_left.SetActive(false);
            }
            else if (this.m_CurFightSpiritLvl == this.ADVANCE_MAX_LVL)
            {
                this.btn_right.SetActive(false);
            }
            else if (this.m_CurFightSpiritLvl >= this.m_CurFightSpiritInfo.lvl + 1)
            {
                this.m_CurFightSpiritLvl = this.m_CurFightSpiritInfo.lvl + 1u;
                this.btn_right.SetActive(false);
            }

            // The model is rebuilt only when the browsed level changed, and DestoryModel disposes
            // the old one first. The create call's return is stored at once and replaced by the
            // callback's display when loading finishes.
            if (this.modeLvl== 0|| this.modeLvl != this.m_CurFightSpiritLvl)
            {
                this.DestoryModel();
                this.m_CurShowFightAwakeVo = Singleton<FightAwakeMode>.Instance.GetSysFightAwakeVo(this.m_CurFightSpiritLvl);
                this.PetModel = DisplayCreater.CreateFightSpiritObj(this.m_CurShowFightAwakeVo, this.LoadModeCallBack);
                this.modeLvl = this.m_CurFightSpiritLvl;
            }
            this.UpdateEquipBtn();
        }

        private void LoadModeCallBack(BaseDisplay go)
        {
            // The load may finish after the view is gone or closed. A closed view disposes the new
            // display instead of showing it.
            if (this.gameObject == null)
            {
                return;
            }

            this.PetModel = go;
            if (this.IsOpened == false && go != null)
            {
                this.DestoryModel();
                return;
            }

            this.SetModel();
        }

        private void SetModel()
        {
            // Places the loaded model in the container at scale 100, turned 180 degrees about the
            // Y axis, with the spin control driving its first child. The cloth collider is
            // disabled and the model is moved to the layer named Mode before its UI show animation
            // plays.
            if (this.PetModel != null && this.PetModel.GoBase != null)
            {
                this.modelSpin.target = this.PetModel.GoBase.transform.GetChild(0);
                this.modelSpin.speed = 3;
                this.PetModel.GoBase.transform.parent = this.modelContainer.transform;
                this.PetModel.GoBase.transform.localPosition = Vector3.zero;
                this.PetModel.GoBase.transform.localScale = Vector3.one * 100;
                this.PetModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);

                if (this.PetModel.GoCloth.GetComponent<Collider>() != null)
                {
                    this.PetModel.GoCloth.GetComponent<Collider>().enabled = false;
                }

                NGUITools.SetLayer(this.PetModel.GoBase, LayerMask.NameToLayer("Mode"));
                this.PetModel.PlayUIShow();
            }
        }

        private void UpdateEquipBtn()
        {
            // Needs a model with its data and the reached level's row. Level 0 hides the button.
            if (this.PetModel == null || this.PetModel.GetVo() == null || this.m_CurFightAwakeVo == null)
            {
                return;
            }

            if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.lvl == 0)
            {
                this.btn_equip.SetActive(false);
                return;
            }

            // If the browsed level is already the active one, the button shows FightAwakeView_300
            // and is disabled; any other level offers FightAwakeView_400. Levels above the id of
            // the reached level's row hide the button.
            if (this.m_CurFightSpiritLvl == Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.activeLvl)
            {
                this.btn_equip.label.text = LanguageManager.GetWord("FightAwakeView_300");
                this.btn_equip.isEnabled = false;
            }
            else
            {
                this.btn_equip.label.text = LanguageManager.GetWord("FightAwakeView_400");
                this.btn_equip.isEnabled = true;
            }

            if (this.m_CurFightSpiritLvl > this.m_CurFightAwakeVo.id)
            {
                this.btn_equip.SetActive(false);
            }
            else
            {
                this.btn_equip.SetActive(true);
            }
        }

        public void DestoryModel()
        {
            // Disposes the display and clears the field, so a second call does nothing.
            if (this.PetModel != null)
            {
                this.PetModel.Dispose();
                this.PetModel = null;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void CloseView()
        {
            // A page not open has nothing to stop (the imprint tab closes it before any open), as BaseView's.
            if (!IsOpened) return;
            // Stops auto mode so no advance result starts another attempt after closing, and hides
            // the gain widgets so a preview is not left showing on the next opening.
            this.OnStopClick(null);
            foreach (UISprite t in this.m_AttrSprites)
            {
                NGUITools.SetActive(t, false);
            }

            foreach (UILabel t1 in this.m_AttrAddnum)
            {
                NGUITools.SetActive(t1, false);
            }
            base.CloseView();
        }

        public override void Clear()
        {
            // Destroys the effects and the model built during this opening.
            if (effectObjs != null)
            {
                for (var i = 0; i < this.effectObjs.Length; i++)
                {
                    UnityEngine.Object.Destroy(this.effectObjs[i]);
                }
            }

            UnityEngine.Object.Destroy(this.bigEffect);
            this.DestoryModel();
            // When the reached level's row has its clear flag set and bless is stored, a tip opens
            // with the bless, the threshold for the current star and the expiry time.
            if (m_CurFightAwakeVo != null && m_CurFightAwakeVo.clear && this.m_CurFightSpiritInfo.bless != 0)
            {
                Singleton<AdvancewishvaluetipsView>.Instance.OpenView(
                    (int)this.m_CurFightSpiritInfo.bless,
                    this.m_CurFightAwakeVo.bless_value[this.m_CurFightSpiritInfo.star - 1],
                    this.m_CurFightSpiritInfo.blessExpire,
                    AdvancetipsView.Tipstype.Spellbook);
            }
            base.Clear();
        }

        /// <summary>
        /// 左
        /// </summary>
        private void OnLeftClick(GameObject obj)
        {
            // The browsed level is unsigned, and going left from 1 gives 0, which the check lifts
            // back to 1. The name and skills are redrawn, then LoadMode clamps and reloads the
            // model, then stars and cost are drawn.
            m_CurFightSpiritLvl -= 1;

            if (m_CurFightSpiritLvl <= 1)
            {
                m_CurFightSpiritLvl = 1;
            }

            UpdateAdvanceView();
            UpdateSkillInfo();
            LoadMode();
            this.UpdateGoodsInfo();
        }

        /// <summary>
        /// 右
        /// </summary>
        private void OnRightClick(GameObject obj)
        {
            // Stepping onto the reached level + 1 previews that level's attributes; for example,
            // with level 3 reached, moving from 3 to 4 shows level 4's values. The name, skills,
            // model, stars and cost are then redrawn, and LoadMode pulls a step past the allowed
            // range back.
            this.m_CurFightSpiritLvl++;

            if (this.m_CurFightSpiritLvl == this.m_CurFightSpiritInfo.lvl + 1)
            {
                this.UpdateSpellbookAttr(this.m_CurFightSpiritLvl);
            }

            this.UpdateAdvanceView();
            this.UpdateSkillInfo();
            this.LoadMode();
            this.UpdateGoodsInfo();
        }

        private float lastUpdateDownCountTime;

        private static ClickCallback dow;
        private static ClickCallback dox;

        public override void Update()
        {
            if (this.m_CurFightAwakeVo != null && this.m_CurFightAwakeVo.clear)
            {
                if (this.m_CurFightSpiritInfo.bless != 0 || Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.bless != 0)
                {
                    if (Singleton<FightAwakeMode>.Instance.m_CurFightSpiritInfo.blessExpire != 0)
                    {
                        return;
                    }

                    if (this.IsOpened && this.m_CurFightSpiritInfo.blessExpire <= ServerTime.Instance.Timestamp)
                    {
                        return;
                    }
                }
            }
        }
    }
}
