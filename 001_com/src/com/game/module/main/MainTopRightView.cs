/*
 * A view on the NoneLayer holds references to the top-right HUD's buttons, labels and red-dot
 * sprites, and animates where that HUD sits. HideIcons routes to OnHide or OnShow, which swap the
 * show and hide buttons and slide and fade the `horizontal` strip between local x -4 (shown) and x
 * 150 (hidden). SetActive slides and fades the whole mainContainer between y -3.5 and y 250.
 * OnEnterBattle, OnExitBattle and UpdateShowState read MapParser.Instance and the map table. From
 * these they decide which of minMap, btnChapter, btnMap1 and container/content are visible, and
 * where btnExit is placed.
 */
namespace com.game.module.main
{
    using com.game;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.manager;
    using com.game.module.fight.vo;
    using com.game.module.test;
    using static com.game.module.Mall.MallMode;
    using com.game.module.Activity;
    using com.game.module.Mall;
    using com.game.module.Role;
    using com.game.Public.Message;
    using com.game.sound;
    using com.game.utils;
    using com.game.vo;
    using System.Collections.Generic;
    using UnityEngine;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using Com.Game.Module.Halidom;
    using XLua;

    [Hotfix]
    public partial class MainTopRightView : BaseView<MainTopRightView>
    {
        public bool isAutoRoad;
        private Button btn_hide;
        private Button btn_show;
        public GameObject Welfare;
        public Button btnWelfare;
        public UISprite HHHD_btnWelfare;
        public Button btnBeibao;
        public Button btnChapter;
        private GameObject minMap;
        public Button btnMap;
        public Button btn_cangbaoge;
        public UILabel lab_cangbaoge;
        private UISprite hhd_download;
        public Button btn_download;
        public Button btn_giftcornucopia;
        public Button btn_giftrecharge;
        public UILabel lab_downlaod;
        private Button btn_DailyGift;
        public Button btnLoginReward;
        public Button btnSevenDay;
        public Button btn_GoodsLimitsShop;
        public UILabel lab_GoodsLimitsShop;
        public Button btn_dungeonBoss;
        private Button btnRank;
        public Button btnChongzhi;
        public Button btnSign;
        public Button btnBackMaterials;
        public Button btnShouChong;
        public Button btnTouZi;
        public Button btnKFHD;
        /// <summary>
        /// Starts as true, unlike the other bool fields here, which start as false.
        /// </summary>
        private bool isClickPushGoods = true;
        public Button btnQQInvite;
        public Button btnPushGoods;
        private UILabel _labPushGoodsZaixian;
        private Button btnGodnessLight;
        private UILabel labelGodnessLight;
        private Button btn_Divination;
        private Button btn_skyDropItem;
        private UILabel skyDropItemTime;
        private Button btn_convoy;
        private Button btn_roleReborn;
        private UILabel ConvoyTime;
        private Button btn_mTask;
        private Button btnLoginGift;
        private Button btnShangCheng;
        private Button btn_Qiri;
        private Button btn_surpriseChset;
        private List<Button> firstRow;
        private GameObject horizontal;
        private GameObject horizontalconst;
        private GameObject horizontalPar;
        private ShowType showType;
        private List<Button> banshuClosed;
        private Button btn_ShenBingActive;
        private Button btn_halidomActive;
        private Button btn_DancerActive;
        private Button btn_SpellbookActive;
        private Button btn_LevelCard;
        public Button btn_zeroGift;
        private UILabel lab_ShenBingActiveName;
        private UILabel lab_ShenBingActiveOK;
        private UILabel lab_halidomActiveName;
        private UILabel lab_halidomActiveOK;
        private UILabel lab_DancerActiveName;
        private UILabel lab_DancerActiveOK;
       
        private UILabel lab_SpellbookActiveName;
        private UILabel lab_SpellbookActiveOK;
        private UILabel lab_LevelCardActiveOk;
        private GameObject hhhd_ShenBingActive;
        private GameObject hhhd_halidomActive;
        private GameObject hhhd_DancerActive;
        private GameObject hhhd_SpellbookActive;
        
        
        private Button btn_copyMain;
        public Button btn_roulette_jchd;
        private UISprite hhd_cangbaoge;
        private UISprite hhd_LoginReward;
        private UISprite hhd_SevenDay;
        private UISprite hhd_Pay;
        private UISprite hhd_Shouchong;
        private UISprite hhhd_Back;
        private UISprite hhhd_roulette_jchd;
        private UISprite hhhd_divination;
        private UISprite hhhd_roulette;
        private UISprite hhhd_loginReward;
        private UISprite hhhd_PushGoods;
        private UISprite hhhd_roleReborn;
        private UISprite hhhd_KFHD;
        private UISprite hhhd_qiri;
        private UISprite hhhd_hook;
        private UISprite hhhd_dailygift;
        private UISprite hhhd_shangcheng;
        private UISprite hhhd_surpriseChest;
        private UISprite hhhd_btnShow;
        private UISprite hhhd_InvestPlan;
        private UISprite hhhd_btn_dungeonBoss;
        private UISprite hhhd_btn_giftrecharge;
        private UISprite hhhd_btn_giftcornucopia;
        private UISprite hhhd_TreasureBag;
        private UISprite hhhd_Sign;
        public Button btn_roulette;

        private GameObject hhhd_lilian;
        private UISprite hhhd_btn_Recharge;

        private UISprite hhhd_btn_GodTree;
        public Button btn_act_5;
        private UISprite hhhd_btn_LordTreasure;
        public Button btn_act_9;
        public Button btn_act_10;
        public Button btn_act_122;
        public Button btn_act_158;
        public Button btn_act_171;
        public Button btn_act_174;
        public Button btn_act_178;
        public Button btn_act_189;
        public Button btn_act_guildBattle;
        public Button btn_act_daluandou;
        public Button btn_wedding;
        public Button btn_ctd;
        public Button btn_party;
        public Button btn_guildslay;
        public Button btn_siege;
        public Button btn_muse;
        public Button btn_hundred;
        public Button btn_Fortunecat;
        public Button btn_GuildTreasure;
        public Button btn_bd;
        public Button btn_hook;

        public Button btn_starwar;
        public Button btn_robber;
        public Button btnTreasureBag;
        private UILabel TreasureBagTime;
        public Button btn_GodTree;
        private UILabel GodTreeTime;
        public Button btn_LordTreasure;
        private UILabel LordTreasureGodTreeTime;
        public Button btn_devil;
        public Button btn_GiftLottery;
        private UILabel GiftLotteryTime;
        public Button btn_LimitTimeChallenge;
        private UILabel LimitTimeChallengeTime;
        public Button btn_HolidayCelebrations;
        public Button btn_Newtouzi;
        public Button btn_act_guildRift;
        public Button btn_jobduel;
        public Button btn_jdbet;
        public Button btn_jdFinals;
        private UILabel jdFinalsTime;

        public Button btn_twelveHolyWar;
        private UILabel lab_twelveHolyWarTime;
        public Button btn_mouthCard;
        public Button btn_CampKitchenDouble;
        private UILabel CampKitchenDoubleTime;
        private UILabel guildslayTime;
        private UILabel weddingTime;
        private UISprite hhhd_mouthCard;
        private UISprite hhhd_muse;
        private UISprite hhhd_btn_Newtouzi;

        private UISprite hhhd_zeroGift;
        private UISprite hhhd_btn_twelveHolyWar;

        public bool isfirstBtn_Recharge;
        public Button btn_Recharge;

        private Button _btnZaixian;
        private UILabel _labZaixian;

        private int lastSecond = -1;
        public UIWidgetContainer mask;
        private UISprite hhhd_beibao;
        private UISprite hhhd_copyMain;
        private UISprite hhhd_hundred;
        private UISprite hhhd_Fortunecat;
        private UISprite hhhd_btn_HolidayCelebrations;
        /// <summary>
        /// These are compile-time constants, so any code reading them gets the values baked in: 126
        /// and -101.5 as floats and 7 as a byte.
        /// </summary>
        public const float rightX = 126;
        public const byte topButtonOneLineMax = 7;
        public const float bottomY = -101.5f;
        public Button btnCopy;
        public Button btnLilian;
        public Button btnMap1;

        /// <summary>
        ///右侧按钮组 当前已打开的右侧按钮
        /// </summary>
        private List<Button> _openedButtonsRight;

        /// <summary>
        /// 上侧按钮组 全部的上部按钮组
        /// </summary>
        private List<Button> _allButtonsTop;

        /// <summary>
        /// 上侧按钮组 当前已打开的按钮
        /// </summary>
        private List<Button> _openedButtonsTop;

        /// <summary>
        /// This map is not created at declaration, so it stays null until assigned elsewhere in the
        /// class. This differs from buttonIdDic below, which starts as an empty dictionary.
        /// </summary>
        Dictionary<Button, int> _buttonGuideRelation;

        Dictionary<Button, int> buttonIdDic = new Dictionary<Button, int>();

        /// <summary>
        /// 已开期活动列表ID
        /// </summary>
        public List<int> openActivityIdList = new List<int>();

        private bool _showOnlineHit;

        private Transform topRowTrans;

        private Transform horizontalTrans;

        private GameObject container;
        public Button btnExit;
        /// <summary>
        /// Starts at -1 rather than the int default of 0.
        /// </summary>
        private int showMapState = -1;
        private GameObject chapterMode;
        private GameObject chapterGuide;
        private GameObject mainContainer;
        public Button btnLilian1;

        private UIWidgetContainer.GuideDelegate guideDelegate;
        private GameObject guideObj;
        private Dictionary<Button, int> levelLimit;
        private bool showExit;
        private ConfirmView cView;
        private Dictionary<int, Button> openCheckList = new Dictionary<int, Button>();
        private int curLevel;
        private uint curTask;
        /// <summary>
        /// Keyed by Button, so each button can hold at most one true or false entry.
        /// </summary>
        private Dictionary<Button, bool> dictEffect = new Dictionary<Button, bool>();
        public bool PetFlying;
        private float _chongZiTestTime;
        private float nextShowTipsTime;
        private FirstPayStatus curStarus;
        private bool bLoadingEffect;
        private bool isClickBtn74;
        private Dictionary<int, Button> experienceActBtnDic = new Dictionary<int, Button>();
        private BaseDisplay elfNDisplay;
        private float m_DownBtnUpdateTime;
        private bool LoadingEffectElf;

        /// <summary>
        /// Overridden to report ViewLayer.NoneLayer for every instance, whatever the view's state.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// The setter is private, so only code inside this class can change the value.
        /// </summary>
        public bool IsHideIcon { get; private set; }

        /// <summary>
        /// When isHide is true, OnHide runs; when false, OnShow runs. Both receive null because
        /// neither reads its GameObject argument. The setGongnengView argument plays no part in
        /// this body.
        /// </summary>
        public void HideIcons(bool isHide = true, bool setGongnengView = true)
        {
            if (isHide)
            {
                this.OnHide(null);
            }
            else
            {
                this.OnShow(null);
            }
        }

        /// <summary>
        /// The GameObject parameter gives the method the shape of a click callback and is not read.
        /// The fade from alpha 1 to 0 over 0.5 seconds starts on every call. The slide runs only
        /// when the strip is not already at x 150.
        /// </summary>
        private void OnHide(GameObject obj)
        {
            this.btn_show.SetActive(true);
            this.btn_hide.SetActive(false);
            TweenAlpha.Begin(this.horizontal, 0.5f, 1f, 0f);
            if (this.horizontal.transform.localPosition.x != 150f)
            {
                Vector3 localPosition = this.horizontal.transform.localPosition;
                // The tween is given the fixed end points -4 and 150 and keeps the current y and
                // z. A strip caught part-way, say at x 70, is therefore handed to a tween running
                // from -4 to 150.
                TweenUtils.AddTweenPositionComponent(this.horizontal, new Vector3(-4f, localPosition.y, localPosition.z), new Vector3(150f, localPosition.y, localPosition.z), 0.5f, true);
            }
        }

        /// <summary>
        /// Unlike OnHide, both the fade-in and the slide are guarded by the position check. Calling
        /// this while the strip already sits at x -4 only swaps which of btn_show and btn_hide is
        /// active.
        /// </summary>
        private void OnShow(GameObject obj)
        {
            this.btn_show.SetActive(false);
            this.btn_hide.SetActive(true);
            Vector3 localPosition = this.horizontal.transform.localPosition;
            if (localPosition.x != -4f)
            {
                TweenAlpha.Begin(this.horizontal, 0.5f, 0f, 1f);
                Vector3 vector4 = this.horizontal.transform.localPosition;
                // The vector is read again after TweenAlpha.Begin. The slide runs from 150 to -4
                // on x and keeps the current y and z.
                TweenUtils.AddTweenPositionComponent(this.horizontal, new Vector3(150f, vector4.y, vector4.z), new Vector3(-4f, vector4.y, vector4.z), 0.5f, true);
            }
        }

        /// <summary>
        /// When active is true, mainContainer fades from 0 to 1 and drops from y 250 to y -3.5 over
        /// 0.5 seconds. When false, it runs the reverse. In both cases x and z keep their current
        /// values.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(this.mainContainer, 0f, 1f, 0.5f, true);
                Vector3 localPosition = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(localPosition.x, 250f, localPosition.z), new Vector3(localPosition.x, -3.5f, localPosition.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(this.mainContainer, 1f, 0f, 0.5f, true);
                Vector3 vector2 = this.mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.mainContainer, new Vector3(vector2.x, -3.5f, vector2.z), new Vector3(vector2.x, 250f, vector2.z), 0.5f, true);
            }
            // resetWelfare is registered only when no delegate is set yet, so a delegate already
            // stored in ViewManager.OpenviewD is never overwritten here.
            if (ViewManager.OpenviewD == null)
            {
                ViewManager.OpenviewD = new OpenViewDelegate(this.resetWelfare);
            }
        }

        public void OnEnterBattle()
        {
            // The mini map is active only when the current map's min_map field equals 1. Any other
            // value hides it.
            this.minMap.SetActive(MapParser.Instance.MapVo.min_map == 1);
            this.btnChapter.SetActive(false);
            // container/content is hidden for every battle map except leveling places, team
            // dungeons and dream-demon maps. In those three it keeps its current state.
            if (!MapParser.Instance.isLevelingPlace && !MapParser.Instance.isTeamDungeon && !MapParser.Instance.isDreamDemon)
            {
                this.FindChild("container/content").SetActive(false);
            }
            // btnMap1 is hidden when the map has a mini map or is a team dungeon or dream-demon
            // map. In any other case its state is left unchanged, not forced on.
            if ((MapParser.Instance.MapVo.min_map == 1) || (MapParser.Instance.isTeamDungeon || MapParser.Instance.isDreamDemon))
            {
                this.btnMap1.SetActive(false);
            }
        }

        /// <summary>
        /// Restores the elements touched by OnEnterBattle without checking the map. The mini map
        /// goes off, and the chapter button, btnMap1 and container/content come on.
        /// </summary>
        public void OnExitBattle()
        {
            this.minMap.SetActive(false);
            this.btnChapter.SetActive(true);
            this.btnMap1.SetActive(true);
            this.FindChild("container/content").SetActive(true);
        }

        public void UpdateShowState()
        {
            // The exit flag is judged from the map-table entry for MeVo.instance.mapId. The button
            // placement below reads MapParser.Instance.MapVo instead.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // For maps of type 1, the exit is not shown, whatever the subtype.
            if (mapVo.type == 1)
            {
                this.showExit = false;
            }
            else if ((mapVo.type == MapType.SCENE) && ((mapVo.subtype != 4) && (!MapParser.Instance.IsCampWarMap && (mapVo.subtype != 6) && !MapParser.Instance.IsDeepBoss)))
            {
                this.showExit = false;
            }
            else
            {
                this.showExit = true;
            }
            Vector3 localPosition = this.container.transform.localPosition;
            // btnMap1 is shown only on SCENE maps that are not leveling places, team dungeons or
            // dream-demon maps. Every other map hides it.
            if ((MapParser.Instance.MapVo.type == MapType.SCENE) && (!MapParser.Instance.isLevelingPlace && (!MapParser.Instance.isTeamDungeon && !MapParser.Instance.isDreamDemon)))
            {
                this.btnMap1.SetActive(true);
            }
            else
            {
                this.btnMap1.SetActive(false);
            }
            localPosition = this.btnExit.transform.localPosition;
            // flag is true when the map is a SCENE map or has a mini map. It selects between the
            // two column positions for the exit button.
            bool flag = (MapParser.Instance.MapVo.type == MapType.SCENE) || (MapParser.Instance.MapVo.min_map == 1);
            // With flag set, y is -53 for dream-demon maps, leveling places, deep-boss maps and
            // wild-boss maps of subtype 6. Any other flagged map gets y 23. Without flag, y is
            // 145.
            float num = flag ? ((((MapParser.Instance.isDreamDemon || MapParser.Instance.isLevelingPlace) || (MapParser.Instance.IsWildBoss && (MapParser.Instance.MapVo.subtype == 6))) || MapParser.Instance.IsDeepBoss) ? -53f : 23f) : 145f;
            // A flagged map puts the button at x 200. Otherwise it goes at x 260. For example, a
            // non-SCENE map with min_map 0 ends at (260, 145).
            float num2 = flag ? 200f : 260f;
            // Only x and y are replaced. The z read from btnExit's own position is kept.
            this.btnExit.transform.localPosition = new Vector3(num2, num, localPosition.z);
        }
    }
}
