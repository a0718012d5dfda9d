/*
 * Brings the game's feature controllers into use in two phases and reports the entered role to the
 * platform SDK. Init reads the Instance of a long list of Singleton controllers and throws away
 * each ToString result, so the calls are there only for those Instance reads. InitAfterIntoScene
 * reads further controllers and calls many request and Get methods to fetch state, then builds a
 * JSON role record from MeVo.instance and LoginMode for the SDK unless AppStart.IsDebug() is true.
 * ReConnect only asks PVPPKControl for its room list. AppFacde holds no state of its own; all data
 * lives in the singletons it reaches.
 */
using LitJson;
using com.game.module.test;
using com.game.module.map;
using com.game.module.login;
using Com.Game.Module.Role;
using com.game.module.Warehouse;
using com.game.module.FightAwake;
using Com.Game.Module.Halidom;
using Com.Game.Module.LordTreasure;
using Com.Game.Module.Equip;
using Com.Game.Module.Copy;
using Com.Game.Module.Chat;
using com.game.module.Mail;
using com.game.module.Store;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Arena;
using Com.Game.Module.Boss;
using Com.Game.Module.GoldBox;
using Com.Game.Module.GoldHit;
using Com.Game.Module.Activity;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.module.VIP;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Buff;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Adventure;
using Com.Game.Module.Trump;
using Com.Game.Module.GuardShengZong;
using com.game.module.DailyGoal;
using com.game.module.LoginAward;
using Com.Game.Module.TopList;
using com.game.module.Quiz;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.FiveRefine;
using com.game.module.BraveDuel;
using com.game.module.GiftLuckyRoulette;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.ShenBing;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Flower;
using com.game.module.Team;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.GuildBattle;
using Com.Game.Module.Exploration;
using com.game.module.ChangeName;
using com.game.module.GuardSprite;
using com.game.module.GuildSlay;
using com.game.module.Task;
using Assets.Scripts.com.game.module.RecycleShop;
using com.game.module.Experience;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.Closet;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.Constellation;
using Assets.Scripts.com.game.module.Love;
using com.game.module.StarMaze;
using Com.Game.Module.GoodsSend;
using com.game.module.Baby;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using com.game.module.ResourceFight;
using com.game.module.ResourceDomain;
using com.game.module.Meditation;
using com.game.module.PVPPK;
using Assets.Scripts.com.game.module.Role.Fame;
using Com.Game.Module.Soul;
using Assets.Scripts.com.game.module.RedTower;
using com.game.module.CrossBoss;
using com.game.module.RedPacketReplay;
using com.game.module.InvestPlan;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.module.Alchemy.Medicine;
using com.game.module.Achievement;
using com.game.module.Party;
using com.game.module.StarWar;
using Com.Game.Module.TeamDungeon;
using com.game.module.Prison;
using com.game.module.GiftSevenDay;
using com.game.module.Community;
using Com.Game.Module.Camp;
using com.game.module.FoodShop;
using com.game.module.siege;
using com.game.module.muse;
using Com.Game.Module.Elf;
using com.game.module.HpMpFlow;
using com.game.module.surpriseChest;
using Com.Game.Module.LevelingPlace;
using com.game.module.TreasureBag;
using Com.Game.Module.RechangeAdd;
using com.game.module.GodTree;
using com.game.module.Chapter;
using Com.Game.Module.Dancer;
using com.game.module.giftlottery;
using Com.Game.Module.LimitTimeChallenge;
using com.game.module.HolidayCelebrations;
using Com.Game.Module.GemRefine;
using Com.Game.Module.ZeroGift;
using Assets.Scripts.com.game.module.GuildRift;
using com.game.module.SoulStar;
using com.game.module.Contract;
using Assets.Scripts.com.game.module.MagicLoop;
using com.game.module.JobDuel;
using com.game.module.RebornMask;
using com.game.module.TwelveHolyWar;
using Com.Game.Module.Friend;
using Com.Game.Module.Exchange;
using com.game.module.ShenMoDian;
using com.game.module.PVPLd;
using Assets.Scripts.com.game.module.Power;
using com.game.module.PrimordialSpirit;
using com.game.module.Synthesis;
using Assets.Scripts.com.game.module.ZiFu;
using com.game.module.marry;
using Com.Game.Module.DaysGift;
using game.module.Alchemy.Reborn;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.WildBoss;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.BossBook;
using Com.Game.Module.MPAutomaticKill;
using com.game.module.MarrySeek;
using com.game.module.Spellbook;
using Com.Game.Module.Breakfast;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.StateLevel;
using com.game.module.CrossTeamDuel;
using com.game.module.GitCornucopia;
using Com.Game.Module.OffHook;
using Assets.Scripts.com.game.module.Divination;
using com.game.start;
using com.game.vo;
namespace com.game
{
    /// <summary>
    /// Holds no fields apart from the static instance, so every method works only through
    /// Singleton&lt;T&gt;.Instance, AutoRoad.intance, Main.MySDKManager, MeVo.instance and
    /// AppNet.main.
    /// </summary>
    public class AppFacde
    {

        /// <summary>
        /// Static readonly, so it is created once when the class is first used and the reference
        /// can never be swapped; callers reach the methods through this field.
        /// </summary>
        public static readonly AppFacde instance = new AppFacde();
        /// <summary>
        /// The constructor is public and sets nothing, so a second AppFacde would behave the same
        /// as instance, because neither carries any state.
        /// </summary>
        public AppFacde() : base() { }
        /// <summary>
        /// Each line reads a controller's Instance and calls ToString only to use the property; the
        /// string is dropped. The lines run one after another in source order, so moving a line
        /// changes the point in this sequence where that getter runs. Only AutoRoad is set up
        /// through an explicit Init call here.
        /// </summary>
        public void Init()
        {
            // BaseLuaControl is read before every other controller in this method, ahead of the
            // map and login controllers.
            Singleton<BaseLuaControl>.Instance.ToString();
            Singleton<MapControl>.Instance.ToString();
            // Unlike its neighbours this object is reached through a static field and set up with
            // an explicit Init call, placed after MapControl and before LoginControl.
            com.game.autoroad.AutoRoad.intance.Init();
            Singleton<LoginControl>.Instance.ToString();
            Singleton<GoodsControl>.Instance.ToString();
            Singleton<WarehouseControl>.Instance.ToString();
            Singleton<RoleControl>.Instance.ToString();
            Singleton<EquipSetControl>.Instance.ToString();
            Singleton<FightAwakeControl>.Instance.ToString();
            Singleton<HalidomControl>.Instance.ToString();
            Singleton<LordTreasureControl>.Instance.ToString();
            Singleton<Equip1Control>.Instance.ToString();
            Singleton<AwardControl>.Instance.ToString();
            Singleton<ChatControl>.Instance.ToString();
            Singleton<MailControl>.Instance.ToString();
            Singleton<StoreControl>.Instance.ToString();
            Singleton<SystemSettingControl>.Instance.ToString();
            Singleton<ArenaControl>.Instance.ToString();
            Singleton<BossControl>.Instance.ToString();
            Singleton<GoldBoxControl>.Instance.ToString();
            Singleton<GoldHitControl>.Instance.ToString();
            Singleton<com.game.module.Fortunecat.FortunecatControl>.Instance.ToString();
            Singleton<LuckWandControl>.Instance.ToString();
            Singleton<TreasureControl>.Instance.ToString();
            Singleton<ActivityControl>.Instance.ToString();
            Singleton<GuildControl>.Instance.ToString();
            Singleton<GuildRedPacketControl>.Instance.ToString();
            Singleton<VIPControl>.Instance.ToString();
            Singleton<LuckDrawControl>.Instance.ToString();
            Singleton<BuffControl>.Instance.ToString();
            Singleton<ClimbTowerControl>.Instance.ToString();
            Singleton<PVPDuelControl>.Instance.ToString();
            Singleton<AdventureControl>.Instance.ToString();
            Singleton<TrumpChoiceControl>.Instance.ToString();
            Singleton<GuardControl>.Instance.ToString();
            Singleton<DailyGoalControl>.Instance.ToString();
            Singleton<LoginAwardControl>.Instance.ToString();
            Singleton<RankControl>.Instance.ToString();
            Singleton<QuizControl>.Instance.ToString();
            Singleton<GuildBossControl>.Instance.ToString();
            Singleton<BossRandomControl>.Instance.ToString();
            Singleton<FiveRefineControl>.Instance.ToString();
            Singleton<BraveDuelControl>.Instance.ToString();
            Singleton<GiftLuckyRouletteControl>.Instance.ToString();
            Singleton<TeamCopyControl>.Instance.ToString();
            Singleton<WingControl>.Instance.ToString();
            Singleton<MountAdvanceControl>.Instance.ToString();
            Singleton<ShenBingControl>.Instance.ToString();
            Singleton<RuneControl>.Instance.ToString();
            Singleton<FlowerControl>.Instance.ToString();
            Singleton<TrumpControl>.Instance.ToString();
            Singleton<TeamControl>.Instance.ToString();
            Singleton<LingBaoGroupControl>.Instance.ToString();
            Singleton<RedPacketControl>.Instance.ToString();
            Singleton<GuildBattleControl>.Instance.ToString();
            Singleton<ExplorationControl>.Instance.ToString();
            Singleton<ChangeNameControl>.Instance.ToString();
            Singleton<MarkControl>.Instance.ToString();
            Singleton<TrumpMarkControl>.Instance.ToString();
            Singleton<GuardSpriteControl>.Instance.ToString();
            Singleton<GuildSlayControl>.Instance.ToString();
            // TaskControl is read here and read again in InitAfterIntoScene; the second read
            // returns the same Instance property, so neither call can be removed without checking
            // that the other still runs first.
            Singleton<TaskControl>.Instance.ToString();
            Singleton<RecycleShopControl>.Instance.ToString();
            Singleton<ExperienceControl>.Instance.ToString();
            Singleton<KingWarControl>.Instance.ToString();
            Singleton<ClosetControl>.Instance.ToString();
            Singleton<MallControl>.Instance.ToString();
            Singleton<DiggerControl>.Instance.ToString();
            Singleton<ConstellationControl>.Instance.ToString();
            Singleton<LoveControl>.Instance.ToString();
            Singleton<StarMazeControl>.Instance.ToString();
            Singleton<GoodsSendControl>.Instance.ToString();
            Singleton<LoveMissionControl>.Instance.ToString();
            Singleton<MarryRingControl>.Instance.ToString();
            Singleton<ResourceFightControl>.Instance.ToString();
            Singleton<ResourceDomainControl>.Instance.ToString();
            Singleton<MeditationControl>.Instance.ToString();
            Singleton<PVPPKControl>.Instance.ToString();
            Singleton<FameControl>.Instance.ToString();
            Singleton<EquipZhuanXiControl>.Instance.ToString();
            Singleton<SoulControl>.Instance.ToString();
            Singleton<RedTowerControl>.Instance.ToString();
            Singleton<CrossBossControl>.Instance.ToString();
            Singleton<RedPacketReplayControl>.Instance.ToString();
            Singleton<InvestPlanControl>.Instance.ToString();
            Singleton<SilkRoadControl>.Instance.ToString();
            Singleton<MedicineControl>.Instance.ToString();
            Singleton<AchievementControl>.Instance.ToString();
            Singleton<PartyControl>.Instance.ToString();
            Singleton<StarWarControl>.Instance.ToString();
            Singleton<TeamDungeonControl>.Instance.ToString();
            Singleton<PrisonControl>.Instance.ToString();
            Singleton<GiftSevenDayControl>.Instance.ToString();
            Singleton<CommunityControl>.Instance.ToString();
            Singleton<CampControl>.Instance.ToString();
            Singleton<FoodShopControl>.Instance.ToString();
            Singleton<SiegeControl>.Instance.ToString();
            Singleton<MuseControl>.Instance.ToString();
            Singleton<ElfControl>.Instance.ToString();
            Singleton<HpMpFlowControl>.Instance.ToString();
            Singleton<DragonSpiritViewControl>.Instance.ToString();
            Singleton<SurpriseChestControl>.Instance.ToString();
            Singleton<LevelingPlaceControl>.Instance.ToString();
            Singleton<TreasureBagControl>.Instance.ToString();
            Singleton<RechangeAddControl>.Instance.ToString();
            Singleton<GodTreeControl>.Instance.ToString();
            Singleton<ChapterControl>.Instance.ToString();
            Singleton<DancerControl>.Instance.ToString();
            Singleton<GiftLotteryControl>.Instance.ToString();
            Singleton<LimitTimeChallengeControl>.Instance.ToString();
            Singleton<HolidayCelebrationsControl>.Instance.ToString();
            Singleton<GemRefineControl>.Instance.ToString();
            Singleton<ZeroGiftController>.Instance.ToString();
            Singleton<HellBossControl>.Instance.ToString();
            Singleton<GuildRiftControl>.Instance.ToString();
            Singleton<SoulStarControl>.Instance.ToString();
            Singleton<ContractControl>.Instance.ToString();
            Singleton<MagicLoopControl>.Instance.ToString();
            Singleton<JobDuelControl>.Instance.ToString();
            Singleton<RebornMaskControl>.Instance.ToString();
            // TwelveHolyWarControl is the last controller read here; InitAfterIntoScene later
            // calls RequestHolyWarStateMsg on the same singleton.
            Singleton<TwelveHolyWarControl>.Instance.ToString();
        }
        //进入场景后调用
        public void InitAfterIntoScene()
        {
            // Everything from here runs in source order with no checks between calls, so one
            // call's outcome does not gate the next. Several controllers read here were already
            // read in Init, so their Instance already exists before these request calls.
            Singleton<RechangeAddControl>.Instance.GetInfo();
            Singleton<CommunityControl>.Instance.GetReplyCommentTips();
            Singleton<HalidomControl>.Instance.GetInfo();
            Singleton<RoleMode>.Instance.SGetEquipPosList();//获取当前装备（坐骑）信息
            // Thirteen calls that differ only in the integer passed; each call handles one value,
            // so adding or dropping a value means adding or removing a line. The values are not in
            // ascending order, and the order here is the order the calls are made.
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(3);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(12);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(13);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(14);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(15);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(5);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(16);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(10);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(17);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(18);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(19);
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(20);
            // Calls on controllers already read in Init, such as BraveDuelControl and
            // MedicineControl, now ask for their data; the ToString lines that follow read
            // singletons that Init never touches.
            Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
            Singleton<MedicineControl>.Instance.medicineList();
            // Of the controllers read with ToString in this block, only TaskControl also appears
            // in Init; the rest are first reached by this method within this file.
            Singleton<CopyControl>.Instance.ToString();
            Singleton<TaskControl>.Instance.ToString();
            Singleton<SkillControl>.Instance.ToString();
            Singleton<FriendControl>.Instance.ToString();
            Singleton<ExchangeControl>.Instance.ToString();
            Singleton<PolishControl>.Instance.ToString();
            Singleton<ShenMoDianControl>.Instance.ToString();
            Singleton<PVPLuanDouControl>.Instance.ToString();
            Singleton<PowerControl>.Instance.ToString();
            Singleton<PrimordialSpiritControl>.Instance.ToString();
            Singleton<SynthesisControl>.Instance.ToString();
            Singleton<ZiFuControl>.Instance.ToString();
            Singleton<MarryControl>.Instance.ToString();
            Singleton<CollectControl>.Instance.ToString();
            Singleton<MountControl>.Instance.ToString();
            // DaysGiftControl is not read in Init, so this GetInfo call is also the first point in
            // this file where its Instance is reached.
            Singleton<DaysGiftControl>.Instance.GetInfo();
            Singleton<RebornControl>.Instance.ToString();//飞升相关
            Singleton<DailyDungeonControl>.Instance.ToString();
            Singleton<GoddessLightControl>.Instance.ToString();
            // WildBossControl's Instance is read here before RequestFieldBossFollowListMsg is
            // called on it further down.
            Singleton<WildBossControl>.Instance.ToString();
            Singleton<ConvoyControl>.Instance.ToString();
            Singleton<BossBookControl>.Instance.ToString();
            Singleton<MPAutomaticKillControl>.Instance.ToString();
            Singleton<MarrySeekControl>.Instance.ToString();
            Singleton<SpellbookControl>.Instance.ToString();
            Singleton<BreakfastControl>.Instance.ToString();
            // From here on, most lines call a method that fetches or refreshes a feature's state
            // instead of just reading Instance; the trailing comments name the data each one asks
            // for.
            Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
            Singleton<RebornMaskControl>.Instance.RequestRebirthMaskInfoMsg();
            Singleton<DragonVienControl>.Instance.Sen_5_42();
            Singleton<TwelveHolyWarControl>.Instance.RequestHolyWarStateMsg();
            Singleton<WildBossControl>.Instance.RequestFieldBossFollowListMsg();
            // The 0u argument is passed to request13 unchanged.
            Singleton<MarkControl>.Instance.request13(0u);
            Singleton<RefineControl>.Instance.GetAddRateList();//获取炼化提升信息
            Singleton<BuffControl>.Instance.RequestBuffList();
            Singleton<StateLevelControl>.Instance.requestLevelInfo();
            Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
            Singleton<ActivityMode>.Instance.QueryTestMode();
            Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
            Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
            // The same method is called twice with 1 and then 2, one call per value.
            Singleton<ActivityMode>.Instance.ApplyGetGongGao(1);
            Singleton<ActivityMode>.Instance.ApplyGetGongGao(2);
            Singleton<MallControl>.Instance.RequestFirstPayInfo();
            Singleton<MallControl>.Instance.Send29_76();
            Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
            Singleton<InvestPlanControl>.Instance.RequestActivitiesInfo();
            Singleton<InvestPlanControl>.Instance.RequestHaoliInfo();
            Singleton<TrumpControl>.Instance.SendRequestTrumpPoint();//获取法宝法则修为
            // ClosetDataType.all is passed so the request is not limited to a single closet data
            // type.
            Singleton<ClosetControl>.Instance.request1(ClosetDataType.all);
            Singleton<MountControl>.Instance.GetMountInfo();//获取玩家坐骑信息
            Singleton<TrumpControl>.Instance.Send_38_49();
            Singleton<GoodsSendControl>.Instance.request3();
            Singleton<BossBookMode>.Instance.request87_1();//图鉴请求进度
            Singleton<ContractControl>.Instance.ReqContractInfo();//请求师徒信息
            Singleton<MailMode>.Instance.GetGongGaoInfo();//获取系统公告通知
            Singleton<CrossTeamDuelControl>.Instance.ToString();//请求组队竞技信息
            Singleton<SiegeMode>.Instance.RefreshActState();//请求守卫王座信息
            // CampControl gets three separate sends, Send115_1 here and Send115_21 and Send115_30
            // further down, with other requests issued between them.
            Singleton<CampControl>.Instance.Send115_1();
            Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
            Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
            // The ToString read comes before the two sends, so the singleton is reached before
            // Send_29_70 and Send_29_74 are called on it.
            Singleton<GitCornucopiaControl>.Instance.ToString();//请求聚宝盆信息
            Singleton<GitCornucopiaControl>.Instance.Send_29_70();
            Singleton<GitCornucopiaControl>.Instance.Send_29_74();
            Singleton<CampControl>.Instance.Send115_21();
            Singleton<CampControl>.Instance.Send115_30();
            Singleton<ActivityMode>.Instance.GetHundredInfo();//百服活动
            Singleton<SurpriseChestMode>.Instance.GetInfo();
            Singleton<LevelingPlaceControl>.Instance.requestLevelingPlace();//升级之地活动
            Singleton<TreasureBagControl>.Instance.write_120_1();//幸运之袋请求
            Singleton<TreasureBagControl>.Instance.write_120_2();
            Singleton<GodTreeControl>.Instance.requestPGodtreeData();//聚仙树请求
            Singleton<ChapterControl>.Instance.requestGiftChapterRewardInfo();//章节活动请求
            Singleton<HalidomControl>.Instance.requestHolyActiveTime();
            Singleton<ShenBingControl>.Instance.requestWeaponActiveTime();
            Singleton<LoveControl>.Instance.GetCopyInfo();//靓汤副本请求
            Singleton<FightAwakeControl>.Instance.RequestFightSpiritCd();
            Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryBasicInfo();
            Singleton<LimitTimeChallengeControl>.Instance.RequestDungeonUnlimitChallengeMsg();
            Singleton<FightAwakeControl>.Instance.AdvanceInfo();
            Singleton<HolidayCelebrationsMode>.Instance.RequestData();
            Singleton<MallMode>.Instance.ApplyMallDiscountGoodsMsg();
            Singleton<MuseMode>.Instance.RefreshState();
            Singleton<MuseMode>.Instance.RefreshKnightList();
            Singleton<TaskModel>.Instance.GetAwardList();
            Singleton<ExperienceControl>.Instance.RewardFindInfoMsgs();
            Singleton<GuildMode>.Instance.GuildDevotionInfo();
            // Four calls differ only in their first argument, in the order 1, 3, 2, 5, and all
            // pass true as the second argument.
            Singleton<MallMode>.Instance.ApplyLimitInfo(1, true);
            Singleton<MallMode>.Instance.ApplyLimitInfo(3, true);
            Singleton<MallMode>.Instance.ApplyLimitInfo(2, true);
            Singleton<MallMode>.Instance.ApplyLimitInfo(5, true);
            Singleton<MallMode>.Instance.ApplyGoodsCode();
            Singleton<LoveControl>.Instance.RequestCallCount();
            Singleton<LoveControl>.Instance.RequestLoveRewardInfo();
            Singleton<BabyControl>.Instance.GetBabyInfo();
            Singleton<DivinationControl>.Instance.request_79_1();
            Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
            Singleton<PVPPKControl>.Instance.ReqRoomInfo();
            // The value 99 is passed to request1 unchanged.
            Singleton<SoulControl>.Instance.request1(99);
            Singleton<OffHookControl>.Instance.RequsetOffHookInfo();
            Singleton<ElfControl>.Instance.Send_110_1();
            Singleton<VIPControl>.Instance.getVipInfo();//VIP信息
            Singleton<AdventureMode>.Instance.ApplyAdventureInfo();//冒险信息
            Singleton<DancerControl>.Instance.Send_124_12();
            // This is the last game request before the SDK report; the value 0 is passed straight
            // to UpdateOnLineHookState.
            Singleton<RoleMode>.Instance.UpdateOnLineHookState(0);

            // The SDK report below is skipped whenever AppStart.IsDebug() returns true, but the
            // call after this block runs in both cases.
            if (!AppStart.IsDebug())
            {
                // Only when SDKType matches this exact string is the level uploaded, sent as text
                // together with the fixed first argument "0".
                if (Main.MySDKManager.SDKType == "000011")
                    Main.MySDKManager.SDKUploadScore("0", MeVo.instance.Level.ToString());
                // One JsonData object collects the role fields under fixed key names, which are
                // the keys the SDK receives in the serialized text.
                JsonData roleData = new JsonData();
                roleData["roleName"] = MeVo.instance.Name;
                roleData["level"] = MeVo.instance.Level;
                // Id is stored as a string, while level is assigned without conversion.
                roleData["roleId"] = MeVo.instance.Id.ToString();
                // diamond and gold are cast to double, vip to int and serverId to long, so that
                // each value is assigned as one of the numeric types LitJson's JsonData accepts.
                roleData["diamond"] = (double)MeVo.instance.diamond;
                roleData["vipLevel"] = (int)MeVo.instance.vip;
                roleData["serverId"] = (long)MeVo.instance.serverId;
                // Two server ids are sent: serverId comes from MeVo.instance, while loginServerId
                // and serverName come from LoginMode, so the two ids can differ.
                roleData["loginServerId"] = Singleton<LoginMode>.Instance.serverId;
                roleData["serverName"] = Singleton<LoginMode>.Instance.serverName;
                roleData["gold"] = (double)MeVo.instance.gold;
                roleData["guildName"] = MeVo.instance.guildName;
                // This address is a fixed string sent along with the role fields.
                roleData["binduserNoticeUrl"] = "http://gateway.example/api/bind_user.php";
                // JsonMapper.ToJson turns the record into one JSON string, and the SDK receives
                // only that string, not the JsonData object.
                Main.MySDKManager.SDKEnterScene(JsonMapper.ToJson(roleData));
            }
            // Sits outside the debug check, so it runs after every call to InitAfterIntoScene,
            // whether or not the SDK report was sent.
            AppNet.main.DoCommitTecentMidInfo();
        }

        //重登游戏时调用
        public void ReConnect()
        {
            // Repeats neither Init nor InitAfterIntoScene; the only thing refreshed here is the
            // PVPPK room list, whereas InitAfterIntoScene calls ReqRoomInfo on the same singleton.
            Singleton<PVPPKControl>.Instance.ReqRoomList();
        }
    }
}
