/*
 * Drives the bottom strip of the main game screen: the small notice buttons, the bubble panel of
 * upgrade hints, the voice-chat buttons, the auto-path bar, the online-hook label and the pop-ups
 * for wild boss respawns, expiring wardrobe items and a partner coming online. Init looks up every
 * widget once and wires its click handler. After that, Update is the main driver. Every frame it
 * forwards voice-recording state. Every two seconds it sets each button's visibility from flags
 * read on other module singletons and caps the bottom row. Every second it counts down the boss
 * pop-up and refreshes the online-hook and wardrobe notices. Events registered in
 * RegisterUpdateHandler add the boss queue and the partner notice, and the click handlers mostly
 * open other views or confirm dialogs.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Closet;
using UnityEngine;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.Team;
using com.game.module.Meditation;
using Com.Game.Module.MPAutomaticKill;
using com.game.module.SystemData;
using com.game.module.Mail;
using com.game.module.login;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.Activity;
using Assets.Scripts.com.game.module.Love;
using com.game.module.Achievement;
using com.game.Public.Message;
using com.game.module.muse;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.BossBook;
using com.game.module.PVPPK;
using com.game.module.siege;
using Com.Game.Module.Equip;
using Assets.Scripts.com.game.module.Alchemy.Wing;

using com.game.module.marry;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.module.Spellbook;
using Assets.Scripts.com.game.module.Identify;
using Com.Game.Module.Dancer;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.module.SkillViewNew;
using com.game.module.FightAwake;
using com.game.module.ShenBing;
using com.game.module.WildBoss;
using com.game.module.HpMpFlow;
using Com.Game.Module.Elf;
using Com.Game.Module.Soul;
using com.game.module;
using com.game.Public.Confirm;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Role.Fame;
using Com.Game.Module.Halidom;
using com.game.module.map;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.RedPacketReplay;
using Assets.Scripts.com.game.consts;
using com.game.module.Experience;
using com.game.module.battle;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;

namespace com.game.module.main
{
    /// <summary>
    /// Single shared view, reached through BaseView's singleton. Every widget field is assigned in
    /// Init, so the public methods expect Init to have run first.
    /// </summary>
    internal class MainBottomView : BaseView<MainBottomView>
    {
        /*女神之光剩余时间、经验值*/
        private UILabel labelLeftTime;
        private UILabel labelExp;
        /*女神之光提示*/
        private GameObject godnessLight;
        /*情侣上线通知*/
        private GameObject loveOnline;
        //复活提示///////
        private GameObject WildBossReborn;
        /// <summary>
        /// Pop-up that warns about fashion or wing items that expire within the hour; its label is
        /// lab_wardrobe.
        /// </summary>
        private GameObject wardrobe;
        private UILabel lab_wildBossReborn;
        private UILabel lab_wardrobe;
        // 按钮
        private Button btn_sysLoveBreak;
        private Button btn_reqLove;
        private Button btn_marry;
        private Button btn_mail;
        private Button btn_flower;
        private Button btn_eggs;
        private Button btn_hongbao;
        private Button btn_gonggao;
        private Button btn_kingwar;
        private Button btn_wabao;
        private Button btn_pkRoomTips;
        private Button btn_meditation;
        private Button btn_mpak;
        private Button btn_team;
        private Button btn_durable;
        private Button btn_muse;
        private Button btn_siege;
        private Button btn_resolve;
        private Button btn_HpMpNull;

        private Button btn_GemTips;
        private Button btn_StrengthenTips;
        private Button btn_MountAdvanceTips;

        private Button btn_TrumpAdvanceTips;
        private Button btn_WingTips;
        private Button btn_ShenBingTips;
        private Button btn_RefineTips;
        private Button btn_ElfTips;
        private Button btn_SoulTips;
        private Button btn_DancerTips;
        private Button btn_experienceTips;
        private Button btn_FightAwakeTips;
        private Button btn_towerTips;
        private Button btn_SpellBookTips;
        private Button btn_skillTips;
        private Button btn_achieveTips;
        private Button btn_titleTips;
        private Button btn_spriteTips;
        private Button btn_EquipReplaceTips;
        private Button btn_DragonSpiritTips;
        private Button btn_EquipCompoundTips;
        private Button btn_PetEvolveTips;
        private Button btn_MountEvolveTips;
        private Button btn_HalidomTips;
        private Button btn_ForGingTips;
        private Button btn_ImpressTips;


        // 提示UIGrid
        private UIGrid grid;
        /// <summary>
        /// Parent grid of the three voice buttons and of the tips grid, repositioned only when a
        /// voice button's visibility changes.
        /// </summary>
        private UIGrid soundGrid;

        public Button btn_sound1;
        public Button btn_sound2;
        public Button btn_sound3;

        /// <summary>
        /// Recording indicator and its label, set by Begin and handed to ChatView on every frame
        /// and on every voice-button press.
        /// </summary>
        private GameObject _soundBeginView;
        private UILabel _soundBeginLabel;

        private GameObject container;
        private GameObject autoRoad;

        private GameObject autoFly;          //自动寻路立刻移动
        private UILabel lab_autoFly;

        private bool hadRemaindLoveOnline = false; // 是否已经提示过情侣上线了

        /*冒泡*/
        private GameObject qipao;
        /// <summary>
        /// Child of the bubble panel; OpenQiPao hides it whenever the panel is opened.
        /// </summary>
        private GameObject noneQipao;
        private UIGrid gri_qipao;
        private UIScrollView scr_qipao;

        //上线挂机
        private GameObject onLineHook;
        private UILabel lab_onLineHook;

        /// <summary>
        /// Target of the current auto-path bar, read by OnFly when the fly button is pressed; set
        /// by ShowAutoRoad and cleared by HideAutoRole.
        /// </summary>
        private FlyData _FlyData;
        /// <summary>
        /// Last target saved by HideAutoRole, so ShowAutoRoadUseOld can bring the bar back once for
        /// the same map.
        /// </summary>
        private FlyData _OldFlyData;

        /// <summary>
        /// Time.time after which the two-second tip refresh in Update may run again; it starts at
        /// 0, so the first eligible frame refreshes.
        /// </summary>
        private float _lastShowTime;
        /// <summary>
        /// Time.time after which the one-second checks in Update may run again.
        /// </summary>
        private float _lastShowTime1;
        /// <summary>
        /// Time of the last tower-tip click; starting at -900 lets the 900-second cooldown in
        /// Update pass from the first frame.
        /// </summary>
        private float towerShowTime = -900;

        /// <summary>
        /// Count of bottom tips left visible during the current capping pass in Update.
        /// </summary>
        private byte active;
        /// <summary>
        /// Upper limit on how many bottom-row tips Update leaves visible at once.
        /// </summary>
        private byte activeAll = 5;
        /// <summary>
        /// Number of active Transforms under the bubble grid, the grid's own included, so 1 means
        /// no hint is showing.
        /// </summary>
        public int length = 1;

        /// <summary>
        /// Wardrobe items now being warned about, in the order they were found; element 0 is the
        /// one shown in the pop-up.
        /// </summary>
        public List<PCustomDataType.PWardrobe> wardTab = new List<PCustomDataType.PWardrobe>();
        /// <summary>
        /// Ids the player has dismissed or acted on; UpdateWardRobe never queues these ids again.
        /// </summary>
        public List<uint> clickwardTab = new List<uint>();

        //自动打boss 副本相关
        private List<ushort> FieldBossList = new List<ushort>();
        /// <summary>
        /// Seconds the boss respawn pop-up has left. The one-second tick in Update lowers it by 1
        /// and hides the pop-up at 0, so a value of 5 keeps it open for five ticks.
        /// </summary>
        private float autoClose;
        /// <summary>
        /// Boss record from the last queue entry shown, used by the respawn pop-up's go button.
        /// </summary>
        private SysWildBossVo wildBossVo;

        /// <summary>
        /// Text of the last invitation prompt built by MuseClisk.
        /// </summary>
        string tips;
        /// <summary>
        /// Id of the NPC that the durability prompt names and walks to.
        /// </summary>
        const uint DURABLE_NPCID = 100006;


        /// <summary>
        /// NoneLayer keeps this strip out of the layered view stacking.
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Runs once. It binds each widget by its hierarchy path, assigns click handlers, and
        /// starts every notice hidden so that only Update's checks can show it.
        /// </summary>
        protected override void Init()
        {
            container = FindChild("container");

            godnessLight = FindChild("container/godnessLight");
            godnessLight.SetActive(false);

            loveOnline = FindChild("container/loveOnline");
            loveOnline.SetActive(false);

            // Close only hides the partner notice; hadRemaindLoveOnline stays set, so the notice
            // does not return.
            FindInChild<Button>("container/loveOnline/btn_close").onClick = delegate (GameObject o)
            {
                loveOnline.SetActive(false);
            };

            // Chat asks ChatMode for the partner's role info, using MeVo.loveId, and hides the
            // notice.
            FindInChild<Button>("container/loveOnline/btn_chat").onClick = delegate (GameObject o)
            {
                Singleton<ChatMode>.Instance.requestChatRoleInfo(MeVo.instance.loveId);
                loveOnline.SetActive(false);
            };

            WildBossReborn = FindChild("container/WildBossReborn");
            WildBossReborn.SetActive(false);
            lab_wildBossReborn = FindInChild<UILabel>("container/WildBossReborn/txt");
            // Close on the respawn pop-up moves to the next queued boss with a fresh five-second
            // timer, or empties the queue and hides the pop-up.
            FindInChild<Button>("container/WildBossReborn/btn_close").onClick = delegate (GameObject o)
            {
                if (FieldBossList.Count > 0)
                {
                    autoClose = 5;
                    // Removing the head after reading it keeps FieldBossList holding only the
                    // bosses not yet shown.
                    wildBossVo = BaseDataMgr.instance.GetDataById<SysWildBossVo>(FieldBossList[0]);
                    FieldBossList.RemoveAt(0);
                    lab_wildBossReborn.text = string.Format(LanguageManager.GetWord("WildBossMode_700"), wildBossVo.name);
                    WildBossReborn.SetActive(true);
                }
                else
                {
                    autoClose = 0;
                    FieldBossList.Clear();
                    WildBossReborn.SetActive(false);
                }
            };

            // Go empties the queue and hides the pop-up before dispatching. It then acts on the
            // boss last shown, choosing the entry routine by its group: 1, 2 or 5. Any other group
            // does nothing.
            FindInChild<Button>("container/WildBossReborn/btn_chat").onClick = delegate (GameObject o)
            {
                FieldBossList.Clear();
                WildBossReborn.SetActive(false);
                autoClose = 0;
                if (wildBossVo != null)
                {
                    switch (wildBossVo.group)
                    {
                        case 1:
                            WildBossEnter();
                            break;
                        case 2:
                            BossHomeEnter();
                            break;
                        case 5:
                            CrossServerBossEnter();
                            break;
                    }
                }
            };

            wardrobe = FindChild("container/wardrobe");
            wardrobe.SetActive(false);
            lab_wardrobe = FindInChild<UILabel>("container/wardrobe/txt");
            // Close dismisses the item shown first by adding it to clickwardTab so it is not
            // queued again. It then shows the next item, or hides the pop-up when none is left.
            FindInChild<Button>("container/wardrobe/btn_close").onClick = delegate (GameObject o)
            {
                PCustomDataType.PWardrobe model = null;
                if (wardTab.Count > 0)
                {
                    model = wardTab[0];
                    // The Contains checks keep clickwardTab free of duplicates and make Remove run
                    // only on an entry that is present.
                    if (!clickwardTab.Contains(model.id))
                    {
                        clickwardTab.Add(model.id);
                    }
                    if (wardTab.Contains(model))
                    {
                        wardTab.Remove(model);
                    }
                }
                if (wardTab.Count > 0)
                {
                    model = wardTab[0];
                    SysWardrobeVo wardvo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(model.id);
                    string titlename = string.Format(GoodsConst.ConvertColorFormat(wardvo.color, true), wardvo.name);
                    // Minutes left are computed as whole minutes plus one; for example, 150
                    // seconds left gives 150/60 + 1 = 3. The next one-second tick rewrites this
                    // label with the MainBottomView_1200 text.
                    lab_wardrobe.text = string.Format(LanguageManager.GetWord("MainBottomView_1100"), titlename, (model.expire - ServerTime.Instance.Timestamp) / 60 + 1);
                }
                else
                {
                    wardrobe.SetActive(false);
                }
            };

            // Go hides the pop-up and opens the closet on the tab for the first item's type: type
            // 2 opens fashion and type 3 opens wing. It then dismisses every queued item at once.
            FindInChild<Button>("container/wardrobe/btn_go").onClick = delegate (GameObject o)
            {
                wardrobe.SetActive(false);

                PCustomDataType.PWardrobe model = null;
                if (wardTab.Count > 0)
                {
                    model = wardTab[0];

                    if (model.type == 2)
                    {
                        Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.fashion;
                        Singleton<RoleView>.Instance.OpenCloset(ClosetSubViewType.huanhua);
                    }

                    if (model.type == 3)
                    {
                        Singleton<ClosetView>.Instance.closetTogType = ClosetDataType.wing;
                        Singleton<RoleView>.Instance.OpenCloset(ClosetSubViewType.huanhua);
                    }

                    // All queued ids are marked as dismissed, not just the first, so none of them
                    // reappear after the player has opened the closet.
                    for (int i = 0; i < wardTab.Count; i++)
                    {
                        if (!clickwardTab.Contains(wardTab[i].id))
                        {
                            clickwardTab.Add(wardTab[i].id);
                        }
                    }

                    wardTab.Clear();
                }

            };



            labelLeftTime = FindInChild<UILabel>("container/godnessLight/time");
            labelExp = FindInChild<UILabel>("container/godnessLight/exp");
            // The info button on the goddess-light notice opens GoddessLightView.
            FindInChild<Button>("container/godnessLight/btnInfo").onClick = delegate (GameObject o)
            {
                Singleton<GoddessLightView>.Instance.OpenView();
            };

            //语音按钮布局位置
            soundGrid = FindInChild<UIGrid>("container/grid");

            //提示布局位置
            grid = FindInChild<UIGrid>("container/grid/tips");


            /*冒泡*/
            qipao = FindChild("container/qipao");
            // The bubble panel's close button only hides it; the hints inside keep their own
            // visibility.
            FindInChild<Button>("container/qipao/btn_close").onClick = delegate (GameObject o)
            {
                qipao.SetActive(false);
            };
            qipao.SetActive(false);

            // 冒泡（没有提示）
            noneQipao = FindChild("container/qipao/none");
            // The bubble grid and scroll view are looked up under qipao, not under container.
            gri_qipao = NGUITools.FindInChild<UIGrid>(qipao, "scrollView/grid");
            scr_qipao = NGUITools.FindInChild<UIScrollView>(qipao, "scrollView");


            // Tip buttons under container/grid/tips make up the bottom row capped by Update. Those
            // under container/qipao/scrollView/grid sit in the bubble panel and are not capped.
            btn_reqLove = FindInChild<Button>("container/grid/tips/reqLoveTips");
            btn_reqLove.onClick = OnReqLoveClick;
            btn_reqLove.SetActive(false);

            btn_towerTips = FindInChild<Button>("container/grid/tips/towerTips");
            btn_towerTips.onClick = OnTowerClick;
            btn_towerTips.SetActive(false);


            btn_marry = FindInChild<Button>("container/grid/tips/marryTips");
            btn_marry.onClick = MarryOnClick;
            btn_marry.SetActive(false);


            btn_mail = FindInChild<Button>("container/grid/tips/mailTips");
            btn_mail.onClick = MailOnClick;
            btn_mail.SetActive(false);

            btn_flower = FindInChild<Button>("container/grid/tips/flowerTips");
            btn_flower.onClick = FlowerOnClick;
            btn_flower.SetActive(false);

            btn_eggs = FindInChild<Button>("container/grid/tips/eggsTips");
            btn_eggs.onClick = EggOnClick;
            btn_eggs.SetActive(false);

            btn_hongbao = FindInChild<Button>("container/grid/tips/hongbaoTips");
            btn_hongbao.onClick = HongBaoClick;
            btn_hongbao.SetActive(false);

            btn_gonggao = FindInChild<Button>("container/grid/tips/gonggaoTips");
            btn_gonggao.onClick = GongGaoClick;
            btn_gonggao.SetActive(false);

            btn_kingwar = FindInChild<Button>("container/grid/tips/kingwarTips");
            btn_kingwar.onClick = KingWarClick;
            btn_kingwar.SetActive(false);

            btn_pkRoomTips = FindInChild<Button>("container/grid/tips/pkRoomTips");
            btn_pkRoomTips.onClick = PkRoomClick;
            btn_pkRoomTips.SetActive(false);

            btn_durable = FindInChild<Button>("container/grid/tips/durable");
            btn_durable.onClick = OnDurable;
            btn_durable.SetActive(false);

            btn_sysLoveBreak = FindInChild<Button>("container/grid/tips/sysLoveBreakTips");
            btn_sysLoveBreak.onClick = OnSystemLoveBreakClick;
            btn_sysLoveBreak.SetActive(false);

            btn_meditation = FindInChild<Button>("container/grid/tips/meditationTips");
            btn_meditation.onClick = OnMeditationClick;
            btn_meditation.SetActive(false);

            btn_mpak = FindInChild<Button>("container/grid/tips/mpakTips");
            btn_mpak.onClick = OnMpakClick;
            btn_mpak.SetActive(false);

            // The skill hint sits in the bubble grid, unlike the bottom-row buttons around it.
            btn_skillTips = FindInChild<Button>("container/qipao/scrollView/grid/SkillTips");
            btn_skillTips.onClick = OnSkillClick;
            btn_skillTips.SetActive(false);

            btn_muse = FindInChild<Button>("container/grid/tips/museTips");
            btn_muse.onClick = MuseClisk;
            btn_muse.SetActive(false);

            btn_team = FindInChild<Button>("container/grid/tips/teamTips");
            btn_team.onClick = OnTeamClick;
            btn_team.SetActive(false);

            btn_resolve = FindInChild<Button>("container/grid/tips/resolveTips");
            btn_resolve.onClick = OnResolve;
            btn_resolve.SetActive(false);
            btn_HpMpNull = FindInChild<Button>("container/grid/tips/HpMpNull");
            // The HP/MP tip clears HpMpFlowMode.IsShowQiPao before opening HpMpFlowView.
            btn_HpMpNull.onClick = delegate {
                Singleton<HpMpFlowMode>.Instance.IsShowQiPao = false;
                Singleton<HpMpFlowView>.Instance.OpenView(true);
            };
            btn_HpMpNull.SetActive(false);

            btn_GemTips = FindInChild<Button>("container/qipao/scrollView/grid/GemTips");
            btn_GemTips.onClick = OnGemClick;
            btn_GemTips.SetActive(false);

            btn_StrengthenTips = FindInChild<Button>("container/qipao/scrollView/grid/StrengthenTips");
            btn_StrengthenTips.onClick = OnStrengthenClick;
            btn_StrengthenTips.SetActive(false);

            btn_MountAdvanceTips = FindInChild<Button>("container/qipao/scrollView/grid/MountAdvanceTips");
            btn_MountAdvanceTips.onClick = OnMountAdvanceClick;
            btn_MountAdvanceTips.SetActive(false);

            btn_TrumpAdvanceTips = FindInChild<Button>("container/qipao/scrollView/grid/TrumpAdvanceTips");
            btn_TrumpAdvanceTips.onClick = OnTrumpAdvanceClick;
            btn_TrumpAdvanceTips.SetActive(false);

            btn_DancerTips = FindInChild<Button>("container/qipao/scrollView/grid/DancerAdvanceTips");
            btn_DancerTips.onClick = OnDancerAdvanceClick;
            btn_DancerTips.SetActive(false);

            btn_WingTips = FindInChild<Button>("container/qipao/scrollView/grid/WingTips");
            btn_WingTips.onClick = OnWingClick;
            btn_WingTips.SetActive(false);

            btn_ShenBingTips = FindInChild<Button>("container/qipao/scrollView/grid/ShenBingTips");
            btn_ShenBingTips.onClick = OnShenBingClick;
            btn_ShenBingTips.SetActive(false);

            btn_RefineTips = FindInChild<Button>("container/qipao/scrollView/grid/RefineTips");
            btn_RefineTips.onClick = OnRefineClick;
            btn_RefineTips.SetActive(false);

            btn_ElfTips = FindInChild<Button>("container/qipao/scrollView/grid/ElfTips");
            btn_ElfTips.onClick = OnElfClick;
            btn_ElfTips.SetActive(false);

            btn_HalidomTips = FindInChild<Button>("container/qipao/scrollView/grid/HalidomTips");
            btn_HalidomTips.onClick = OnHalidomClick;
            btn_HalidomTips.SetActive(false);

            btn_SoulTips = FindInChild<Button>("container/qipao/scrollView/grid/SoulTips");
            btn_SoulTips.onClick = OnSoulClick;
            btn_SoulTips.SetActive(false);

            btn_FightAwakeTips = FindInChild<Button>("container/qipao/scrollView/grid/FightAwakeAdvanceTips");
            btn_FightAwakeTips.onClick = OnFightAwakeClick;
            btn_FightAwakeTips.SetActive(false);

            btn_achieveTips = FindInChild<Button>("container/qipao/scrollView/grid/achieveTips");
            btn_achieveTips.onClick = OnAchieveClick;
            btn_achieveTips.SetActive(false);

            btn_spriteTips = FindInChild<Button>("container/qipao/scrollView/grid/spriteTips");
            btn_spriteTips.onClick = OnSpriteClick;
            btn_spriteTips.SetActive(false);

            btn_titleTips = FindInChild<Button>("container/qipao/scrollView/grid/titleTips");
            btn_titleTips.onClick = OnTitleClick;
            btn_titleTips.SetActive(false);

            // This tip sits in the bottom grid, but Update's capping loop hides it on every pass.
            btn_experienceTips = FindInChild<Button>("container/grid/tips/experienceTips");
            btn_experienceTips.onClick = OnExperienceClick;
            btn_experienceTips.SetActive(false);

            btn_SpellBookTips = FindInChild<Button>("container/qipao/scrollView/grid/SpellBookTips");
            btn_SpellBookTips.onClick = OnSpellBookClick;
            btn_SpellBookTips.SetActive(false);

            btn_EquipReplaceTips = FindInChild<Button>("container/qipao/scrollView/grid/EquipReplaceTips");
            btn_EquipReplaceTips.onClick = delegate (GameObject o)
            {
                Singleton<GoodsView>.Instance.OpenView(GoodsMode.BagCategory.Equip);
            };
            btn_EquipReplaceTips.SetActive(false);

            btn_DragonSpiritTips = FindInChild<Button>("container/qipao/scrollView/grid/DragonSpiritTips");
            // Opens its target by UI guide id rather than by a view instance.
            btn_DragonSpiritTips.onClick = delegate (GameObject o)
            {
                UIGuideConst.openByUIGuideID2(316, null);
            };
            btn_DragonSpiritTips.SetActive(false);

            btn_EquipCompoundTips = FindInChild<Button>("container/qipao/scrollView/grid/EquipCompoundTips");
            btn_EquipCompoundTips.onClick = delegate (GameObject o)
            {
                Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.compose, 0);
            };
            btn_EquipCompoundTips.SetActive(false);

            btn_PetEvolveTips = FindInChild<Button>("container/qipao/scrollView/grid/PetEvolveTips");
            btn_PetEvolveTips.onClick = OnPetEvolveClick;
            btn_PetEvolveTips.SetActive(false);

            btn_MountEvolveTips = FindInChild<Button>("container/qipao/scrollView/grid/MountEvolveTips");
            btn_MountEvolveTips.onClick = OnMountEvolveClick;
            btn_MountEvolveTips.SetActive(false);
            btn_ForGingTips = FindInChild<Button>("container/qipao/scrollView/grid/ForGingTips");
            btn_ForGingTips.onClick = OnForGingClick;
            btn_ForGingTips.SetActive(false);
            btn_ImpressTips = FindInChild<Button>("container/qipao/scrollView/grid/ImpressTips");
            btn_ImpressTips.onClick = OnImpressClick;
            btn_ImpressTips.SetActive(false);

            // 聊天小界面
            Singleton<ChatSmallView>.Instance.OpenView(FindChild("container/ChatSmallView"), ChatSmallViewType.mainView);

            btn_siege = FindInChild<Button>("container/grid/tips/siegeTips");
            btn_siege.onClick = OnSiegeClick;
            btn_siege.SetActive(false);

            btn_sound1 = FindInChild<Button>("container/grid/btn_sound1");
            // Each voice button forwards press and release to ChatView.RecordOnPress on a fixed
            // channel: world, team or guild.
            btn_sound1.onPress = delegate (GameObject go, bool state)
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.World);
            };

            btn_sound2 = FindInChild<Button>("container/grid/btn_sound2");
            btn_sound2.onPress = delegate (GameObject go, bool state)
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.Team);
            };

            btn_sound3 = FindInChild<Button>("container/grid/btn_sound3");
            btn_sound3.onPress = delegate (GameObject go, bool state)
            {
                Singleton<ChatView>.Instance.RecordOnPress(go, state, _soundBeginView, _soundBeginLabel, ChatType.Guild);
            };

            // Sets the team and guild voice buttons to their starting visibility before the first
            // Update.
            resetBtnSound();



            //自动寻路
            autoRoad = FindChild("container/autoRoad");
            // The fly button inside the auto-path bar teleports to the target saved in _FlyData.
            NGUITools.FindInChild<UIWidgetContainer>(autoRoad, "fly").onClick = delegate
            {
                OnFly();
            };

            // Gives the fly button the icon of that item id.
            ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(autoRoad, "fly/fly"), 100240);
            autoRoad.SetActive(false);

            //自动飞行
            autoFly = FindChild("container/autoRoad/autoFly");
            lab_autoFly = FindInChild<UILabel>("container/autoRoad/autoFly/Label");
            // The countdown label starts hidden; ShowAutoFly shows it.
            autoFly.SetActive(false);

            //上线挂机
            onLineHook = FindChild("container/onLineHook");
            // UpdateOnLine drives the online-hook panel once a second.
            lab_onLineHook = FindInChild<UILabel>("container/onLineHook/labonLineHook");
        }



        // 打开冒泡提示
        public void OpenQiPao()
        {
            // Opens the bubble panel with its "none" child hidden. It repositions the grid so that
            // only active hints take up slots, and resets the scroll view to its start.
            qipao.SetActive(true);
            noneQipao.SetActive(false);
            gri_qipao.Reposition();
            scr_qipao.ResetPosition();
        }

        /// <summary>
        /// Each time the view opens, every tip and the bubble panel start hidden. They come back
        /// only through the next two-second pass in Update, and only when the player is level 20 or
        /// higher.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            btn_reqLove.SetActive(false);
            btn_towerTips.SetActive(false);
            btn_marry.SetActive(false);
            btn_mail.SetActive(false);
            btn_flower.SetActive(false);
            btn_eggs.SetActive(false);
            btn_hongbao.SetActive(false);
            btn_gonggao.SetActive(false);
            btn_kingwar.SetActive(false);
            btn_pkRoomTips.SetActive(false);
            btn_durable.SetActive(false);
            btn_sysLoveBreak.SetActive(false);
            btn_meditation.SetActive(false);
            btn_mpak.SetActive(false);
            btn_muse.SetActive(false);
            btn_team.SetActive(false);
            btn_siege.SetActive(false);
            btn_resolve.SetActive(false);
            btn_HpMpNull.SetActive(false);
            btn_GemTips.SetActive(false);
            btn_StrengthenTips.SetActive(false);
            btn_MountAdvanceTips.SetActive(false);

            btn_TrumpAdvanceTips.SetActive(false);
            btn_DancerTips.SetActive(false);
            btn_WingTips.SetActive(false);
            btn_ShenBingTips.SetActive(false);
            btn_RefineTips.SetActive(false);
            btn_ElfTips.SetActive(false);
            btn_HalidomTips.SetActive(false);
            btn_SoulTips.SetActive(false);
            btn_FightAwakeTips.SetActive(false);
            btn_experienceTips.SetActive(false);
            btn_SpellBookTips.SetActive(false);
            btn_skillTips.SetActive(false);
            btn_titleTips.SetActive(false);
            btn_spriteTips.SetActive(false);
            btn_achieveTips.SetActive(false);
            btn_EquipReplaceTips.SetActive(false);
            btn_DragonSpiritTips.SetActive(false);
            btn_EquipCompoundTips.SetActive(false);
            btn_PetEvolveTips.SetActive(false);
            btn_MountEvolveTips.SetActive(false);
            btn_ForGingTips.SetActive(false);
            btn_ImpressTips.SetActive(false);
            qipao.SetActive(false);
        }

        /// <summary>
        /// Uses FlyToMap2 when a task is attached and one of two conditions holds. The first is a
        /// task id from 100035 to 100074 with level 26–60. The second is a task of type 6 with
        /// level 40–60. Both also need the target map to differ from the current one. Any other
        /// case uses FlyToMap.
        /// </summary>
        private void OnFly()
        {
            // Example: with task id 100040 at level 30 and a target map other than the current
            // one, the first clause holds and FlyToMap2 is used. The same task at level 61 falls
            // through to FlyToMap.
            if (_FlyData.task != null && ((_FlyData.task.TaskId >= 100035 && _FlyData.task.TaskId <= 100074 && MeVo.instance.Level >= 26 && MeVo.instance.Level <= 60 && MeVo.instance.mapId != _FlyData.mapId) || (_FlyData.task.SysTaskVo.type == 6 && MeVo.instance.Level >= 40 && MeVo.instance.Level <= 60 && MeVo.instance.mapId != _FlyData.mapId)))
            {
                Singleton<MapControl>.Instance.FlyToMap2(_FlyData.mapId, _FlyData.x, _FlyData.y, _FlyData.needRandom);
            }
            else
            {
                Singleton<MapControl>.Instance.FlyToMap(_FlyData.mapId, _FlyData.x, _FlyData.y, _FlyData.needRandom);
            }
        }

        public void ShowAutoRoadUseOld(uint mapId)
        {
            // Restores the saved target only when it is for the map asked for. Clearing it
            // afterwards makes the restore work only once.
            if (_OldFlyData != null && _OldFlyData.mapId == mapId)
            {
                ShowAutoRoad(_OldFlyData.mapId, _OldFlyData.x, _OldFlyData.y, _OldFlyData.needRandom);
                _OldFlyData = null;
            }
        }

        // 显示自动寻路的条
        public void ShowAutoRoad(uint mapId, ushort x = 0, ushort y = 0, bool needRandom = false, TaskVo taskVo = null)
        {
            // Returns early while autoRoad is unset or destroyed, which is Unity's null test on
            // the object.
            if (!autoRoad)
            {
                return;
            }

            // Each call replaces the fly target, so the fly button always uses the latest route.
            _FlyData = new FlyData
            {
                mapId = mapId,
                x = x,
                y = y,
                needRandom = needRandom,
                task = taskVo
            };

            autoRoad.SetActive(true);

            // 禁用飞行 屏蔽
            if (mapId == 60010)
            {
                // On this one map the fly button is hidden; on every other map it is shown.
                NGUITools.FindChild(autoRoad, "fly").SetActive(false);
            }
            else
            {
                NGUITools.FindChild(autoRoad, "fly").SetActive(true);
            }
        }

        /// <summary>
        /// Shows a 3-2-1 countdown. Timers at 1 s and 2 s lower the number, and the timer at 3 s
        /// hides the label.
        /// </summary>
        public void ShowAutoFly()
        {
            autoFly.SetActive(true);
            lab_autoFly.text = string.Format(LanguageManager.GetWord("MainBottomView_300"), 3);
            // The three timers are scheduled together, so calling this again before they finish
            // stacks a second set of updates onto the same label.
            vp_Timer.In(1.0f, UpdateLabAutoFly1);
            vp_Timer.In(2.0f, UpdateLabAutoFly2);
            vp_Timer.In(3.0f, UpdateLabAutoFly3);
        }

        private void UpdateLabAutoFly1()
        {
            lab_autoFly.text = string.Format(LanguageManager.GetWord("MainBottomView_300"), 2);
        }

        private void UpdateLabAutoFly2()
        {
            lab_autoFly.text = string.Format(LanguageManager.GetWord("MainBottomView_300"), 1);
        }

        private void UpdateLabAutoFly3()
        {
            autoFly.SetActive(false);
        }

        public void HideAutoRole()
        {
            //保留数据再隐藏
            _OldFlyData = _FlyData;
            // _FlyData is moved into _OldFlyData rather than dropped, so ShowAutoRoadUseOld can
            // restore the bar.
            _FlyData = null;
            autoRoad.SetActive(false);

            autoFly.SetActive(false);
        }

        /// <summary>
        /// Slides and fades the whole container over 0.5 s. Showing moves it from y -150 up to 0
        /// and fades alpha 0 to 1; hiding does the reverse. x and z keep their current values.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f, true);
                var tmp = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(tmp.x, -150, tmp.z), new Vector3(tmp.x, 0, tmp.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f, true);
                var tmp = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(tmp.x, 0, tmp.z), new Vector3(tmp.x, -150, tmp.z), 0.5f, true);
            }
        }

        /// <summary>
        /// Closes all open views, then opens the auction view with argument 1.
        /// </summary>
        private void PaiMaiOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<AuctionView>.Instance.OpenView(1);
        }

        /// <summary>
        /// Three stages run at different rates: voice indicator updates every frame, tip visibility
        /// every two seconds once the player is level 20 or higher, and the pop-up, hook and
        /// wardrobe checks every second.
        /// </summary>
        public override void Update()
        {
            // Runs every frame so the recording indicator follows the press state without waiting
            // for a tick.
            Singleton<ChatView>.Instance.SoundUpdate(_soundBeginView, _soundBeginLabel);

            if (Time.time > _lastShowTime && MeVo.instance.Level >= 20)
            {
                // 间隔2秒检查某些提示是否开启
                _lastShowTime = Time.time + 2;

                // Each button mirrors a flag on its module, so clearing a flag elsewhere hides the
                // button within two seconds.
                btn_pkRoomTips.SetActive(Singleton<PVPPKMode>.Instance.ShowTips);
                btn_reqLove.SetActive(Singleton<LoveMode>.Instance.IsShowIcon);
                // The tower tip needs all of these: the check flag on, level and fight power at or
                // above the next floor's needs, at least 900 seconds since the last tower-tip
                // click, and LastMapId not below 10003.
                btn_towerTips.SetActive(Singleton<ClimbTowerMode>.Instance.isCheck && MeVo.instance.Level >= Singleton<ClimbTowerMode>.Instance.nextLevel && MeVo.instance.FightPoint >= Singleton<ClimbTowerMode>.Instance.nextNeedFight && Time.time - towerShowTime >= 900 && !(Singleton<ClimbTowerMode>.Instance.LastMapId < 10003));
                btn_marry.SetActive(Singleton<MarryMode>.Instance.IsShowRequestTips);
                btn_mail.SetActive(Singleton<MailMode>.Instance.ShowMainViewSmallIconTips);
                btn_flower.SetActive(Singleton<FlowerMode>.Instance.ShowMainViewTips);
                btn_eggs.SetActive(Singleton<FlowerMode>.Instance.ShowMainViewEggTips);
                btn_hongbao.SetActive(Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                // The notice tip shows only while the login count is 3 or less.
                btn_gonggao.SetActive(Singleton<LoginMode>.Instance.LogInNum <= 3 && Singleton<ActivityMode>.Instance.ShowGongGaoTips);
                btn_kingwar.SetActive(Singleton<KingWarMode>.Instance.FinalsResult.serverRoles.Count > 0);
                btn_sysLoveBreak.SetActive(Singleton<LoveControl>.Instance.ShowLoveBreakTips);
                btn_meditation.SetActive(Singleton<MeditationMode>.Instance.ShowTips);
                btn_skillTips.SetActive(Singleton<SkillMode>.Instance.ShowTips);
                btn_mpak.SetActive(Singleton<MPAutomaticKillMode>.Instance.BeInvite);
                btn_team.SetActive(Singleton<TeamMode>.Instance.ShowIvite);
                btn_durable.SetActive(Singleton<GoodsMode>.Instance.IsDurable());
                btn_muse.SetActive(Singleton<MuseMode>.Instance.havTips);
                btn_siege.SetActive(Singleton<SiegeMode>.Instance.Tips);
                // The tip for breaking down items appears once GoodsMode counts 50 or more.
                btn_resolve.SetActive(Singleton<GoodsMode>.Instance.rubbishNum >= 50);

                btn_HpMpNull.SetActive(Singleton<HpMpFlowMode>.Instance.ShowBottomTips);

                btn_GemTips.SetActive(Singleton<RuneMode>.Instance.ShowTips);
                btn_StrengthenTips.SetActive(Singleton<AlchemyMode>.Instance.StrenShowTip);
                btn_MountAdvanceTips.SetActive(Singleton<MountAdvanceMode>.Instance.ShowQiPao);

                btn_TrumpAdvanceTips.SetActive(Singleton<TrumpMode>.Instance.ShowQiPao);
                btn_DancerTips.SetActive(Singleton<DancerMode>.Instance.ShowQiPao); 
                btn_WingTips.SetActive(Singleton<WingNewMode>.Instance.ShowQiPao);
                btn_ShenBingTips.SetActive(Singleton<ShenBingMode>.Instance.ShowQiPao);
                btn_FightAwakeTips.SetActive(Singleton<FightAwakeMode>.Instance.ShowQiPao);
                btn_RefineTips.SetActive(Singleton<AlchemyMode>.Instance.checkRefineQiPqoTips());
                btn_ElfTips.SetActive(Singleton<ElfMode>.Instance.ShowQiPao);
                btn_SoulTips.SetActive(Singleton<SoulMode>.Instance.ShowSoulTips);
                btn_HalidomTips.SetActive(Singleton<HalidomMode>.Instance.ShowHalidomHhhd());
                btn_SpellBookTips.SetActive(Singleton<SpellbookMode>.Instance.ShowQiPao);
                btn_achieveTips.SetActive(Singleton<AchievementMode>.Instance.ShowTips);
                btn_spriteTips.SetActive(Singleton<BossBookMode>.Instance.ShowTips);
                btn_titleTips.SetActive(Singleton<FameModel>.Instance.ShowTips);
                btn_EquipReplaceTips.SetActive(Singleton<GoodsMode>.Instance.IsEquipReMind);
                btn_DragonSpiritTips.SetActive(Singleton<DragonSpiritMode>.Instance.ShowTips);
                btn_EquipCompoundTips.SetActive(Singleton<IdentifyMode>.Instance.ShowComposeTips);
                btn_PetEvolveTips.SetActive(TrumpLogic.ShowPointAdd());
                btn_MountEvolveTips.SetActive(Singleton<MountMode>.Instance.m_MountTips);
                btn_ForGingTips.SetActive(Singleton<IdentifyMode>.Instance.ForGingShowTip);
                btn_ImpressTips.SetActive(Singleton<ImpressMode>.Instance.isShowHHHD);

                // GetComponentsInChildren<Transform> counts only active objects and includes the
                // grid itself, so an empty bubble grid gives 1.
                length = gri_qipao.GetComponentsInChildren<Transform>().Length;
                // 冒泡里没有提示时关闭冒泡，底部提示最多显示activeAll个
                if (qipao.gameObject.activeSelf)
                {
                    // An open bubble panel closes by itself once no hints are left in it; a closed
                    // panel is never opened here.
                    qipao.SetActive(!(length == 1));
                }
                // Capping pass: the bottom grid's children are walked in hierarchy order. The
                // first activeAll active ones stay visible and the rest are hidden. For example,
                // with seven flags on, the sixth and seventh children are hidden until an earlier
                // tip goes away.
                active = 0;
                int childCount = grid.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    GameObject child = grid.transform.GetChild(i).gameObject;

                    // The experience tip is never counted and is always hidden by this loop.
                    if (child.activeSelf && active < activeAll && child != btn_experienceTips.gameObject)
                    {
                        active++;
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }
                // Both grids are repositioned after visibility changes so the visible tips close
                // up any gaps.
                grid.Reposition();
                gri_qipao.Reposition();
                // Voice buttons are rechecked here, so joining or leaving a team or guild shows
                // within two seconds.
                resetBtnSound();
            }

            // AutoRoad
            if (autoRoad && autoRoad.activeInHierarchy)
            {
                // The bar is hidden once AutoRoad stops routing; HideAutoRole saves the target
                // first.
                if (!AutoRoad.intance.isRoading)
                {
                    HideAutoRole();
                }
            }

            Singleton<ChatSmallView>.Instance.Updatehhhd();

            // 每秒检测
            if (Time.time >= _lastShowTime1)
            {
                // Setting the next tick from the current time means the tick does not catch up
                // after a long frame; only one runs.
                _lastShowTime1 = Time.time + 1;

                //更新上线挂机ui
                UpdateOnLine();

                //WildBoss
                if (autoClose > 0)
                {
                    // Re-showing each second keeps the pop-up visible while the countdown lasts,
                    // even if something else has hidden it.
                    autoClose -= 1;
                    WildBossReborn.SetActive(true);
                }
                else
                {
                    WildBossReborn.SetActive(false);
                }

                // The wardrobe check runs on the same one-second tick, so the minutes shown stay
                // current.
                UpdateShowTips();
            }
        }

        private void UpdateShowTips()
        {
            //装扮
            WardRobeTips();
        }

        /// <summary>
        /// Refreshes the expiry queue from the fashion and wing lists, then shows the first entry
        /// with its minutes left, or hides the pop-up if the queue is empty.
        /// </summary>
        private void WardRobeTips()
        {
            // 限时装扮提醒
            int serverTimestamp = ServerTime.Instance.Timestamp;

            // Both calls take the same timestamp, so every entry in one pass is judged against one
            // moment.
            UpdateWardRobe(ClosetDataType.fashion, serverTimestamp);
            UpdateWardRobe(ClosetDataType.wing, serverTimestamp);

            if (wardTab.Count > 0)
            {
                wardrobe.SetActive(true);
                PCustomDataType.PWardrobe model = wardTab[0];
                SysWardrobeVo wardvo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(model.id);
                string titlename = string.Format(GoodsConst.ConvertColorFormat(wardvo.color, true), wardvo.name);
                // Same rule as in Init: whole minutes plus one, so 59 seconds left shows as 1 and
                // 3599 seconds as 60.
                lab_wardrobe.text = string.Format(LanguageManager.GetWord("MainBottomView_1200"), titlename, (model.expire - serverTimestamp) / 60 + 1);
            }
            else
            {
                wardrobe.SetActive(false);
            }
        }

        /// <summary>
        /// Syncs wardTab with one closet list. An item is queued when it has an expiry and expires
        /// in 1 to 3599 seconds, provided it has not been dismissed. An item with an expiry that
        /// fails any of those checks is removed. Items with expire 0 are never queued or removed.
        /// </summary>
        private void UpdateWardRobe(ClosetDataType closetType, int timeStamp)
        {
            // fashion wing
            List<PCustomDataType.PWardrobe> tempList = Singleton<ClosetMode>.Instance.closetInfo[closetType];

            for (int i = 0; i < tempList.Count; i++)
            {
                PCustomDataType.PWardrobe model = tempList[i];
                // For example, an item with expire set 1800 seconds after timeStamp gives delta
                // 1800 and is queued. An item already past its expiry gives delta 0 or less and is
                // removed.
                int delta = (int)model.expire - timeStamp;

                // Contains checks prevent duplicates, because this runs every second on the same
                // objects.
                if (model.expire > 0 && delta > 0 && delta < 3600 && !clickwardTab.Contains(model.id))
                {
                    if (!wardTab.Contains(model))
                    {
                        wardTab.Add(model);
                    }
                }
                else if (model.expire > 0 && wardTab.Contains(model))
                {
                    // This branch also removes an item the player has just dismissed, since
                    // clickwardTab now makes the first test fail.
                    wardTab.Remove(model);
                }
            }
        }

        /// <summary>
        /// Toggles the team and guild voice buttons. It changes nothing while MapMode reports a
        /// scene change, and repositions soundGrid only when a button actually changed.
        /// </summary>
        private void resetBtnSound()
        {
            bool reposition = false;

            // The team voice button is shown when any one of these holds: a team-copy team id
            // above 0, being in a red-packet replay room, or having a team in TeamMode.
            bool showBtnSoundTeam = Singleton<TeamCopyMode>.Instance.TeamInfo.teamId > 0 || Singleton<RedPacketReplayMode>.Instance.IsInRoom() || Singleton<TeamMode>.Instance.MyTeamInfo != null;
            if (btn_sound2.gameObject.activeSelf != showBtnSoundTeam && !Singleton<MapMode>.Instance.IsChangingScene)
            {
                btn_sound2.SetActive(showBtnSoundTeam);
                reposition = true;
            }

            // The guild voice button follows MeVo.guildId; 0 means no guild.
            bool showBtnSoundGuild = MeVo.instance.guildId != 0;
            if (btn_sound3.gameObject.activeSelf != showBtnSoundGuild && !Singleton<MapMode>.Instance.IsChangingScene)
            {
                btn_sound3.SetActive(showBtnSoundGuild);
                reposition = true;
            }

            if (reposition)
            {
                soundGrid.Reposition();
            }
        }

        /// <summary>
        /// Subscribes to the three events this view listens to: the marry event, the wild boss
        /// event with a parameter, and the role event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateOnLineHook;
        }

        /// <summary>
        /// Removes exactly the handlers added in RegisterUpdateHandler; the two must stay paired or
        /// the handlers stay bound to the singletons.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateOnLineHook;
        }

        /// <summary>
        /// Routes RoleMode events by code: the online-hook code refreshes the hook panel right
        /// away, so it does not wait for the one-second tick.
        /// </summary>
        private void UpdateOnLineHook(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_ONLINE_HOOK)
            {
                UpdateOnLine();
            }
            else if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                RoleUpdateHandle();
            }
        }

        private void RoleUpdateHandle()
        {
        }

        /// <summary>
        /// Shows the online-hook panel only while MeVo reports online hook. Its label gives
        /// RoleMode.exp either as is, or divided by 10000 with a unit word added once it reaches
        /// 10000; for example, 30000 shows as 3 plus the word.
        /// </summary>
        private void UpdateOnLine()
        {
            if (MeVo.instance.isOnlineHook())
            {
                onLineHook.SetActive(true);
                lab_onLineHook.text = string.Format(LanguageManager.GetWord("OnLineHook_400"), Singleton<RoleMode>.Instance.exp >= 10000 ? (Singleton<RoleMode>.Instance.exp / 10000 + LanguageManager.GetWord("OnLineHook_500")) : Singleton<RoleMode>.Instance.exp.ToString());
            }
            else
            {
                onLineHook.SetActive(false);
            }
        }

        /// <summary>
        /// Code 1009 carries a List&lt;ushort&gt; of boss ids. While the pop-up is open, the ids
        /// join the queue. Otherwise the list becomes the queue, and its first id is shown at once
        /// with a five-second timer.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // 野外boss复活
            if (code == 1009)
            {
                if (WildBossReborn.activeSelf)
                {
                    // Queued ids wait until the player closes the current pop-up or acts on it.
                    FieldBossList.AddRange((List<ushort>)param);
                }
                else
                {
                    // The list object passed in becomes the queue by reference, so the RemoveAt
                    // and Clear calls here act on the sender's list.
                    FieldBossList = (List<ushort>)param;
                    autoClose = 5;
                    // The first id is read without a count check, so the event must carry at least
                    // one id.
                    wildBossVo = BaseDataMgr.instance.GetDataById<SysWildBossVo>(FieldBossList[0]);
                    FieldBossList.RemoveAt(0);
                    lab_wildBossReborn.text = string.Format(LanguageManager.GetWord("WildBossMode_700"), wildBossVo.name);
                    WildBossReborn.SetActive(true);
                }

            }
        }

        /// <summary>
        /// Shows the partner-online notice for MarryMode code 21, when MeVo says the partner is
        /// online.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MarryMode>.Instance && code == 21 && MeVo.instance.loveOnline)
            {
                // hadRemaindLoveOnline is only ever set, never cleared here, so the notice shows
                // at most once per view instance.
                if (hadRemaindLoveOnline)
                {
                    return;
                }

                loveOnline.SetActive(true);
                // The text combines the call name for the current relationship state with the
                // partner's name, shown in a colour tag.
                string text = string.Format(LanguageManager.GetWord("MainBottomView_100"), Singleton<LoveMode>.Instance.GetLoveCallName(MeVo.instance.loveState), string.Format("[009CED]{0}[-]", MeVo.instance.loveName));
                NGUITools.FindInChild<UILabel>(loveOnline, "txt").text = text;

                hadRemaindLoveOnline = true;
            }
        }

        private void OnForGingClick(GameObject go)
        {
            Singleton<IdentifyMainView>.Instance.OpenOtherView(IdentifyMainView.NAVIGATION_TYPE.NAV_FORGING, 0);
        }
        private void OnImpressClick(GameObject go)
        {
            Singleton<FightAwakeNewView>.Instance.OpenViewbyid(393);
        }

        /// <summary>
        /// Opens MountView with one of two guide-style ids, picked by whether an evolve point can
        /// be spent now.
        /// </summary>
        private void OnMountEvolveClick(GameObject go)
        {
            if (Singleton<MountMode>.Instance.CanEvolvePoint())
            {
                Singleton<MountView>.Instance.OpenView(2, 345, true);
            }
            else
            {
                Singleton<MountView>.Instance.OpenView(2, 346, true);
            }
        }

        /// <summary>
        /// Same choice as OnMountEvolveClick, but for TrumpView, using TrumpLogic.CanEvolvePoint.
        /// </summary>
        private void OnPetEvolveClick(GameObject go)
        {
            if (TrumpLogic.CanEvolvePoint())
            {
                Singleton<TrumpView>.Instance.OpenView(false, 2, 347, true);
            }
            else
            {
                Singleton<TrumpView>.Instance.OpenView(false, 2, 348, true);
            }
        }

        private void OnSpellBookClick(GameObject go)
        {
            Singleton<SpellbookView>.Instance.OpenView();
        }

        private void OnExperienceClick(GameObject go)
        {
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.Stone);
            // Opening the view clears ExperienceMode's bubble flag.
            Singleton<ExperienceMode>.Instance.ShowQiPao = false;
        }

        private void OnFightAwakeClick(GameObject go)
        {
            Singleton<FightAwakeNewView>.Instance.OpenView();
        }

        private void OnSoulClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_SOUL;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        private void OnElfClick(GameObject go)
        {
            Singleton<ElfView>.Instance.OpenElfStore();
        }

        private void OnSkillClick(GameObject go)
        {
            // Other views are closed first so the skill view opens on its own.
            ViewManager.CloseAllView(false, null);
            Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal, 0);
        }

        private void OnShenBingClick(GameObject go)
        {
            Singleton<ShenBingView>.Instance.OpenView();
        }

        private void OnRefineClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        #region 副本主界面btn与事件
        /// <summary>
        /// Records the click time, which hides the tower tip for the next 900 seconds. It then asks
        /// whether to go to the next floor. OK opens ClimbTowerView; cancel clears isCheck, which
        /// keeps the tip off until that flag is set again.
        /// </summary>
        public void OnTowerClick(GameObject go)
        {
            towerShowTime = Time.time;
            string wordname = Singleton<ClimbTowerMode>.Instance.nextName;
            ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("ClimbTowerMode_1200"), wordname), "OK_CANCEL", Singleton<ClimbTowerView>.Instance.OpenView, LanguageManager.GetWord("ConfirmView.Ok"), delegate
            {
                Singleton<ClimbTowerMode>.Instance.isCheck = false;
            }, LanguageManager.GetWord("ConfirmView.Cancel"));
        }
        #endregion
        private void OnWingClick(GameObject go)
        {
            Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Advanced);
        }

        private void OnDancerAdvanceClick(GameObject go)
        {
            Singleton<DancerAdvanceView>.Instance.OpenView();
        }

        private void OnTrumpAdvanceClick(GameObject go)
        {
            Singleton<TrumpView>.Instance.OpenView(false, 1, 1, false);
        }

        private void OnMountAdvanceClick(GameObject go)
        {
            Singleton<MountView>.Instance.OpenView(1, 1, false);
        }



        private void OnStrengthenClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        private void OnGemClick(GameObject go)
        {
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Gem;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        /// <summary>
        /// Clears the invite flag before the prompt, so the tip goes away whatever the player
        /// picks. OK then sends the enter request.
        /// </summary>
        private void OnMpakClick(GameObject go)
        {
            Singleton<MPAutomaticKillMode>.Instance.BeInvite = false;

            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MainBottomView_200"), Singleton<MPAutomaticKillMode>.Instance.inviteName), "OK_CANCEL", delegate
            {
                Singleton<MPAutomaticKillControl>.Instance.SendEnter();
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// The prompt text depends on gongorshou: 1 selects one wording and any other value the
        /// second.
        /// </summary>
        private void OnSiegeClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("SiegeMode_100"), Singleton<SiegeMode>.Instance.gongorshou == 1 ? LanguageManager.GetWord("SiegeMode_300") : LanguageManager.GetWord("SiegeMode_200")), "OK_CANCEL", delegate
            {
                // A player with no guild gets a message and nothing opens.
                if (MeVo.instance.guildId == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("MainBottomView_400"), MessageManager.ShowType.NORMAL);
                    return;
                }
                // States 1 and 2 open the preparation view and leave Tips set. Any other state
                // opens the main siege view and clears both flags.
                if (Singleton<SiegeMode>.Instance.state == 2 || Singleton<SiegeMode>.Instance.state == 1)
                {
                    Singleton<SiegeReadyView>.Instance.OpenView();
                }
                else
                {
                    Singleton<SiegeView>.Instance.OpenView();
                    Singleton<SiegeMode>.Instance.gongorshou = 0;
                    Singleton<SiegeMode>.Instance.Tips = false;
                }
            }, LanguageManager.GetWord("SiegeMode_400"), delegate
            {
                // Cancel also clears gongorshou and Tips, so the tip does not return on the next
                // refresh.
                Singleton<SiegeMode>.Instance.gongorshou = 0;
                Singleton<SiegeMode>.Instance.Tips = false;
            }, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void OnResolve(GameObject go)
        {
            Singleton<EquipDestroyView>.Instance.OpenView(false);
        }

        private void OnTeamClick(GameObject go)
        {
            // Pending invitations come first; with none, the list of applicants opens instead.
            if (Singleton<TeamMode>.Instance.InviteList.Count > 0)
            {
                Singleton<TeamBeInviteView>.Instance.OpenView();
                return;
            }
            else
            {
                Singleton<TeamAppliedListView>.Instance.OpenView();
                return;
            }
        }

        private void OnMeditationClick(GameObject go)
        {
            Singleton<MeditationView>.Instance.OpenView();
        }


        private void OnSystemLoveBreakClick(GameObject go)
        {
            Singleton<LoveControl>.Instance.SystemLoveBreak();
        }

        private void OnReqLoveClick(GameObject go)
        {
            Singleton<LoveMode>.Instance.ShowLoveReq();
        }

        private void MarryOnClick(GameObject go)
        {
            Singleton<MarryMode>.Instance.ShowReplyRequestView();
        }

        private void OnHalidomClick(GameObject go)
        {
            Singleton<RoleView>.Instance.OpenHalidom();
        }

        private void MailOnClick(GameObject go)
        {
            // Closes all other views before opening the mail guide.
            ViewManager.CloseAllView(false, null);
            UIGuideConst.openByUIGuideID(17, null);
        }

        private void FlowerOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<FlowerAlertView>.Instance.OpenView(true, 1);
        }

        private void EggOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<FlowerAlertView>.Instance.OpenView(true, 2);
        }

        private void OnAchieveClick(GameObject go)
        {
            Singleton<AchievementView>.Instance.OpenView();
        }

        private void OnTitleClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            UIGuideConst.openByUIGuideID(180, null);
        }

        private void OnSpriteClick(GameObject go)
        {
            Singleton<BossBookView>.Instance.OpenView();
        }

        private void HongBaoClick(GameObject go)
        {
            Singleton<RedPacketView>.Instance.OpenView(RedPacketSubViewType.record, false);
        }

        /// <summary>
        /// Clears havTips first, so the tip goes on the next refresh whatever the answer.
        /// Confirming replies to the invite with inviteMuseID; cancel has no callback.
        /// </summary>
        private void MuseClisk(GameObject go)
        {
            Singleton<MuseMode>.Instance.havTips = false;

            tips = string.Format(LanguageManager.GetWord("MainBottomView_500"), Singleton<MuseMode>.Instance.inviteMuseName);
            ConfirmMgr.Instance.ShowCommonAlert(tips, "OK_CANCEL",
            delegate
            {
                Singleton<MuseMode>.Instance.InviteKnightReply(Singleton<MuseMode>.Instance.inviteMuseID);

            }, LanguageManager.GetWord("MainBottomView_600"), null, LanguageManager.GetWord("MainBottomView_700"));
        }

        private void GongGaoClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<ActivityNoticeView>.Instance.OpenView();
        }

        private void KingWarClick(GameObject go)
        {
        }

        private void OnDurable(GameObject go)
        {
            // The prompt names the NPC found by DURABLE_NPCID.
            SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(DURABLE_NPCID);
            string tips = string.Format(LanguageManager.GetWord("MainBottomView_800") + "[09C600]" + LanguageManager.GetWord("MainBottomView_900"), npcVo.name);
            ConfirmMgr.Instance.ShowOkCancelAlert(tips, "OK_CANCEL", delegate
            {
                // VIP 3 or higher runs the durability check on the spot; lower VIP walks the
                // player to the NPC instead.
                if (MeVo.instance.vip >= 3)
                {
                    Singleton<GoodsMode>.Instance.CheckDurable();
                }
                else
                {
                    AutoRoad.intance.MoveToNpc(DURABLE_NPCID);
                }
            }, NGUIText.Alignment.Automatic);
        }



        private void PkRoomClick(GameObject go)
        {
            Singleton<PVPPKRoom>.Instance.OpenView();
        }

        /// <summary>
        /// Supplies the recording indicator used by the voice buttons and by Update. It expects a
        /// child named "label" with a UILabel, and starts the indicator hidden.
        /// </summary>
        public void Begin(GameObject beginView)
        {
            _soundBeginView = beginView;
            _soundBeginLabel = beginView.transform.Find("label").GetComponent<UILabel>();
            _soundBeginView.SetActive(false);
        }

        #region BossHome
        /// <summary>
        /// Sends the player toward a wild boss map. It refuses if the player is already on that map
        /// or below the map's level.
        /// </summary>
        private void WildBossEnter()
        {
            SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)wildBossVo.map);
            if (wildBossVo.map == MapParser.Instance.MapId)
            {
                MessageManager.Show(LanguageManager.GetWord("RandEvelView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (MeVo.instance.Level < sysMap.lvl)
            {
                MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"), MessageManager.ShowType.NORMAL);
                // When the level is too low, the next queued boss, if there is one, is shown with
                // a fresh five-second timer.
                if (FieldBossList.Count > 0)
                {
                    autoClose = 5;
                    wildBossVo = BaseDataMgr.instance.GetDataById<SysWildBossVo>(FieldBossList[0]);
                    FieldBossList.RemoveAt(0);
                    lab_wildBossReborn.text = string.Format(LanguageManager.GetWord("WildBossMode_700"), wildBossVo.name);
                    WildBossReborn.SetActive(true);
                }
                return;
            }
            // Before the route starts, the AI's task monster is cleared, and half-auto combat is
            // turned off if it is on, with the skill view refreshed to match.
            MeControler ctrl = AppMap.Instance.me.Controller as MeControler;
            MeAiController ai = ctrl.AiController as MeAiController;
            ai.SetTaskMonster(null);
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                ai.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
            }
            // Routes to the map with AutoRoad instead of switching scenes directly.
            AutoRoad.intance.moveTo(new RunPathVo((uint)sysMap.id, 0, 0, string.Empty, string.Empty, 1, false));
        }

        /// <summary>
        /// Enters a boss home map. It uses the same map and level checks as WildBossEnter, plus a
        /// VIP requirement, then switches scene directly.
        /// </summary>
        private void BossHomeEnter()
        {
            SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)wildBossVo.map);
            if (wildBossVo.map == MapParser.Instance.MapId)
            {
                MessageManager.Show(LanguageManager.GetWord("RandEvelView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (MeVo.instance.Level < sysMap.lvl)
            {
                MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Needed VIP is the boss type plus 3; for example, type 1 needs VIP 4, so VIP 3 is
            // refused with a message.
            if (MeVo.instance.vip < wildBossVo.type + 3)
            {
                MessageManager.Show(LanguageManager.GetWord("MainBottomView_1000"), MessageManager.ShowType.NORMAL);
                return;
            }

            MeControler ctrl = AppMap.Instance.me.Controller as MeControler;
            MeAiController ai = ctrl.AiController as MeAiController;
            ai.SetTaskMonster(null);
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                ai.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
            }

            // The changeScene arguments here differ from the cross-server entry, which passes 0
            // for both floats.
            Singleton<MapMode>.Instance.changeScene((uint)wildBossVo.map, false, 5f, 1.5f, 0, null);
        }
        #endregion

        /// <summary>
        /// Enters a cross-server boss map after a confirmation that counts the entry items in the
        /// bag against wildBossVo.hard.
        /// </summary>
        private void CrossServerBossEnter()
        {
            SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)wildBossVo.map);
            if (wildBossVo.map == MapParser.Instance.MapId)
            {
                MessageManager.Show(LanguageManager.GetWord("RandEvelView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Builds the item's coloured name for the prompt from its record.
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(100024);
            string color = GoodsConst.ConvertColorFormat(item.color, true);
            string itemName = string.Format(color, item.name);
            int curCnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100024, -1);
            // With enough items, the prompt only reports the count. Otherwise it shows the cost of
            // the shortfall. For example, hard 3 and 1 item gives a shortfall of 2, so the price
            // is diam[0] × 2.
            if (curCnt >= wildBossVo.hard)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CrossServerBossView_200"), itemName, curCnt), "CROSS_SERVER_BOSSOK",
                delegate
                {
                    Singleton<MapMode>.Instance.changeScene((uint)wildBossVo.map, false, 0f, 0f, 0, null);
                }, string.Empty, null, string.Empty);
            }
            else
            {
                // The price record supplies both the per-item amount in diam[0] and the currency
                // whose name is shown.
                SysPriceVo sPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4807);
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CrossServerBossView_100"),
                itemName, (sPrice.diam[0] * (wildBossVo.hard - curCnt)), StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)sPrice.money)
                , wildBossVo.hard - curCnt, itemName, curCnt), "CROSS_SERVER_BOSSNO",
                delegate
                {
                    Singleton<MapMode>.Instance.changeScene((uint)wildBossVo.map, false, 0f, 0f, 0, null);
                }, string.Empty, null, string.Empty);
            }
        }
    }
}
