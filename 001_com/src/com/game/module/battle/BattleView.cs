/*
 * Drives the battle HUD shown over a map. It covers the hero HP/MP bars, the boss blood bar, the
 * map time bar and the countdown, the escort (convoy) window, drop counters, the shield
 * slow-motion and the auto-battle marker. Init looks up the widgets once and registers the
 * BattleViewNode panels. Each open runs HandleAfterOpenView, which resets the widgets;
 * AdjustUiByMapId then lets the nodes claim the current map and falls back to the top-right panel
 * when none does. Later changes arrive as integer codes on the model events hooked in
 * RegisterUpdateHandler, and each handler routes a code to one refresh method. Repeating vp_Timer
 * callbacks and coroutines carry the timing, and CloseView, StopLeftTime and HandleBeforeCloseView
 * cancel them by callback name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.StateLevel;
using Assets.Scripts.com.game.module.ZiFu;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.Convoy;
using com.game.module.CrossTeamDuel;
using com.game.module.DamageInfo;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.GuildBattle;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.map;
using com.game.module.PVPLd;
using com.game.module.ResourceFight;
using com.game.module.siege;
using com.game.module.StarWar;
using com.game.module.SystemData;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.game.module.WildBoss.view;
using com.game.Public.Confirm;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game.ui;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using Com.Game.Module.Boss;
using Com.Game.Module.Camp;
using Com.Game.Module.Chat;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.LevelingPlace;
using Com.Game.Module.Manager;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Role;
using Com.Game.Module.Story;
using Com.Game.Module.TeamCopy;
using Com.Game.Speech;
using UnityEngine;
using ClosedCallback = Com.Game.Module.Story.ClosedCallback;

namespace com.game.module.battle
{
    /// <summary>
    /// A singleton view, so every method reaches shared state through Singleton&lt;...&gt;.Instance
    /// or MeVo.instance. Most fields are filled once in Init and reused across every later open.
    /// </summary>
    public class BattleView : BaseView<BattleView>
    {
        /// <summary>
        /// Follow effect built asynchronously by EffectMgr. It stays null until
        /// CreateAutoBattleEffectBack stores it, so every toggle checks for null first.
        /// </summary>
        private GameObject _autoSystemEffect;
        /// <summary>
        /// Set when the effect load is requested, before the callback arrives. Without it, repeated
        /// auto or half-auto codes would request several copies of the effect while the first load
        /// is still pending. Clear and CloseView reset it.
        /// </summary>
        private bool _hasLoadAutoSystemEffect;
        private UILabel lab_countTime;
        private Button btnCall;
        private UILabel _healthLabel2;
        /// <summary>
        /// True only while a hero-HP story started by PlayHeroHpChangeStory is running.
        /// HeroHpChangeCallback acts only when it is set.
        /// </summary>
        private bool _heroHpChangeStoryPlaying;
        public bool clickedEntrust = false;
        private int _leftSecond;
        private UILabel _magicLabel2;
        private MeAiController _meAiController;
        /// <summary>
        /// Matching flags for the monster-HP and monster-born stories. Each callback restores the
        /// copy and AI only if its own story actually started.
        /// </summary>
        private bool _monsterHpChangeStoryPlaying;
        private bool _monsterBornStoryPlaying;
        private Transform _playerInfo;
        private UISprite _playerHeadSprite2;
        private GameObject reborn;
        private GameObject noReborn;
        private GameObject reborn2;
        private GameObject noReborn2;
        private UIBloodBarNew _sldBossHp;
        private UISlider _sldHp2;
        private UISlider _sldMagic2;
        public UILabel _topTimeLabel2;

        private GameObject _topBgGameObject2;

        // 顶部左
        private GameObject _topLeftGameObject;
        private GameObject _topRightGameObject;
        private UISprite _monsterIcon;
        private GameObject _dropGoods;
        private GameObject _waining;
        private UIPanel dropPanel;

        public BattleTimeBarView timeBarView;

        public GameObject guideText;
        /// <summary>
        /// -1 is the value ResetGuide restores.
        /// </summary>
        public int _guideStage = -1;

        private GameObject fbObj;//副本
        private GameObject pvpObj;//PVP

        public BattlePetView PetView;

        /// <summary>
        /// Time.time at which Update restores Time.timeScale after a shield break. It is only read
        /// while destroyShield is true.
        /// </summary>
        private float destroyShieldTime;
        private bool destroyShield;
        /// <summary>
        /// Earliest Time.time at which another shield break may trigger the slow-motion again. It
        /// starts at 0, so the first break always qualifies.
        /// </summary>
        private float recoveryShieldTime;

        public bool Stop = false;

        private GameObject dropItem;
        private GameObject dropMoney;
        public UISprite dropItemIcon;

        // 经验副本和qte副本掉落
        public int GetExpNum = 0;
        public int GetGoldNum = 0;
        /// <summary>
        /// Running drop count shared by the exp branch and the gold branch of AddItemNum. Only
        /// InitDropInfo sets it back to zero.
        /// </summary>
        private int dropGoodsNum = 0;
        /// <summary>
        /// Per-slot totals on strength-stone maps. Slots 0 to 3 of StrengthCopyBattleView receive
        /// the one, two, three and gold counters.
        /// </summary>
        private uint refineOneNum = 0;
        private uint refineTwoNum = 0;
        private uint refineThreeNum = 0;
        private uint refineFourNum = 0;
        private uint refineGoldNum = 0;

        private UILabel labelDungeonInfo;
        public DungeonCopyView dungeonCopy;
        private UILabel labelWarning;

        // convoy-window
        private GameObject goConvoy;
        /// <summary>
        /// Five reward sprites under fuben/convoy/rewards, filled in Init. updateRobReward greys
        /// them from the end.
        /// </summary>
        private List<UISprite> listConvoyRewards = new List<UISprite>();
        private UILabel labelConvoyTime;

        private GameObject ResourceRobTreasureActivity;

        /// <summary>
        /// Map-specific sub-panels in registration order. CloseView closes the opened ones, and
        /// AdjustUiByMapId asks each one to claim the map.
        /// </summary>
        private List<BattleViewNode> Nodes = new List<BattleViewNode>();

        /// <summary>
        /// Time.time of the last accepted escort help request. onCall enforces a 60 second gap
        /// against it.
        /// </summary>
        private float convoyHelpTime;
        private int convoyTime;

        /// <summary>
        /// Binds a node to a child GameObject and hides that object. TryOpen later decides whether
        /// it shows again. Several nodes pass the same path and so share one GameObject. An empty
        /// path leaves node.gameObject untouched but still registers the node.
        /// </summary>
        private void AddNode(BattleViewNode node, string goPath)
        {
            if (!string.IsNullOrEmpty(goPath))
            {
                node.gameObject = FindChild(goPath);
                node.gameObject.SetActive(false);
            }
            Nodes.Add(node);
        }

        /// <summary>
        /// One-time widget lookup and wiring. The order matters: widgets must exist before
        /// UpdateInfo and InitPlayerInfo run at the end, and the boss bar must be swapped before
        /// anything calls SetValue on it.
        /// </summary>
        protected override void Init()
        {
            lab_countTime = NGUITools.FindInChild<UILabel>(gameObject, "countDownTime/labCountDown");
            NGUITools.SetActive(lab_countTime, false);
            destroyShield = false;

            fbObj = FindChild("fuben");
            pvpObj = FindChild("PVP");

            // Registration order is the order AdjustUiByMapId calls TryOpen and the order
            // CloseView walks when closing nodes.
            AddNode(Singleton<Com.Game.Module.GuardShengZong.GuardFightView>.Instance, "fuben/touxiang/guard");
            AddNode(Singleton<Com.Game.Module.Arena.ArenaFightView>.Instance, "PVP/dzfc&fyb_touxiang");
            AddNode(Singleton<PVPFightView>.Instance, "PVP/dzfc&fyb_touxiang");
            AddNode(Singleton<Com.Game.Module.Adventure.AdventureFightView>.Instance, "PVP/dzfc&fyb_touxiang");
            AddNode(Singleton<Assets.Scripts.com.game.module.KingWar.KingWarFightView>.Instance, "PVP/dzfc&fyb_touxiang");
            AddNode(Singleton<Assets.Scripts.com.game.module.KingWar.KingWarFinalFightView>.Instance, "KingWarView");
            AddNode(Singleton<BossTipsView>.Instance, "WorldBossTips");
            AddNode(Singleton<TeamCopyTipsView>.Instance, "TeamCopyTips");
            AddNode(Singleton<GuildBossTipsView>.Instance, "GuildBossTips");
            AddNode(Singleton<FiveRefineTipsView>.Instance, "FiveRefineTips");
            AddNode(Singleton<StateLevelBattleView>.Instance, "dujieTips");
            AddNode(Singleton<GuildWarPromotion>.Instance, "GuildPromotion");
            AddNode(Singleton<PVPLuanDouBattleView>.Instance, "LuanDouInfoView");
            AddNode(Singleton<ZiFuCopyTipsView>.Instance, "ZiFu");
            AddNode(Singleton<GuWuBattleView>.Instance, "GuWu");
            AddNode(Singleton<WildBossBattleView>.Instance, "WildBoss");
            AddNode(Singleton<CallLoverView>.Instance, "CallLover");
            AddNode(Singleton<Assets.Scripts.com.game.module.RedTower.RedTowerFightView>.Instance, "redTowen");
            AddNode(Singleton<MPAutomaticKillFight>.Instance, "mpak");
            AddNode(Singleton<CrossTeamDuelFightView>.Instance, "ctd");
            AddNode(Singleton<StarWarFightView>.Instance, "StarWar");
            AddNode(Singleton<TeamDungeonTaskView>.Instance, "teamTask");
            AddNode(Singleton<CampTaskView>.Instance, "campTask");
            AddNode(Singleton<LevelingPlaceView>.Instance, "LevelingPlace");
            AddNode(Singleton<Assets.Scripts.com.game.module.Love.LoveFightView>.Instance, "LoveFight");
            AddNode(Singleton<ClimbTowerBattleView>.Instance, "ClimbTower");
            AddNode(Singleton<CryStalBattleView>.Instance, "crystal");
            AddNode(Singleton<MaterialsCopyBattleView>.Instance, "materialsCopy");
            AddNode(Singleton<StrengthCopyBattleView>.Instance, "strengthCopy");
            AddNode(Singleton<GoldCopyBattleView>.Instance, "goldCopy");
            AddNode(Singleton<MainCopyBattleView>.Instance, "MainCopy");
            AddNode(Singleton<ExpCopyBattleView>.Instance, "expCopy");
            AddNode(Singleton<LimitTimeChallengeBattleView>.Instance, "LimitTimeChallenge");
            AddNode(Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftFightView>.Instance, "GuildRiftTips");
            AddNode(Singleton<com.game.module.JobDuel.JobDuelFightView>.Instance, "PVP/dzfc&fyb_touxiang");
            AddNode(Singleton<TwelveHolyWarBattleView>.Instance, "Twelve");
            AddNode(Singleton<SiegeBattleView>.Instance, "Siege");

            PetView = new BattlePetView();
            PetView.buildView(FindChild("BattlePetView"));
            _topLeftGameObject = Tools.find(gameObject, "fuben/touxiang");
            _topRightGameObject = Tools.find(gameObject, "fuben/topright");

            _topTimeLabel2 = Tools.find(gameObject, "PVP/time/dik/time").GetComponent<UILabel>();
            _topBgGameObject2 = Tools.find(gameObject, "PVP/time");

            // 战斗boss血条
            var UIBloodBar = Tools.find(gameObject, "fuben/bossnamebg").GetComponent< UIBloodBar >();
            // Adds a UIBloodBarNew beside the existing UIBloodBar and initialises it from that bar
            // before removing the old component. Removing the old bar first would leave init
            // nothing to read.
            _sldBossHp = NGUITools.AddMissingComponent<UIBloodBarNew>(Tools.find(gameObject, "fuben/bossnamebg"));
            _sldBossHp.init(UIBloodBar);
            _sldBossHp.fillDirection = UIBloodBarNew.FillDirection.RightToLeft;
            NGUITools.RemoveComponent<UIBloodBar>(UIBloodBar.gameObject);

            labelWarning = this.FindInChild<UILabel>("fuben/bossnamebg/warning");
            NGUITools.SetActive(labelWarning, false);

            // 角色信息
            _playerInfo = Tools.find(gameObject, "fuben/touxiang").transform;

            noReborn2 = Tools.find(gameObject, "PVP/touxiang/noReborn");

            _playerHeadSprite2 = Tools.find(gameObject, "PVP/touxiang/icon_touxiang").GetComponent<UISprite>();

            _sldHp2 = Tools.find(gameObject, "PVP/touxiang/sld_hp").GetComponent<UISlider>();

            _sldMagic2 = Tools.find(gameObject, "PVP/touxiang/sld_mp").GetComponent<UISlider>();

            // 顶部右
            btnCall = NGUITools.FindInChild<Button>(gameObject, "fuben/topright/btn_call");
            // Only the escort map shows this button (see AdjustUiByMapId), so onCall handles both
            // the escorting and the not-escorting cases.
            btnCall.onClick = onCall;

            _healthLabel2 = Tools.find(gameObject, "PVP/touxiang/sld_hp/hp").GetComponent<UILabel>();

            _magicLabel2 = Tools.find(gameObject, "PVP/touxiang/sld_mp/hp").GetComponent<UILabel>();

            GetExpNum = 0;
            GetGoldNum = 0;

            guideText = Tools.find(gameObject, "guidetext");

            dropItem = NGUITools.FindChild(gameObject, "fuben/touxiang/item");
            dropMoney = NGUITools.FindChild(gameObject, "fuben/touxiang/money");
            dropItemIcon = NGUITools.FindInChild<UISprite>(dropItem, "icon");
            // Both drop icons use the CommonIcon atlas with fixed sprite names. ResetUi restores
            // the item sprite on every open because SetDropItemIocn can change it.
            dropItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            dropItemIcon.spriteName = "600005";
            UISprite moneyIcon = NGUITools.FindInChild<UISprite>(dropMoney, "icon");
            moneyIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            moneyIcon.spriteName = "900002";
            dropItem.SetActive(false);
            dropMoney.SetActive(false);

            // convoy-window

            goConvoy = NGUITools.FindChild(gameObject, "fuben/convoy");
            goConvoy.SetActive(false);
            // Move asks the convoy model to auto-path. Give up goes through a confirm dialog
            // first.
            NGUITools.FindInChild<Button>(gameObject, "fuben/convoy/btn_move").onClick = (GameObject o) =>
            {
                Singleton<ConvoyMode>.Instance.AutoMove();
            };
            NGUITools.FindInChild<Button>(gameObject, "fuben/convoy/btn_giveUp").onClick = (GameObject o) =>
            {
                // The first button gives up and the second only dismisses. Both cancel the timers
                // whose callbacks are named CloseView and DownTime before doing anything else.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("BattleView_3700"), "OK", () =>
                {
                    vp_Timer.CancelAll("CloseView");
                    vp_Timer.CancelAll("DownTime");

                    // Stops the hero and clears the auto-road path before GiveUp, so the hero does
                    // not keep walking the escort route after giving up.
                    MeVo.instance.Controller.StopWalk(true);
                    com.game.autoroad.AutoRoad.intance.ClearRoadPath();

                    Singleton<ConvoyControl>.Instance.GiveUp();
                }, LanguageManager.GetWord("BattleView_3800"),
                    () =>
                    {
                        vp_Timer.CancelAll("CloseView");
                        vp_Timer.CancelAll("DownTime");
                    }, LanguageManager.GetWord("BattleView_3900"));
            };

            // 资源争夺前期， 暂且复用移动按钮
            ResourceRobTreasureActivity = FindChild("fuben/ResourceRobTreasureActivity");
            // The treasure activity panel reuses a move button wired to ResourceFightMode instead
            // of ConvoyMode.
            NGUITools.FindInChild<Button>(ResourceRobTreasureActivity, "btn_move").onClick = (GameObject o) =>
            {
                Singleton<ResourceFightMode>.Instance.AutoMove();
            };

            NGUITools.FindChild(gameObject, "fuben/convoy/rewards").SetActive(false);
            NGUITools.FindChild(gameObject, "fuben/convoy/Label").SetActive(false);

            // Builds exactly five reward sprites (indices 0 to 4) with the same placeholder icon.
            // Their count is what updateRobReward compares robbed times against.
            for (int i = 0; i < 5; i++)
            {
                listConvoyRewards.Add(NGUITools.FindInChild<UISprite>(gameObject, "fuben/convoy/rewards/" + i));
                listConvoyRewards[i].atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                listConvoyRewards[i].spriteName = "610122";
            }
            labelConvoyTime = NGUITools.FindInChild<UILabel>(gameObject, "fuben/convoy/time");

            labelDungeonInfo = NGUITools.FindInChild<UILabel>(gameObject, "fuben/touxiang/dungeonInfo");
            NGUITools.SetActive(labelDungeonInfo, false);


            ///活动副本掉落
            dungeonCopy = new DungeonCopyView();
            dungeonCopy.buildView(FindChild("dungeonCopy"));
            dungeonCopy.Hide();

            // The time bar lives in MainView's exit button, not in this prefab. It is created only
            // once, so later Init calls keep the existing bar.
            if (timeBarView == null)
            {
                timeBarView = new BattleTimeBarView(Tools.find(Singleton<MainView>.Instance.gameObject, "topright/container/btn_exit/time"));
            }

            // Fills the PVP HP/MP bars and head from the current MeVo before the view is first
            // shown.
            UpdateInfo();
            InitPlayerInfo();

            //掉落出物品聚焦展示
            _dropGoods = Tools.find(gameObject, "GoodsView/Goods");
            // The goods panel is forced active here. Individual drop visuals are toggled
            // separately.
            dropPanel = this.FindInChild<UIPanel>("GoodsView");
            dropPanel.gameObject.SetActive(true);

            _waining = FindChild("waining");
        }

        /// <summary>
        /// Escort help request. It shows a message instead of sending when the hero is not
        /// escorting or has no guild (guildId 0).
        /// </summary>
        private void onCall(GameObject go)
        {
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                if (MeVo.instance.guildId == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattleView_2500"));
                }
                else
                {
                    float time = Time.time;
                    // Allows one ForHelp per 60 seconds of game time. For example, a request
                    // accepted at Time.time 100 blocks presses until 160, and a press at 130 only
                    // shows the wait message.
                    if (time - convoyHelpTime >= 60.0)
                    {
                        convoyHelpTime = time;
                        Singleton<Assets.Scripts.com.game.module.Convoy.ConvoyControl>.Instance.ForHelp();
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("BattleView_2600"));
                    }
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("BattleView_2700"));
            }
        }

        /// <summary>
        /// GetLevelString returns a two-part level text. Element 1 goes to the lv label and element
        /// 0 to the reborn label of the PVP head frame.
        /// </summary>
        private void InitPlayerInfo()
        {
            string[] strs = VoUtils.GetLevelString((uint)MeVo.instance.Level, true);
            NGUITools.FindInChild<UILabel>(noReborn2.gameObject, "lv").text = strs[1];
            NGUITools.FindInChild<UILabel>(noReborn2.gameObject, "reborn").text = strs[0];

            _playerHeadSprite2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            _playerHeadSprite2.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(MeVo.instance.job);
            _playerHeadSprite2.MakePixelPerfect();
        }

        /// <summary>
        /// Subscriptions made when the view opens. CancelUpdateHandler must remove exactly the same
        /// set, or handlers would run twice after the next open.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            MeVo.instance.DataUpdated += UpdateHpMpHandler;
            MeVo.instance.DataUpdatedWithParam += UpdateMonsterHpHandlerWithParam;

            Singleton<MapMode>.Instance.dataUpdated += UpdateLeftTimeHandler;
            Singleton<BattleMode>.Instance.dataUpdated += UpdateBattleMode;
            Singleton<MonsterMgr>.Instance.dataUpdated += UpdateBossInfo;
            Singleton<ChatMode>.Instance.dataUpdated += UpdateNoticeHandle;
            Singleton<StateLevelModel>.Instance.dataUpdated += UpdateStateLevel;
            Singleton<ConvoyMode>.Instance.dataUpdated += updateConvoy;
        }

        /// <summary>
        /// Mirrors RegisterUpdateHandler. It also releases the joystick press flag and sets the pet
        /// group to -1, so a held joystick or stale pet group does not carry into the next map.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            MeVo.instance.DataUpdated -= UpdateHpMpHandler;
            MeVo.instance.DataUpdatedWithParam -= UpdateMonsterHpHandlerWithParam;

            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
            Singleton<BattleMode>.Instance.dataUpdated -= UpdateBattleMode;
            Singleton<MonsterMgr>.Instance.dataUpdated -= UpdateBossInfo;
            Singleton<ChatMode>.Instance.dataUpdated -= UpdateNoticeHandle;
            Singleton<StateLevelModel>.Instance.dataUpdated -= UpdateStateLevel;
            Singleton<ConvoyMode>.Instance.dataUpdated -= updateConvoy;

            NGUIJoystick.IsPressed = false;
            if (this.PetView != null)
            {
                this.PetView.currGroup = -1;
            }
        }

        /// <summary>
        /// 资源争夺前期的相关显示， 暂且复用移动按钮
        /// </summary>
        public void UpdateActivityView()
        {
            // Called from Update every frame, so the timer and count labels refresh continuously.
            // The panel appears only on map 10000 while the sky-drop activity is open, and that
            // path also hides the boss bar and the wild-boss role counter.
            if (Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen && MeVo.instance.mapId == 10000)
            {
                ResourceRobTreasureActivity.SetActive(true);

                NGUITools.SetActive(this.FindInChild<UILabel>("WildBoss/lab_roleNum"), false);
                this._sldBossHp.gameObject.SetActive(false);

                if (Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen)
                {
                    // Remaining seconds come from the model's realtime deadline, clamped at 0. For
                    // example, Timer 1000.7 with realtime 940.2 gives (int)60.5 = 60. A passed
                    // deadline shows 0 rather than a negative time.
                    int lifeTime = (int)(Singleton<ResourceFightMode>.Instance.Timer - Time.realtimeSinceStartup);

                    if (lifeTime <= 0)
                    {
                        lifeTime = 0;
                    }

                    // A negative remaining count is shown as 0.
                    int num = Singleton<ResourceFightMode>.Instance.Times;
                    if (num <= 0)
                    {
                        num = 0;
                    }

                    NGUITools.FindInChild<UILabel>(ResourceRobTreasureActivity, "time").text = TimeUtil.GetTimeHhmmss(lifeTime);

                    NGUITools.FindInChild<UILabel>(ResourceRobTreasureActivity, "times").text = num.ToString();

                }
            }
            else
            {
                ResourceRobTreasureActivity.SetActive(false);
            }
        }

        /// <summary>
        /// Every convoy event refreshes the info text. Only codes 6 and 0 switch the escort window
        /// and its timer on or off, following IsConvoying. The boss bar is hidden either way.
        /// </summary>
        private void updateConvoy(object sender, int code)
        {
            UpdateConvoyInfo();
            if (code == 6 || code == 0)
            {
                if (Singleton<ConvoyMode>.Instance.IsConvoying)
                {
                    _sldBossHp.gameObject.SetActive(false);
                    goConvoy.SetActive(true);
                    beginTimeR();
                }
                else
                {
                    _sldBossHp.gameObject.SetActive(false);
                    goConvoy.SetActive(false);
                    endTimeR();
                }
            }
        }

        /// <summary>
        /// Does nothing outside the escort map. The info label shows escort and rob counts left,
        /// then either the doubled notice or ConvoyMode.DOUBLE_TIME.
        /// </summary>
        private void UpdateConvoyInfo()
        {
            if (!MapParser.Instance.IsConvoyMap) return;

            NGUITools.SetActive(labelDungeonInfo, true);

            string text = LanguageManager.GetWord("BattleView_2800") + Singleton<ConvoyMode>.Instance.ConvoyTimesLeft + "\n" + LanguageManager.GetWord("BattleView_2900") + Singleton<ConvoyMode>.Instance.RobTimesLeft + "\n";

            if (Singleton<ConvoyMode>.Instance.IsDouble)
            {
                text += LanguageManager.GetWord("BattleView_3000");
            }
            else
            {
                 text +=  ConvoyMode.DOUBLE_TIME;
            }
            labelDungeonInfo.text = text;
        }

        /// <summary>
        /// Greys the last robbedTimes reward icons. With 5 icons and robbedTimes 2, indices 3 and 4
        /// turn grey (i &gt;= 5 - 2) and 0 to 2 stay coloured. A null vo leaves the icons as they
        /// are.
        /// </summary>
        private void updateRobReward(ElfVo vo)
        {
            if (vo == null) return;
            int robbedTimes = vo.RobbedTimes;

            int count = listConvoyRewards.Count;
            for (int i = 0; i < count; i++)
            {
                listConvoyRewards[i].IsGray = (i >= count - robbedTimes);
            }
        }

        /// <summary>
        /// Starts the once-per-second escort clock with a repeat count of 100000000. endTimeR
        /// cancels it by callback name.
        /// </summary>
        private void beginTimeR()
        {
            vp_Timer.In(1.0f, battleViewConvoyTimeR, 100000000);
        }

        private void battleViewConvoyTimeR()
        {
            // Label shows the seconds left until ConvoyMode.TimeEnd by server time, formatted as
            // minutes and seconds.
            labelConvoyTime.text = TimeUtil.GetTimeMmss((int)(Singleton<ConvoyMode>.Instance.TimeEnd) - ServerTime.Instance.Timestamp);
        }

        private void endTimeR()
        {
            vp_Timer.CancelAll("battleViewConvoyTimeR");
        }

        /// <summary>
        /// Switches the chat button between highlight and normal sprites and starts or stops its
        /// Animator. Scale is reset when switching off so a pulse stopped mid-animation does not
        /// leave the button enlarged.
        /// </summary>
        public void NewMsgAlarm(UISprite liaotianBg1, bool alarm)
        {
            if (alarm)
            {
                liaotianBg1.spriteName = "btn_lt_highlight";
                liaotianBg1.GetComponent<Animator>().enabled = true;
            }
            else
            {
                liaotianBg1.spriteName = "btn_lt_background";
                liaotianBg1.GetComponent<Animator>().enabled = false;
                liaotianBg1.transform.localScale = Vector3.one;
            }
        }

        private void OnChatBtnClick(GameObject go)
        {
            Singleton<ChatView>.Instance.OpenView();
        }

        /// <summary>
        /// Subscribed to MonsterMgr and ChatMode but has no body, so those events cause no HUD
        /// change.
        /// </summary>
        private void UpdateBossInfo(object sender, int code)
        {
        }

        private void UpdateNoticeHandle(object sender, int type)
        {
        }

        /// <summary>
        /// Routes BattleMode codes: 1 auto marker, 6 half-auto marker, 2 boss/top-right bar, 7
        /// shield, 4 hide boss bar, 5 fly drops to the hero. Any other code is ignored.
        /// </summary>
        private void UpdateBattleMode(object sender, int code)
        {
            if (code == 1)
            {
                UpdateAutoSystemStatu();
            }
            else if (code == 6)
            {
                UpdateHalfAutoSystemStatu();
            }
            else if (code == 2)
            {
                UpdateTopRightHpBar();
            }
            else if (code == 7)
            {
                UpdateShieldBar();
            }
            else if (code == 4)
            {
                RemoveMonsterBloodUi();
            }
            else if (code == 5)
            {
                ShowGoodsAnima();
            }
        }

        /// <summary>
        /// Only the StateLevelModel MSG_DEVILME_CHANGE code matters here. UpdateDevilMeHpBar
        /// currently only hides the boss bar.
        /// </summary>
        private void UpdateStateLevel(object sender, int code)
        {
            if (code == Singleton<StateLevelModel>.Instance.MSG_DEVILME_CHANGE)
            {
                UpdateDevilMeHpBar();
            }
        }

        private void RemoveMonsterBloodUi()
        {
            this._sldBossHp.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the marker without touching BattleMode, so the next auto or half-auto code can
        /// show it again.
        /// </summary>
        public void HideHalfAiStatus()
        {
            if (_autoSystemEffect != null)
            {
                _autoSystemEffect.SetActive(false);
            }
        }
        /// <summary>
        /// Same flow as UpdateAutoSystemStatu but keyed on IsHalfAutoSystem. The two methods share
        /// one effect object and one load flag.
        /// </summary>
        private void UpdateHalfAutoSystemStatu()
        {
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                if (_autoSystemEffect == null)
                {
                    // The effect is requested at most once per load cycle, following the hero at 2
                    // units up. Until the callback returns, further codes do nothing.
                    if (!_hasLoadAutoSystemEffect)
                    {
                        _hasLoadAutoSystemEffect = true;
                        EffectMgr.Instance.CreateMainFollowEffect(UrlUtils.GetUIEffectUrl("30037"), AppMap.Instance.me.Controller.gameObject, new Vector3(0f, 2f, 0f), true, null, CreateAutoBattleEffectBack, true, true, true);
                    }
                }
                else
                {
                    _autoSystemEffect.SetActive(true);
                }
            }
            else
            {
                if (_autoSystemEffect != null)
                {
                    _autoSystemEffect.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Resets the effect load flag and empties the convoy reward list. After Clear,
        /// updateRobReward has no icons to grey until Init runs again.
        /// </summary>
        public void Clear()
        {
            _hasLoadAutoSystemEffect = false;
            listConvoyRewards.Clear();
        }
        private void UpdateAutoSystemStatu()
        {
            if (Singleton<BattleMode>.Instance.IsAutoSystem)
            {
                if (_autoSystemEffect == null)
                {
                    if (!_hasLoadAutoSystemEffect)
                    {
                        _hasLoadAutoSystemEffect = true;
                        EffectMgr.Instance.CreateMainFollowEffect(UrlUtils.GetUIEffectUrl("30037"), AppMap.Instance.me.Controller.gameObject, new Vector3(0f, 2f, 0f), true, null, CreateAutoBattleEffectBack, true, true, true);
                    }
                }
                else
                {
                    _autoSystemEffect.SetActive(true);
                }
            }            
            else
            {
                if (_autoSystemEffect != null)
                {
                    _autoSystemEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Load callback for the follow effect. Visibility is decided from the current mode at
        /// arrival time, because the mode may have changed while the effect was loading.
        /// </summary>
        private void CreateAutoBattleEffectBack(GameObject autoBattleEffect)
        {
            _autoSystemEffect = autoBattleEffect;
            if (Singleton<BattleMode>.Instance.IsAutoSystem || Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                _autoSystemEffect.SetActive(true);
            }
            else
            {
                _autoSystemEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Handles shield code 7 and always forwards current/max shield to MainTopLeftView, whether
        /// or not a break was detected. The break path needs MaxShielDef &gt; 0 and CurShielDef
        /// exactly 0.
        /// </summary>
        private void UpdateShieldBar()
        {
            if (Singleton<BattleMode>.Instance.MaxShielDef > 0)
            {
                // 护盾破碎时
                if (Singleton<BattleMode>.Instance.CurShielDef == 0)
                {
                    // 护盾破碎
                    if (recoveryShieldTime < Time.time)
                    {
                        // Break effect: game time slows to 0.2 and the next 10 seconds are blocked
                        // from repeating it. Normal speed returns by whichever comes first: Update
                        // seeing Time.time pass destroyShieldTime, or the 0.4 second vp_Timer.
                        destroyShield = true;
                        recoveryShieldTime = Time.time + 10.0f;
                        destroyShieldTime = Time.time + 0.2f;
                        // Because Unity's Time.time advances at timeScale, the 0.2 of game time
                        // recorded in destroyShieldTime takes about one real second at scale 0.2.
                        Time.timeScale = 0.2f;
                        vp_Timer.In(0.4f, () =>
                        {
                            Time.timeScale = 1f;
                        });

                        // Reports newbie step 10150 each time a break triggers the slow-motion.
                        StatisLog.SendNewbieStep(10150);
                    }
                }
            }

            Singleton<MainTopLeftView>.Instance.SetShieldBarValue(Singleton<BattleMode>.Instance.CurShielDef, Singleton<BattleMode>.Instance.MaxShielDef);
        }

        /// <summary>
        /// Chooses between MainTopLeftView's other-head frame and this view's boss bar from
        /// BattleMode.MonsterType and the map. Types 1, 2 and 4 use the head frame, type 3 uses the
        /// boss bar only on map 40001, and any other type hides the bar.
        /// </summary>
        private void UpdateTopRightHpBar()
        {
            if (Singleton<BattleMode>.Instance.MonsterType == 1 || Singleton<BattleMode>.Instance.MonsterType == 4 || Singleton<BattleMode>.Instance.MonsterType == 2)
            {
                if (Singleton<MapMode>.Instance.isShowHead != 0 || MeVo.instance.mapId != 40001)
                {
                    // The head frame is refreshed only when the map allows heads, the button is
                    // already active and the current monster's quality is neither 1 nor 2. The
                    // boss bar is hidden in every case of this branch.
                    if (Singleton<MapMode>.Instance.isShowHead != 0 && Singleton<MainTopLeftView>.Instance.btn_othershead.gameObject.activeSelf && Singleton<BattleMode>.Instance.curMonster.MonsterVO.quality != 1 && Singleton<BattleMode>.Instance.curMonster.MonsterVO.quality != 2)
                    {
                        Singleton<MainTopLeftView>.Instance.GetMonsterInfo(Singleton<BattleMode>.Instance.curMonster);
                        Singleton<MainTopLeftView>.Instance.btn_othershead.SetActive(true);
                    }
                    _sldBossHp.gameObject.SetActive(false);
                }

            }

            else if (Singleton<BattleMode>.Instance.MonsterType == 3)
            {
                // On map 40001 a type-3 monster turns off the head frame and damage-check heads
                // and shows the boss bar. SetValue receives name, HP text, current and previous HP
                // rates, left count, level and shield values.
                if (MeVo.instance.mapId == 40001)
                {
                    // 不显示头像
                    DamageCheck.Instance.ShowOtherHead = false;
                    Singleton < MainTopLeftView >.Instance.btn_othershead.SetActive(false);

                    _sldBossHp.gameObject.SetActive(true);
                    var name = Singleton<BattleMode>.Instance.MonsterName;
                    _sldBossHp.SetValue(name,
                                            Singleton<BattleMode>.Instance.HpString,
                                            Singleton<BattleMode>.Instance.CurrentHpRate,
                                            Singleton<BattleMode>.Instance.PreviousHpRate,
                                            Singleton<BattleMode>.Instance.LeftCount,
                                            Singleton<BattleMode>.Instance.MonsterLvl, Singleton<BattleMode>.Instance.CurShielDef, Singleton<BattleMode>.Instance.MaxShielDef);
                }
            }
            else
            {
                _sldBossHp.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the boss bar and reads the devil VO's name, but shows nothing else.
        /// </summary>
        private void UpdateDevilMeHpBar()
        {
            _sldBossHp.gameObject.SetActive(false);
            var DevilMeVo = Singleton<StateLevelModel>.Instance.DevilMeVo;
            var name = DevilMeVo.Name;
        }

        /// <summary>
        /// MapMode code 2 restarts the countdown display and code 3 stops both timers.
        /// </summary>
        private void UpdateLeftTimeHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateLeftTime();
            }
            else if (code == 3)
            {
                StopLeftTime();
            }
        }

        /// <summary>
        /// Removes the BattleMode and MeVo handlers itself as well as calling base.CloseView. It
        /// cancels the left-time and countdown timers, closes every opened node, the guild-war chat
        /// panel and the guide, and disables the external time bar.
        /// </summary>
        public override void CloseView()
        {
            _hasLoadAutoSystemEffect = false;
            BattleMode battleMode = Singleton<BattleMode>.Instance;
            battleMode.dataUpdated -= UpdateBattleMode;
            MeVo VoInstance = MeVo.instance;
            VoInstance.DataUpdated -= UpdateHpMpHandler;
            base.CloseView();
            vp_Timer.CancelAll("UpdateBattleViewLeftTime");
            vp_Timer.CancelAll("UpdateCountDownTime");
            // Only nodes that report IsOpened are closed, so nodes that never claimed the map get
            // no CloseView call.
            foreach (BattleViewNode node in Nodes)
            {
                if (node.IsOpened)
                {
                    node.CloseView();
                }
            }
            if (Singleton<ChatSmallView>.Instance.IsOpened && Singleton<ChatSmallView>.Instance.openType == ChatSmallViewType.guildWar)
            {
                Singleton<ChatSmallView>.Instance.CloseView();
            }
            Singleton<GuideView>.Instance.CloseView();

            if (timeBarView != null) timeBarView.setEnble(false);
        }

        /// <summary>
        /// Decides whether the external time bar shows, then restarts the per-second tick. Most
        /// special maps return early. The ZiFu/escort check disables the bar but falls through, and
        /// the climb-tower, limit-challenge and camp-war checks after the expire test hide it again
        /// without stopping the timers.
        /// </summary>
        public void UpdateLeftTime()
        {
            SysMapVo vo = MapParser.Instance.MapVo;

            if (MapParser.Instance.IsTwelveHolyWar)
            {
                timeBarView.SetActive(false);
                return;
            }

            if (MapParser.Instance.IsCrossBoss)
            {
                timeBarView.SetActive(false);
                return;
            }

            if (MapParser.Instance.IsCrystal)
            {
                timeBarView.SetActive(false);
                return;
            }

            // Map-type checks use the raw type/subtype/id values from SysMapVo. Each match hides
            // the bar and returns before any timer is started.
            if (vo.type == 5 && vo.subtype == 7)
            {
                timeBarView.SetActive(false);
                return;
            }

            if (vo.id == 60008 || vo.id == 60009)
            {
                timeBarView.SetActive(false);
                return;
            }

            if (vo.id == 60020)
            {
                timeBarView.SetActive(false);
                return;
            }

            // Type 3 maps and cross team duel use setEnble(false) instead of SetActive(false) and
            // also return before the timers.
            if (vo != null && vo.type == 3)
            {
                timeBarView.setEnble(false);
                return;
            }

            if (MapParser.Instance.IsCrossTeamDuel)
            {
                timeBarView.setEnble(false);
                return;
            }

            // No return here: ZiFu and escort maps still reach the expire check and the timer
            // restart below.
            if (MapParser.Instance.IsZiFuSelf || MapParser.Instance.IsConvoyMap)
            {
                timeBarView.setEnble(false);
            }

            // The love copy keeps the bar visible but returns before the timers are restarted.
            if (MapParser.Instance.isLoveCopy)
            {
                timeBarView.SetActive(true);
                return;
            }

            // An expire of 999999 hides the bar. Any other value shows it and writes the current
            // remaining time at once instead of waiting a second for the first tick.
            if (MapMode.expire == 999999)
            {
                timeBarView.SetActive(false);
            }
            else
            {
                timeBarView.SetActive(true);
                SetLeftTimeValue();
            }

            if (MapParser.Instance.isClimbTower || MapParser.Instance.isLimitTimeChallenge)
            {
                timeBarView.SetActive(false);
            }

            if ((vo.type == 4 && (vo.subtype == 4 || vo.subtype == 6)) || MapParser.Instance.IsCampWarMap)
            {
                timeBarView.SetActive(false);
            }

            // Cancels any earlier tick before starting a new one, so repeated calls from
            // HandleAfterOpenView and its one-second coroutine do not stack timers.
            vp_Timer.CancelAll("UpdateBattleViewLeftTime");
            int curTimestamp = ServerTime.Instance.Timestamp;
            int leftTime = MapMode.EndTimestamp - curTimestamp;
            // Fires once per second, leftTime times. For example, EndTimestamp 1060 with server
            // time 1000 gives leftTime 60 and 60 ticks. A zero or negative leftTime asks vp_Timer
            // for no repeats.
            vp_Timer.In(1.0f, UpdateBattleViewLeftTime, leftTime, 1.0f);
            // Climb tower and limit challenge also get the centisecond label. fubentime is a
            // Time.time deadline, and ticks run every 0.01s, leftTime*100 times (6000 for 60
            // seconds).
            if (MapParser.Instance.isClimbTower || MapParser.Instance.isLimitTimeChallenge)
            {
                vp_Timer.CancelAll("UpdateCountDownTime");
                fubentime = leftTime + Time.time;
                vp_Timer.In(0.01f, UpdateCountDownTime, leftTime * 100, 0.01f);
            }
        }

        /// <summary>
        /// Restarts only the per-second tick. Unlike UpdateLeftTime it does no visibility checks
        /// and does not restart the centisecond countdown it cancels.
        /// </summary>
        public void StartLeftTime()
        {
            vp_Timer.CancelAll("UpdateBattleViewLeftTime");
            vp_Timer.CancelAll("UpdateCountDownTime");
            int curTimestamp = ServerTime.Instance.Timestamp;
            int leftTime = MapMode.EndTimestamp - curTimestamp;
            vp_Timer.In(1.0f, UpdateBattleViewLeftTime, leftTime, 1.0f);
        }

        /// <summary>
        /// Stops both timers without hiding the bar or the countdown label.
        /// </summary>
        public void StopLeftTime()
        {
            vp_Timer.CancelAll("UpdateBattleViewLeftTime");
            vp_Timer.CancelAll("UpdateCountDownTime");
        }

        private void UpdateBattleViewLeftTime()
        {
            SetLeftTimeValue();
        }

        /// <summary>
        /// Remaining seconds are recomputed from server time on every tick instead of counted down,
        /// so a missed tick does not drift. The material-copy and team-copy panels receive the same
        /// value.
        /// </summary>
        private void SetLeftTimeValue()
        {
            _leftSecond = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            timeBarView.update(_leftSecond);

            if (MapParser.Instance.isMaterialCopy)
            {
                Singleton<MaterialsCopyBattleView>.Instance.UpdateTime(_leftSecond);
            }

            if (MapParser.Instance.isTeamCopy)
            {
                Singleton<TeamCopyTipsView>.Instance.UpdateTime(_leftSecond);
            }
        }

        /// <summary>
        /// Time.time deadline for the centisecond countdown, set in UpdateLeftTime.
        /// </summary>
        float fubentime;
        /// <summary>
        /// Over 10 seconds the label uses the normal colour, from 10 down to just above 0 it turns
        /// red, and at 0 or below it is hidden. The decimal point becomes a colon: 12.345 formats
        /// as 12.35 and shows as 12:35.
        /// </summary>
        private void UpdateCountDownTime()
        {
            float Seconds = fubentime - Time.time;
            if (Seconds > 10)
            {
                lab_countTime.text = ColorConst.Color2Text(Seconds.ToString("F2").Replace(".", ":"));
                NGUITools.SetActive(lab_countTime, true);
            }
            else if (Seconds > 0)
            {
                lab_countTime.text = ColorConst.Red2Text(Seconds.ToString("F2").Replace(".", ":"));
                NGUITools.SetActive(lab_countTime, true);
            }
            else
            {
                NGUITools.SetActive(lab_countTime, false);
            }
        }

        /// <summary>
        /// MeVo codes are tested one after another in independent ifs. One event can match more
        /// than one test if the constants coincide.
        /// </summary>
        private void UpdateHpMpHandler(object sender, int code)
        {
            if (MeVo.DataHpMpUpdate == code)
            {
                UpdateInfo();
            }
            if (MeVo.DataMyPetSummon == code)
            {
                UpdatePet();
            }
            if (MeVo.DataMyPetHpUpdate == code)
            {
                UpdateMyPetHeath();
            }
            // On an HP change: a story may play, the low-HP voice line may play, and the
            // talent-skill guide is shown.
            if (MeVo.DataHpUpdate == code)
            {
                if (MapControl.CanPlayHeroHpChangeStory)
                {
                    PlayHeroHpChangeStory();
                }
                // Low-HP voice 6 plays at 5% or less, for example CurHp 500 of Hp 10000 gives
                // 0.05. It needs SpeechMgr.IsMagicSpeech, and it repeats on every HP update while
                // at or below the threshold.
                if ((float)MeVo.instance.CurHp / (float)MeVo.instance.Hp <= 0.05f)
                {
                    if (SpeechMgr.Instance.IsMagicSpeech)
                    {
                        SpeechMgr.Instance.PlaySpeech(6);
                    }
                }
                Singleton<GuideSkillOpen>.Instance.ShowTalentSkill();
            }
            if (MeVo.DataHurtOverPercent10Update == code)
            {
                if (SpeechMgr.Instance.IsMagicSpeech)
                {
                    SpeechMgr.Instance.PlaySpeech(5);
                }
            }

            // Codes 14 and 13 hide and show the boss-bar warning label. Showing needs hero level 8
            // or below, so higher levels never see it.
            if (code == 14)
            {
                NGUITools.SetActive(labelWarning, false);
            }
            if (code == 13)
            {
                if (MeVo.instance.Level <= 8)
                {
                    NGUITools.SetActive(labelWarning, true);
                }
            }
        }

        /// <summary>
        /// Pets are hidden when the hero has none, on the first guide map, or on any ZiFu map.
        /// Otherwise the panel is shown and regrouped.
        /// </summary>
        private void UpdatePet()
        {
            if (AppMap.Instance.me.PetList.Count == 0 || Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId)
                || MapParser.Instance.IsZiFu)
            {
                this.PetView.Hide();
            }
            else
            {
                this.PetView.Show();
                this.PetView.UpdateGroup();
            }
        }

        private void UpdateMyPetHeath()
        {
            this.PetView.UpdateHP();
        }

        /// <summary>
        /// Only monster HP updates while MapControl allows monster stories. param must be a
        /// MonsterParamStruct, whose MonsterId becomes the story key as a string.
        /// </summary>
        private void UpdateMonsterHpHandlerWithParam(object sender, int code, object param)
        {
            if (MonsterVo.MONSTER_DATA_HP_UPDATE == code && MapControl.CanPlayMonsterHpChangeStory)
            {
                MonsterParamStruct monsterParam = (MonsterParamStruct)param;
                PlayMonsterHpChangeStory(monsterParam.MonsterId.ToString());
            }
        }

        /// <summary>
        /// Pushes MeVo's current and max HP/MP into the PVP head bars. MP values are cast to int.
        /// </summary>
        public void UpdateInfo()
        {
            UpdateHealth(MeVo.instance.CurHp, MeVo.instance.Hp);
            UpdateMagic((int)MeVo.instance.CurMp, (int)MeVo.instance.Mp);
        }

        /// <summary>
        /// If StoryControl starts a story, the copy is paused, monster AI is blocked and
        /// MapMode.InStory is set until HeroHpChangeCallback runs. If no story starts, the callback
        /// runs at once and does nothing because the playing flag is false.
        /// </summary>
        private void PlayHeroHpChangeStory()
        {
            if (Singleton<StoryControl>.Instance.PlayHeroHpChangeStory(new ClosedCallback(HeroHpChangeCallback)))
            {
                _heroHpChangeStoryPlaying = true;
                // The hero callback does not set this back to true, so a hero-HP story plays at
                // most once until other code re-enables it.
                MapControl.CanPlayHeroHpChangeStory = false;
                MapMode.InStory = true;
                MonsterMgr.CanSetAi = false;
                Singleton<CopyMode>.Instance.PauseCopy();
            }
            else
            {
                HeroHpChangeCallback();
            }
        }

        /// <summary>
        /// Undoes PlayHeroHpChangeStory's pause in reverse: leaves story mode, reopens MainView,
        /// resumes the copy and allows monster AI again.
        /// </summary>
        private void HeroHpChangeCallback()
        {
            if (_heroHpChangeStoryPlaying)
            {
                _heroHpChangeStoryPlaying = false;
                MapMode.InStory = false;
                Singleton<MainView>.Instance.OpenView();
                Singleton<CopyMode>.Instance.ResumeCopy();
                MonsterMgr.CanSetAi = true;
            }
        }

        /// <summary>
        /// Same pattern as the hero story, keyed by monster id. The pause stays in effect until
        /// MonsterHpChangeCallback.
        /// </summary>
        private void PlayMonsterHpChangeStory(string monsterId)
        {
            if (Singleton<StoryControl>.Instance.PlayMonsterHpChangeStory(monsterId, new ClosedCallback(MonsterHpChangeCallback)))
            {
                _monsterHpChangeStoryPlaying = true;
                MapControl.CanPlayMonsterHpChangeStory = false;
                MapMode.InStory = true;
                MonsterMgr.CanSetAi = false;
                Singleton<CopyMode>.Instance.PauseCopy();
            }
            else
            {
                MonsterHpChangeCallback();
            }
        }

        private void MonsterHpChangeCallback()
        {
            if (_monsterHpChangeStoryPlaying)
            {
                _monsterHpChangeStoryPlaying = false;
                MapMode.InStory = false;
                Singleton<MainView>.Instance.OpenView();
                Singleton<CopyMode>.Instance.ResumeCopy();
                MonsterMgr.CanSetAi = true;
                // Unlike the hero callback, this one re-enables monster-HP stories, so later HP
                // thresholds can trigger more of them.
                MapControl.CanPlayMonsterHpChangeStory = true;
            }
        }

        /// <summary>
        /// The story callback first calls the caller's callback, then MonsterBornStoryCallback.
        /// When no story starts, only the caller's callback runs and nothing is paused. A null
        /// callBack is skipped.
        /// </summary>
        public void PlayMonsterBornStory(int monsterId, ClosedCallback callBack)
        {
            if (Singleton<StoryControl>.Instance.PlayMonsterBornStory(MapParser.Instance.MapResouceId, monsterId, () =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                MonsterBornStoryCallback();
            }))
            {
                _monsterBornStoryPlaying = true;
                MapMode.InStory = true;
                MonsterMgr.CanSetAi = false;
                Singleton<CopyMode>.Instance.PauseCopy();
            }
            else if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// Restores story state after a monster-born story. The half-auto marker is refreshed only
        /// while the BattleView singleton still has a GameObject, since the view may have been torn
        /// down during the story.
        /// </summary>
        private void MonsterBornStoryCallback()
        {
            if (_monsterBornStoryPlaying)
            {
                _monsterBornStoryPlaying = false;
                MapMode.InStory = false;
                Singleton<MainView>.Instance.OpenView();
                if (Singleton<BattleView>.Instance.gameObject != null)
                {
                    UpdateHalfAutoSystemStatu();
                }
                Singleton<CopyMode>.Instance.ResumeCopy();
                MonsterMgr.CanSetAi = true;
            }
        }

        /// <summary>
        /// Toggles full auto through the cached controller. _meAiController is set lazily in
        /// Update, so this needs at least one Update after the hero exists.
        /// </summary>
        private void CallEntrust(GameObject go)
        {
            _meAiController.SetAi(!Singleton<BattleMode>.Instance.IsAutoSystem);
        }

        /// <summary>
        /// Half auto is gated on hero level 4 or above (isGuajiOpened); the message text embeds
        /// that 4. Turning it on sets guide flag 109 once, turning it off reports newbie step
        /// 10330, and clickedEntrust records the new state so CheckContinueEntrust can restore it.
        /// </summary>
        private void CallHalfEntrust(GameObject go)
        {
            if (!isGuajiOpened())
            {
                MessageManager.Show(LanguageManager.GetWord("BattleView_1000") + 4 + LanguageManager.GetWord("BattleView_1100"));
            }
            else
            {
                if (!GuideScriptManager.Instance.GetGuideFlag(109))
                {
                    GuideScriptManager.Instance.SetGuideFlag(109, true);
                }
                if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
                {
                    StatisLog.SendNewbieStep(10330);
                }
                clickedEntrust = !Singleton<BattleMode>.Instance.IsHalfAutoSystem;
                _meAiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
            }
        }

        /// <summary>
        /// Per-frame work: activity panel, pet panel and ShenMoDianMode run even before the hero
        /// exists. Shield time-scale recovery and the controller cache wait for AppMap.me and its
        /// Controller.
        /// </summary>
        public override void Update()
        {
            UpdateActivityView();

            if (this.PetView != null)
            {
                this.PetView.Update();
            }

            Singleton<ShenMoDian.ShenMoDianMode>.Instance.Update(false);
            if (AppMap.Instance.me == null || AppMap.Instance.me.Controller == null)
            {
                return;
            }
            // Restores normal speed once game time passes the short window set in UpdateShieldBar.
            if (this.destroyShield && Time.time > this.destroyShieldTime)
            {
                Time.timeScale = 1f;
                this.destroyShield = false;
            }
            // Cached once. Later hero controller changes are not picked up while this field is
            // non-null.
            if (this._meAiController == null)
            {
                this._meAiController = (AppMap.Instance.me.Controller.AiController as MeAiController);
            }
        }

        /// <summary>
        /// Label shows formatted current/max HP. The slider tweens over 0.5s only when the label is
        /// active in the hierarchy; otherwise the slider keeps its old value.
        /// </summary>
        public void UpdateHealth(ulong curHp, ulong hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            _healthLabel2.text = VoUtils.GetHpStringValue(curHp) + "/" + VoUtils.GetHpStringValue(hp);
            if (_healthLabel2.gameObject.activeInHierarchy)
            {
                TweenSlider.Begin(_sldHp2.gameObject, 0.5f, curHp / (float)hp, UITweener.Style.Once);
            }
        }

        /// <summary>
        /// Negative MP is shown as 0. The slider tweens over 0.5s when visible and is set directly
        /// when hidden, so it is correct the next time it shows. For example, 30 of 120 fills 0.25.
        /// </summary>
        public void UpdateMagic(int curMp, int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            _magicLabel2.text = curMp + "/" + mp;
            float fillAmount = curMp / (float)mp;
            if (_magicLabel2.gameObject.activeInHierarchy)
            {
                TweenSlider.Begin(_sldMagic2.gameObject, 0.5f, fillAmount, UITweener.Style.Once);
            }
            else
            {
                _sldMagic2.value = fillAmount;
            }
        }

        /// <summary>
        /// Per-open reset, run after the prefab is shown. The later steps depend on the widgets
        /// Init found and on MapParser already describing the new map.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(lab_countTime, false);
            // clickedEntrust defaults to true except on crystal and camp-war maps, so
            // CheckContinueEntrust below re-enables half auto on most maps.
            if (MapParser.Instance.IsCrystal || MapParser.Instance.IsCampWarMap)
            {
                Singleton<BattleView>.Instance.clickedEntrust = false;
            }
            else
            {
                Singleton<BattleView>.Instance.clickedEntrust = true;
            }
            // MainView enters battle mode unless escorting, or unless the sky-drop activity is
            // open on map 10000.
            if (!Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                // 活动资源争夺播放乌鸦
                if (!Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen || MeVo.instance.mapId != 10000)
                {
                    Singleton<MainView>.Instance.OnEnterBattle();
                }
            }

            goConvoy.SetActive(false);

            // Tells MapControl the map may be reported loaded, then resets the stop flag and the
            // warning flash.
            Singleton<MapControl>.Instance.TryCallLoadMapOk();
            Stop = false;
            _waining.SetActive(false);

            // Order: time bar, HP/MP, pets, auto marker, widget reset, per-map layout, then convoy
            // text. AdjustUiByMapId must follow ResetUi because it re-enables what ResetUi hid.
            UpdateLeftTime();
            UpdateInfo();
            UpdatePet();
            UpdateAutoSystemStatu();
            ResetUi();
            AdjustUiByMapId();
            UpdateConvoyInfo();

            // Skill-open checks run on maps other than the first guide map, or on it once
            // MapParser.Phase is 1.
            if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId) || MapParser.Instance.Phase == 1)
            {
                Singleton<GuideSkillOpen>.Instance.CheckEnterScene(MeVo.instance.mapId);
            }
            InitPlayerInfo();

            // Re-runs UpdateLeftTime after one second. The timestamps used on the first pass may
            // not yet hold the new map's values.
            CoroutineManager.StartCoroutine(TimerFunc(1f, () => UpdateLeftTime()), true);

            // 设置主角伤害专用箱
            MeVo.instance.CacheDamageVo = DamageInfoView.DamageVos[0];
            MeVo.instance.CacheDamageVo.Name = MeVo.instance.Name;
            // The hero takes damage slot 0 and each lingbao takes slot 1 + i. Three lingbao use
            // slots 1, 2 and 3, so DamageVos must have at least one more entry than lingBaoList.
            if (MeVo.instance.HasLingBao)
            {
                for (int i = 0; i < MeVo.instance.lingBaoList.Count; i++)
                {
                    var info = MeVo.instance.lingBaoList[i];
                    info.CacheDamageVo = DamageInfoView.DamageVos[1 + i];
                    info.CacheDamageVo.Name = info.Name;
                }
            }

            // A change time of -30 lets the pet panel treat its last group change as long past on
            // entering the map.
            if (PetView != null)
            {
                this.PetView.lastChangeTime = -30f;
            }

            Singleton<AttributeTipsView>.Instance.Start();

            //解决当托管开启的时候， 切换场景托管失效问题
            CheckContinueEntrust();


            // Restarts the escort clock when the view opens mid-escort.
            if (Singleton<ConvoyMode>.Instance.IsConvoying)
            {
                beginTimeR();
            }
        }

        /// <summary>
        /// Hides the countdown, clears chat notices, stops the escort clock and returns MainView
        /// from battle mode before the prefab closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (lab_countTime != null)
            {
                NGUITools.SetActive(lab_countTime, false);
            }

            Singleton<com.game.module.Chat.NoticeMode>.Instance.ClearList();

            endTimeR();
            Singleton<MainView>.Instance.OnExitBattle();
        }

        /// <summary>
        /// Asset bundle path for the view's prefab.
        /// </summary>
        public override string url
        {
            get { return "UI/Battle/BattleView.assetbundle"; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        

        public override bool isFastestAssetBundleLoad
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 当副本没加载玩，暂时隐藏战斗界面
        /// </summary>
        public override void OpenView()
        {
            // Closes first, so opening an already open view rebuilds it through the full close and
            // open cycle instead of keeping stale timers and nodes.
            CloseView();
            base.OpenView();
        }

        /// <summary>
        /// Runs callback once after delay seconds of scaled game time.
        /// </summary>
        private IEnumerator TimerFunc(float delay, Action callback)
        {
            yield return new WaitForSeconds(delay);
            callback();
        }
        
        #region check

        /// <summary>
        /// Restores half auto after a map change when the player had it on. It returns when the
        /// view is closed or has no GameObject, and on wild or city maps. After delay seconds it
        /// clears the AI's task monster and enables half AI.
        /// </summary>
        public void CheckContinueEntrust(bool checkMap = true, float delay = 0f) 
        {
            if (!this.IsOpened || this.gameObject == null)
            {
                return;
            }

            if (this.clickedEntrust == true)
            {
                if (MapParser.Instance.IsWildMap || MapParser.Instance.IsCityMap)
                {
                    return;
                }

                vp_Timer.In(delay, () =>
                {
                    AppMap.Instance.me.Controller.AiController.SetTaskMonster(null);
                    AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
                });
            }
        }
        #endregion

        #region Tweeners
        /// <summary>
        /// Returns the drop item widget to its default position and icon and hides the boss bar,
        /// undoing SetDropItemPos, SetDropItemIocn and boss-bar changes from the last map.
        /// </summary>
        private void ResetUi()
        {
            dropItem.transform.localPosition = new Vector3(-95f, -184.6f, 0f);
            _sldBossHp.gameObject.SetActive(false);
            dropItemIcon.spriteName = "600005";
        }

        public void SetDropItemPos(Vector3 pos)
        {
            dropItem.transform.localPosition = pos;
        }

        public void SetDropItemIocn(string id)
        {
            dropItemIcon.spriteName = id;
        }

        /// <summary>
        /// Lays out the HUD for the current map: enables the time bar and top-left group, hides the
        /// call button, opens the claiming nodes or the top-right panel, then picks the fuben or
        /// PVP layout and opens map-specific extras.
        /// </summary>
        private void AdjustUiByMapId()
        {
            timeBarView.setEnble(true);

            _topLeftGameObject.SetActive(true);

            btnCall.SetActive(false);

            bool flag = false;
            foreach (var node in Nodes)
            {
                // Uses |= rather than short-circuit ||, so TryOpen runs on every node even after
                // one has claimed the map.
                flag |= node.TryOpen(this);
            }
            if (!flag)
            {
                OpenTopView();
            }

            // isPVP merges arena map 60001, ShenMoDian, KingWar rank, brave duel and the PVP
            // flags. Cross team duel is tested first and takes precedence, hiding both the PVP
            // group and the top-left group.
            bool isPVP = MapParser.Instance.IsJueZhanYiJi || MapParser.Instance.MapId == 60001 ||
                MapParser.Instance.IsPVPMap || MapParser.Instance.IsKingWarRank ||
                MapParser.Instance.IsShenMoDian || MapParser.Instance.isBraveDuel;
            if (MapParser.Instance.IsCrossTeamDuel)
            {
                pvpObj.SetActive(false);
                _topLeftGameObject.SetActive(false);
                StopLeftTime();
            }
            else if (isPVP)
            {
                pvpObj.SetActive(true);
                fbObj.SetActive(false);

                // This repeats the isPVP conditions, so on any PVP map the fuben group is
                // re-enabled with only its top-right part. The boss bar is hidden and the
                // left-time timers stop.
                if (MapParser.Instance.MapId == 60001 || MapParser.Instance.IsShenMoDian ||  // 竞技场。 绝战一级。 等pvp界面 主角头像框
                    MapParser.Instance.IsJueZhanYiJi || MapParser.Instance.isBraveDuel ||
                    MapParser.Instance.IsPVPMap || MapParser.Instance.IsKingWarRank)
                {
                    fbObj.SetActive(true);
                    _topLeftGameObject.SetActive(false);
                    this._sldBossHp.gameObject.SetActive(false);
                    _topRightGameObject.SetActive(true);
                    StopLeftTime();
                }
            }

            else
            {
                pvpObj.SetActive(false);
                fbObj.SetActive(true);
                _topLeftGameObject.SetActive(true);
                if (MapParser.Instance.IsZiFuFight)
                {
                    _topLeftGameObject.SetActive(false);
                }
            }

            // Outside exp dungeons the dungeon info label and the drop panel are hidden. On escort
            // maps UpdateConvoyInfo, run after this, shows the label again.
            if (!Singleton<DailyDungeonMode>.Instance.IsExpDungeon())
            {
                NGUITools.SetActive(labelDungeonInfo, false);
                HideDropText();
            }


            if (MapParser.Instance.MapId == 60009 || MapParser.Instance.MapId == 60008)
            {
                Singleton<MainSiege>.Instance.OpenView();
            }

            if (MapParser.Instance.IsPVPMap)
            {
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
            }

            // These map kinds get the small map. On the escort map the call button is also shown
            // at a fixed local position.
            if (MapParser.Instance.IsGuildPromotionMap || MapParser.Instance.IsWildBoss
            || MapParser.Instance.IsCrystal || MapParser.Instance.IsConvoyMap || MapParser.Instance.isRedTower 
            || MapParser.Instance.IsCrossBoss || MapParser.Instance.isStarWar)
            {
                Singleton<Assets.Scripts.com.game.module.battle.SmallMapView>.Instance.OpenView();
                if (MapParser.Instance.IsConvoyMap)
                {
                    btnCall.SetActive(true);
                    btnCall.transform.localPosition = new Vector3(-55f, -147.6f);
                }
            }
        }

        #endregion

        /// <summary>
        /// Hides only the top-right group. isAdventure does not change the result.
        /// </summary>
        public void CloseTopView(bool isAdventure = false)
        {
            _topRightGameObject.SetActive(false);
            // UpdateHpMpHandler stays subscribed through RegisterUpdateHandler: the panel that
            // claims the map shows the hero's health through it.
        }

        /// <summary>
        /// Shows the top-right group and re-initialises the time bar. The += lines add handlers
        /// that RegisterUpdateHandler also adds; CloseView removes one of each.
        /// </summary>
        public void OpenTopView()
        {
            _topRightGameObject.SetActive(true);
            Singleton<BattleMode>.Instance.dataUpdated += UpdateBattleMode;
            MeVo.instance.DataUpdated += UpdateHpMpHandler;
            timeBarView.initData();
        }

        /// <summary>
        /// Returns MapMode.expire truncated to int.
        /// </summary>
        public int GetDugeonTime()
        {
            return (int)MapMode.expire;
        }

        /// <summary>
        /// Last remaining-seconds value written by SetLeftTimeValue, not recomputed here.
        /// </summary>
        public int GetLeftTime()
        {
            return _leftSecond;
        }

        /// <summary>
        /// Drains BattleMode.GoodsQueue completely. Each uid whose display exists and carries a
        /// DropGoodsController flies to the hero; other uids are dropped from the queue without
        /// effect.
        /// </summary>
        private void ShowGoodsAnima()
        {
            Queue<string> queue = Singleton<BattleMode>.Instance.GoodsQueue;
            while (queue.Count > 0)
            {
                string uid = queue.Dequeue();

                var display = AppMap.Instance.GetDisplay(uid);
                if (display != null)
                {
                    var go = display.Controller.gameObject;
                    DropGoodsController drop = go.GetComponent<DropGoodsController>();
                    if (drop != null)
                    {
                        drop.FlyToMe();
                    }
                }

            }
        }

        /// <summary>
        /// Counts picked-up goods for the current copy panel. Nothing happens without a hero
        /// controller. On non-strength maps, goods other than 900000 on exp/MPAK maps count only in
        /// a gold dungeon, where any goodsId adds to the total.
        /// </summary>
        public void AddItemNum(uint goodsId, uint num = 1)
        {
            if (MeVo.instance.Controller == null)
            {
                return;
            }
            ActionDisplay me = MeVo.instance.Controller.Me as ActionDisplay;
            // Strength-stone maps map goods 100001, 100002, 100003 and 900003 to panel slots 0 to
            // 3. Other ids are ignored here.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
            {
                if (goodsId == 100001)
                {
                    refineOneNum += num;
                    Singleton<StrengthCopyBattleView>.Instance.UpdateInfo(0, refineOneNum);
                }
                else if (goodsId == 100002)
                {
                    refineTwoNum += num;
                    Singleton<StrengthCopyBattleView>.Instance.UpdateInfo(1, refineTwoNum);
                }
                else if (goodsId == 100003)
                {
                    refineThreeNum += num;
                    Singleton<StrengthCopyBattleView>.Instance.UpdateInfo(2, refineThreeNum);
                }
                else if (goodsId == 900003)
                {
                    refineGoldNum += num;
                    Singleton<StrengthCopyBattleView>.Instance.UpdateInfo(3, refineGoldNum);
                }
            }
            else
            {
                // Exp drops: an exp copy updates its panel, and an MPAK map shows dungeonCopy
                // instead. Both then show "+num" over the hero. For example, drops of 50 then 30
                // report 50 then 80.
                if (goodsId == 900000 && (MapParser.Instance.IsExpCopy || MapParser.Instance.IsMPAKMap))//经验副本掉落
                {
                    dropGoodsNum += (int)num;
                    if (MapParser.Instance.IsExpCopy)
                        Singleton<ExpCopyBattleView>.Instance.UpdateInfo(dropGoodsNum);
                    else
                    {
                        dungeonCopy.Show();
                        dungeonCopy.SetInfo(LanguageManager.GetWord("BattleView_2300"), (uint)dropGoodsNum, 0);
                    }

                    GetExpNum = dropGoodsNum;
                    HeadInfoItemManager.Instance.ShowDropTextByTarget(me, HeadInfoItemType.Exp, "+" + num, true);
                }
                else
                {
                    // In a gold dungeon the total panel updates per drop, but the floating text is
                    // batched by ShowGoldText.
                    if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon())
                    {
                        dropGoodsNum += (int)num;
                        Singleton<GoldCopyBattleView>.Instance.UpdateInfo(dropGoodsNum);
                        GetGoldNum = dropGoodsNum;
                        ShowGoldText(me,  num);
                    }
                }
            }
        }

        /// <summary>
        /// Gold added since the last floating text. It is zeroed when the text is shown.
        /// </summary>
        private uint TempGoldNum;
        private float showGoldTime;// 只有结束0.3秒才弹出
        /// <summary>
        /// True while a _ShowGoldText coroutine is waiting. It blocks a second coroutine from
        /// starting.
        /// </summary>
        private bool oldEnd = false; 
        /// <summary>
        /// Each drop pushes the deadline 0.3s past now. Drops of 10 at t=0 and 5 at t=0.2 give one
        /// "+15" text at about t=0.5 instead of two.
        /// </summary>
        private void ShowGoldText(ActionDisplay me, uint num)
        {

            this.showGoldTime = Time.realtimeSinceStartup + 0.3f;
            this.TempGoldNum += num;

            if (!this.oldEnd)
                CoroutineManager.StartCoroutine(this._ShowGoldText(me), true);

        }

        /// <summary>
        /// Polls each frame until realtime passes the latest deadline, then shows the whole batched
        /// amount over the hero.
        /// </summary>
        private IEnumerator _ShowGoldText(ActionDisplay me)
        {
            this.oldEnd = true;
            while (Time.realtimeSinceStartup < this.showGoldTime)
            {
                yield return 0;
            }
            // oldEnd and TempGoldNum are reset only inside this branch, so the next batch starts a
            // new coroutine only after a shown popup.
            if (me != null)
            {
                this.oldEnd = false;
                uint Gold = TempGoldNum;
                TempGoldNum = 0;
                HeadInfoItemManager.Instance.ShowDropTextByTarget(me, HeadInfoItemType.Gold, "+" + Gold, true);  
            }
            yield break;
        }

        private void HideDropText()
        {
            if (dungeonCopy != null)
            {
                dungeonCopy.Hide();
            }
        }

        /// <summary>
        /// Resets all drop counters, DropGoodsController.flyNum and drop widgets for a new copy.
        /// refineFourNum is reset too, though AddItemNum never adds to it.
        /// </summary>
        public void InitDropInfo()
        {
            dropGoodsNum = 0;
            refineOneNum = 0;
            refineTwoNum = 0;
            refineThreeNum = 0;
            refineFourNum = 0;
            refineGoldNum = 0;
            HideDropText();
            DropGoodsController.flyNum = 0;
            if (dropItem != null)
            {
                dropItem.SetActive(false);
            }
            if (dropMoney != null)
            {
                dropMoney.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys a shown goods object.
        /// </summary>
        private void GoodsShowEnd(GameObject goods)
        {
            GameObject.Destroy(goods);
        }

        /// <summary>
        /// The level gate for half auto: true from hero level 4 upward.
        /// </summary>
        private bool isGuajiOpened()
        {
            if (MeVo.instance.Level >= 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the guide stage to -1 and clears the skill-open guide and the boss bar state.
        /// </summary>
        public void ResetGuide()
        {
            _guideStage = -1;
            Singleton<GuideSkillOpen>.Instance.Clear();
            if (_sldBossHp != null)
                _sldBossHp.Clear();
        }

        /// <summary>
        /// Turns half AI back on through the controller cached by Update.
        /// </summary>
        public void ContinueGuaJi()
        {
            _meAiController.SetHalfAi(true);
        }

        /// <summary>
        /// Flashes the warning overlay: alpha ping-pongs between 0.3 and 1 every 0.25s in scaled
        /// time and hides after 0.25*4 - 0.1 = 0.9 seconds. A call while it is already showing does
        /// nothing.
        /// </summary>
        public void ShowWaining()
        {
            if (_waining && !_waining.activeSelf)
            {
                float time = 0.25f;
                TweenAlpha tw = TweenAlpha.Begin(_waining, time, 0.3f, 1f);
                tw.style = UITweener.Style.PingPong;
                tw.ignoreTimeScale = false;
                _waining.SetActive(true);
                CoroutineManager.StartCoroutine(WaitForWaining(time * 4), true);
            }
        }

        /// <summary>
        /// Hides the warning overlay after time seconds minus 0.1.
        /// </summary>
        private IEnumerator WaitForWaining(float time)
        {
            yield return new WaitForSeconds(time - 0.1f);
            _waining.SetActive(false);
        }

        /// <summary>
        /// Fades the whole view in or out over 0.1s. It only has an effect while the view is open.
        /// </summary>
        public void SetActive(bool active)
        {
            if (IsOpened)
            {
                if (active)
                {
                    TweenUtils.AddTweenAlphaComponent(gameObject, 0f, 1f, 0.1f, true);
                }
                else
                {
                    TweenUtils.AddTweenAlphaComponent(gameObject, 1f, 0f, 0.1f, true);
                }
            }
        }
    }
}
