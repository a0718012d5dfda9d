/*
 * Routes an integer guide id to the game screen or action it stands for, so callers can reach a
 * feature from a single number. The public constants are those ids, and several are also reused as
 * panel, tab, table or navigation keys that the case bodies pass on to other views.
 * openByUIGuideID first looks the id up in the SysGuideLimitVo table. A row with a positive
 * start_npc sends the player walking to that NPC and closes all views instead of opening anything.
 * Otherwise, or when openByUIGuideID2 is called directly, one switch picks the view, tab or
 * request for the id, and some cases first check player or mode state.
 */
using System;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.BlackMarket;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.GuildRift;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.Love;
using com.game.module.Love;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
using Assets.Scripts.com.game.module.RecycleShop;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Shop;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.ZiFu;
using Com.Game.Module.Activity;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using Com.Game.Module.Boss;
using Com.Game.Module.Breakfast;
using Com.Game.Module.Camp;
using Com.Game.Module.Chat;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Closet;
using Com.Game.Module.Copy;
using Com.Game.Module.Dancer;
using Com.Game.Module.DaysGift;
using Com.Game.Module.Elf;
using Com.Game.Module.Exchange;
using Com.Game.Module.Exploration;
using Com.Game.Module.Friend;
using Com.Game.Module.GoodsLimitsShop;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Guild;
using Com.Game.Module.LimitTimeChallenge;
using Com.Game.Module.LordTreasure;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.OffHook;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.RechangeAdd;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TopList;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using Com.Game.Module.ZeroGift;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.BraveDuel;
using com.game.module.ChangeName;
using com.game.module.Chapter;
using com.game.module.Community;
using com.game.module.Constellation;
using com.game.module.Convoy;
using com.game.module.CrossTeamDuel;
using com.game.module.ElfAdventure;
using com.game.module.Experience;
using com.game.module.FightAwake;
using com.game.module.FoodShop;
using com.game.module.GiftSevenDay;
using com.game.module.giftlottery;
using com.game.module.GitCornucopia;
using com.game.module.GodTree;
using com.game.module.GuildBattle;
using com.game.module.GuildSlay;
using com.game.module.InvestPlan;
using com.game.module.IWantStrong;
using com.game.module.JobDuel;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.muse;
using com.game.module.Party;
using com.game.module.PrimordialSpirit;
using com.game.module.Prison;
using com.game.module.PVPLd;
using com.game.module.PVPPK;
using com.game.module.RedPacketReplay;
using com.game.module.ResourceDomain;
using com.game.module.ResourceFight;
using com.game.module.ShenBing;
using com.game.module.ShenMoDian;
using com.game.module.siege;
using com.game.module.SkillViewNew;
using com.game.module.SoulStar;
using com.game.module.Spellbook;
using com.game.module.StarMaze;
using com.game.module.StarWar;
using com.game.module.StateLevel;
using com.game.module.StormDay;
using com.game.module.Store;
using com.game.module.surpriseChest;
using com.game.module.SurviveDungeon;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.module.TwelveHolyWar;
using com.game.module.Warehouse;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Fortunecat = com.game.module.Fortunecat;

namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Holds only constants and static methods and keeps no state of its own, so each result
    /// depends on the singletons and table data the case bodies read at call time.
    /// </summary>
    public class UIGuideConst
    {
        /// <summary>
        /// Ids are neither contiguous nor listed in numeric order (30 sits after 22, 176 after 127,
        /// 501 among the 200s). What matters is that each value matches the id used for the
        /// SysGuideLimitVo lookup and the case label in openByUIGuideID2.
        /// </summary>
        public const int UI_GUIDE_GOODS = 1;
        public const int UI_GUIDE_EQUIP = 2;
        public const int UI_GUIDE_TRUMP_MAIN = 4;
        public const int UI_GUIDE_LEVEL_INFO = 5;
        public const int UI_GUIDE_SPIRIT = 6;
        public const int UI_GUIDE_GUILD = 7;
        public const int UI_GUIDE_SETTING = 9;
        public const int UI_GUIDE_VIP = 10;
        public const int UI_GUIDE_SHOP = 11;
        public const int UI_GUIDE_NORMAL_COPY = 12;
        public const int UI_GUIDE_ELITE_COPY = 13;
        public const int UI_GUIDE_RANK = 14;
        public const int UI_GUIDE_LOGIN_AWARD = 15;
        public const int UI_GUIDE_SIGN = 16;
        public const int UI_GUIDE_MAIL = 17;
        public const int UI_GUIDE_ARENA = 18;
        public const int UI_GUIDE_CLIMB_TOWER = 19;
        public const int UI_GUIDE_ADVENTURE = 20;
        public const int UI_GUIDE_GOLD_BOX = 21;
        public const int UI_GUIDE_FABAO_EXP = 22;

        /// <summary>
        /// The hard copy id opens the same UI_JUQINGFUBEN navigation as the normal and elite copy
        /// ids; the three differ only in the CopyType they pass.
        /// </summary>
        public const int UI_GUIDE_DIFFICULT_COPY = 30;

        public const int UI_GUIDE_WELFARE_MORE = 23;
        public const int UI_GUIDE_DAILY_WELFARE = 24;
        public const int UI_GUIDE_DIALY_ACTIVITY = 25;
        public const int UI_GUIDE_BUY_ENERGY = 26; //购买体力
        /// <summary>
        /// The seven numbered medicine ids run from 31 to 37, and their cases select MedicineView
        /// type id minus 31: 31 selects 0, 34 selects 3, 37 selects 6. Inserting a value inside
        /// this range would break that arithmetic between ids and types.
        /// </summary>
        public const int UI_GUIDE_MEDICINE_1 = 31; //生命神药
        public const int UI_GUIDE_MEDICINE_2 = 32; //战斗神药
        public const int UI_GUIDE_MEDICINE_3 = 33; //神速神药
        public const int UI_GUIDE_MEDICINE_4 = 34; //命中神药
        public const int UI_GUIDE_MEDICINE_5 = 35; //闪避神药
        public const int UI_GUIDE_MEDICINE_6 = 36; //防御神药
        public const int UI_GUIDE_MEDICINE_7 = 37; //破击神药
        public const int UI_GUIDE_EXPLORATION = 40;//探险
        public const int UI_GUIDE_CHONZHI = 41;//充值  商场-充值中心
        public const int UI_GUIDE_SHANGCHENG_ITEM = 42;//商城-物品
        public const int UI_GUIDE_SHOUCHONG = 43; //首充礼包
        public const int UI_GUIDE_TOUZIJIHUA = 44; //投资计划
        public const int UI_GUIDE_WORLDBOSS = 45; //世界boss
        public const int UI_GUIDE_SHANGCHENG_LIMIT = 46; //商城限购
        public const int UI_GUIDE_GUARD_SHENGZONG = 47; //护法神宗
        public const int UI_GUIDE_QUIZ = 49; //答题
        public const int UI_GUIDE_GEM = 52; //宝石镶嵌
        public const int UI_GUIDE_WUXINGSHILIAN = 53; //五行试练
        public const int UI_GUIDE_POLISH = 54; //强化打磨
        public const int UI_GUIDE_FUWEN_HECHENG = 55; //符文合成
        public const int UI_GUIDE_GROW_TASK = 58; //成长任务
        public const int UI_GUIDE_EXPERIENCE = 60;//本服冲榜

        public const int UI_GUIDE_PVPDUEL = 61; //公会战
        public const int UI_GUIDE_TEAMCOPY = 62;//组队副本

        public const int UI_GUIDE_TianGong = 63;
        public const int UI_GUIDE_GUILD_BOSS = 64;
        public const int UI_GUIDE_WING = 65;
        public const int UI_GUIDE_TITLE = 66;
        public const int UI_GUIDE_COPY_DETAILS = 67;
        public const int UI_GUIDE_POWER = 69;
        public const int UI_GUIDE_TRUMP_RENT = 70;
        public const int UI_GUIDE_GUILD_SKILL = 71;
        public const int UI_GUIDE_SHOP_CONVERSION = 72; //商城兑换界面
        public const int UI_GUIDE_RANK_WEEK = 73; //周榜
        public const int UI_GUIDE_BOSSRANDOM = 74;
        public const int UI_GUIDE_GUILD_BATTLE = 75;

        public const int UI_GUIDE_POWER_1 = 76;
        public const int UI_GUIDE_POWER_2 = 77;
        public const int UI_GUIDE_POWER_3 = 78;
        public const int UI_GUIDE_POWER_4 = 79;
        public const int UI_GUIDE_POWER_5 = 80;
        public const int UI_GUIDE_POWER_6 = 81;
        public const int UI_GUIDE_POWER_7 = 82;
        public const int UI_GUIDE_POWER_8 = 83;
        public const int UI_GUIDE_REDPACKET = 84;
        public const int UI_GUIDE_NPCSHOP = 85;
        public const int UI_GUIDE_CHAT_LABA = 86;  // 聊天小喇叭
        public const int UI_GUIDE_STRONGHOLD = 87;
        public const int UI_GUIDE_CHANGENAME = 88;
        /// <summary>
        /// UI_GUIDE_MARK opens MarkView directly with no tab argument.
        /// </summary>
        public const int UI_GUIDE_MARK = 90; // 印记

        public const int UI_GUIDE_MARK_1 = 91;
        public const int UI_GUIDE_MARK_2 = 92;
        public const int UI_GUIDE_MARK_3 = 93;
        public const int UI_GUIDE_MARK_4 = 94;
        public const int UI_GUIDE_MARK_5 = 95;
        public const int UI_GUIDE_MARK_6 = 96;

        public const int UI_GUIDE_ACT_EXCHANGE = 97; // 兑换

        public const int UI_FLOWERLOG = 98;

        public const int UI_GUIDE_DALUANDOU = 99;

        public const int UI_GUIDE_TRUMP_MARK = 100;  // 印记

        public const int UI_GUIDE_TRUMP_MARK_1 = 101;
        public const int UI_GUIDE_TRUMP_MARK_2 = 102;
        public const int UI_GUIDE_TRUMP_MARK_3 = 103;
        public const int UI_GUIDE_TRUMP_MARK_4 = 104;
        public const int UI_GUIDE_TRUMP_MARK_5 = 105;
        public const int UI_GUIDE_TRUMP_MARK_6 = 106;

        public const int UI_GUIDE_STRONGER = 107;
        public const int UI_GUIDE_ZIFU = 108;
        public const int UI_GUIDE_ZIFU_ATTACK = 119;
        public const int UI_GUIDE_ZIFU_LOG = 120;

        public const int UI_GUIDE_MARRY_PROPOSE = 110;
        public const int UI_GUIDE_MARRY_ORDERROOM = 111;
        public const int UI_GUIDE_MARRY_SHOW_WEDDING = 112;
        public const int UI_GUIDE_INTIMATE = 113;
        public const int UI_GUIDE_Guard = 114;//侍卫
        public const int UI_GUIDE_MARRY_READY = 115;// 挂机婚礼

        /// <summary>
        /// The case for this id calls MarryControl.SprinkleCandy instead of opening a view itself.
        /// </summary>
        public const int UI_SPRINKLECANDY = 116; //撒喜糖界面


        public const int UI_GUIDE_WILDBOSS = 117; //野外boss
        public const int UI_GUIDE_RECYCLEGOODS = 118; //回收界面


        public const int UI_SHEN_MO_DIAN = 121; //神魔典

        public const int UI_KING_WAR = 122; //战神王座

        public const int UI_GUIDE_REFINE = 124; //宝宝觉醒
        public const int UI_GUIDE_MOUNT = 125; //坐骑界面
        public const int UI_GUIDE_REBORN = 126; //转生
        public const int UI_GUIDE_IDENTIFY = 127; //鉴定
        public const int UI_GUIDE_IDENTIFY_AGAIN = 176;// 鉴定-宠物资质
        public const int UI_SHOW_MARRY_RING = 229; //婚戒升级
        /// <summary>
        /// 显示角色属性界面
        /// </summary>
        public const int UI_SHOW_PROPERTY = 998;
        /// <summary>
        /// UI_SHOW_PROPERTY (998), declared just above, opens RoleView with no subview. The other
        /// RoleView cases call a named Open method for a specific page.
        /// </summary>
        public const int UI_SHOW_FIVEPRO = 999;

        /// <summary>
        /// This is not used as a guide id in the switch. The UI_NEEDLEVELUP case passes this value
        /// (10000) to NeedLevelUpPanel.ShowPanel instead of its own id 318.
        /// </summary>
        public const int UI_TaskTypeBase = 10000;

        /// <summary>
        /// This shares the value 225 with UI_GEM_CUTTING. Code comparing an id against either name
        /// matches both, and one switch can carry only one of them as a case label.
        /// </summary>
        public const int UI_PET_SKILL_LEARN = 128;//宠物技能书的id
        public const int UI_PET_REBIRTH_LEARN = 225;//宠物重生技能书的id
        /// <summary>
        /// Its case calls BlackMarketView.Show rather than OpenView, which the other cases use.
        /// </summary>
        public const int UI_MLACK_MARKET = 129;
        public const int UI_GUILD_GIFT_BOX = 130;
        public const int UI_GUILD_SALARY = 131; // 契约工资
        public const int UI_GUILD_DEPOT = 132; // 契约金库
        public const int UI_CLOSET_HUANHUA = 133;//部落幻化界面
        public const int UI_CLOSET_QIANGHUA = 134;//部落强化界面
        public const int UI_CLOSET_FUMO = 135;//部落附魔界面
        public const int UI_DAILY_DUNGEON_EXP = 136;//离岛圣殿
        public const int UI_DAILY_DUNGEON_GOLD = 137;//暗黑遗迹
        public const int UI_GUILD_ROBBER = 138;//宝地争夺
        public const int UI_GUILD_QIFU = 139;//神恩之力
        /// <summary>
        /// The UI_GUIDE_GOLD_BOX case passes this value to CommonMode.OpenPanel as the panel id, so
        /// changing 140 changes which panel the gold box guide opens.
        /// </summary>
        public const int UI_FAST_BUY = 140;//速购窗口
        public const int UI_SILK_ROAD = 141;//丝绸之路
        public const int UI_GUILD_CONSTELLATION = 142; // 契约星图
        /// <summary>
        /// UI_SHOP (155) opens ShopView. UI_GUIDE_SHOP (11) opens LuckDrawView, so the two
        /// shop-like ids lead to different screens.
        /// </summary>
        public const int UI_SHOP = 155; // 打开商店界面
        public const int UI_STAR_MAZE_CHALLENGE = 156;//星界迷宫挑战界面
        public const int UI_STAR_MAZE_EXCHANGE = 157;//星界迷宫兑换界面
        public const int UI_STAR_MAZE_CHALLENGE_MMO = 158;// 挑战打开星界迷宫界面
        public const int UI_TIAO_ZHAN_NPC = 159;
        public const int UI_TIAO_ZHAN_NPC_HELP = 160;
        public const int UI_GODNESS_LIGHT = 161;
        public const int UI_GUIDE_SKILL_NORMAl = 162; // 培养技能
        public const int UI_GUIDE_SKILL_REFINE = 163; // 技能升级
        public const int UI_GUIDE_SKILL_PET = 164; // 技能学习
        public const int UI_GUIDE_MARRY_LIFE = 165; // 婚后生活
        public const int UI_PARTED_LOVE = 166; // parted情侣界面
        public const int UI_TASKVIEW_TAKEN = 167; // 已接任务
        public const int UI_TASKVIEW_CAN_TAKE = 168; // 可接任务
        public const int UI_DIVINATION = 170; // 占卜界面
        public const int UI_RESOURCE_FIGHT = 171; // 资源战
        public const int UI_WINGGETVIEW_FASHION = 172; // 时装界面 - 翅膀
        public const int UI_GUILD_ROBBER_TEAM = 173; // 契约抢夺 - 组队
        public const int UI_TREASURE_ROB = 174; // 宝藏战 - 宝藏抢夺
        public const int UI_WAREHOUSE = 175; // 密室宝库
        public const int UI_SOUL = 177; // 灵魂
        public const int UI_CRYSTAL = 178; // 水晶
        public const int UI_SKY_DROP_ITEM = 179; // 天降宝物

        public const int UI_SOUL_ITEM_OPEN = 207;    // 魔灵-技能册开孔

        public const int UI_FAME = 180; // 名望界面
        /// <summary>
        /// The convoy id opens ConvoyView. The convoy submit id below is declared with its own
        /// value but goes through the switch separately.
        /// </summary>
        public const int UI_CONVOY = 181; // 运送
        public const int AUCTION_BUY_LIMIT = 182; // 竞拍 - 购物限制
        public const int UI_PVPPK = 183; // 行会 - PK
        public const int UI_CONVOY_SUBMIT = 184; // 提交运送货物
        public const int UI_BOSSBOOK = 185; // Boss图鉴
        public const int UI_Equip_ZhuanXi = 187;    //装备转玺界面
        public const int UI_Equip_ZhuanZhi = 224;   //装备转职界面
        public const int UI_MTASK = 188;   //魔界任务
        public const int UI_REDTOWER = 189;   //红尘之塔
        public const int UI_Fetter = 190;   //羁绊
        public const int UI_RESOURCE_DOMAIN = 191;   //资源域
        public const int UI_RED_PACKET_REPLAY_ENTER = 196;   //红包重现首页
        public const int UI_RED_PACKET_REPLAY_ROOM = 197;   //红包重现房间
        public const int UI_XYLP = 198;    //幸运转盘
        public const int UI_PAIMAI_XY = 199;    //摆摊行业
        public const int UI_FRIEND = 200; // 好友
        public const int UI_SHOP_JJC = 201; // 商城 竞技场
        public const int UI_SHOP_RY = 202; // 商城 荣耀
        public const int UI_SHOP_MJ = 203; // 商城 秘境
        public const int UI_SHOP_JZ = 204; // 商城 军资
        public const int UI_SHOP_HY = 205; // 商城 婚姻 
        /// <summary>
        /// UI_MAARRY_COPR and UI_LOVE_COPY both equal 206. openByUIGuideID2 labels its case with
        /// UI_MAARRY_COPR, so passing UI_LOVE_COPY reaches that same branch, and a second case
        /// label for 206 would not compile.
        /// </summary>
        public const int UI_MAARRY_COPR = 206; // 婚姻 - 副本
        public const int UI_SHOP_CTD = 222; // 商城 巅峰
        public const int UI_LOVE_COPY = 206; // 恋爱副本
        public const int UI_GUILD_ANIMAL = 215; // 部落寻兽
        public const int UI_GUIDE_MPAK = 216; // 变强攻略
        public const int UI_CLOSET_INFUSE = 218; // 灌注
        public const int UI_GUIDE_PET_EQUIP = 217; //法宝装备
        public const int UI_GUIDE_CROSS_TEAM_DUEL = 219; // 跨服组队竞技场
        public const int UI_SURVIVE_COPY = 220; // 生存试炼
        public const int UI_WING_AWAKEN = 223; // 翅膀 - 觉醒
        public const int UI_GEM_CUTTING = 225; // 神坛
        public const int UI_GUIDE_ACHIEVEMENT = 226; // 成就
        public const int UI_GUIDE_RING = 227; // 变强 - 婚戒

        public const int UI_CONSTELLATION = 228; // 契约 - 星图
        /// <summary>
        /// The brave duel value 276 sits among the 220s in this list, but it is matched by value
        /// like any other id.
        /// </summary>
        public const int UI_BRAVE_DUEL = 276; // 勇者通天塔
        public const int UI_GUIDE_PARTY = 230; // 拜堂
        public const int UI_ShenBing = 231;    //神兵选择界面
        public const int UI_HUANLING = 234;    //幻灵界面
        public const int UI_TRUMP_LIST_VIEW = 235; //法宝ListView
        public const int UI_EQUIPSETVIEW = 265; //装备方案
        public const int UI_GUILD_SLAY = 241; // 部落斩杀
        public const int UI_MEDICINE_PURIFY = 243;

        /// <summary>
        /// UI_SYNTHESIS (501) selects IdentifyMainView's synthesis tab. It is not a navigation key
        /// for any other view.
        /// </summary>
        public const int UI_SYNTHESIS = 501;    //合成界面

        public const int UI_STAR_WAR = 279; // 星之战
        /// <summary>
        /// This is both a guide id and the navigation key that the normal, elite, hard and six
        /// material cases pass to CopyMainView. Changing its value moves all of those entries
        /// together.
        /// </summary>
        public const int UI_JUQINGFUBEN = 280; //主线副本
        /// <summary>
        /// This is also the SysDailyActivityVo row id that the UI_TEAMDUNGEON and UI_TEAM cases
        /// read to get the team map. The first entry of that row's map array seeds CreateTeam or
        /// TeamView.
        /// </summary>
        public const int UI_TEAMDUNGEON = 281; // 组队副本
        public const int UI_TEAM = 282; // 队伍
        public const int UI_GUILD_RED_PACKET = 283; //部落红包
        public const int UI_GUILD_PRISON = 284; //监狱信息
        public const int UI_GUILD_PRISON_MESSAGE = 285; //监狱留言信息
        public const int UI_GIFT_SEVENDAY = 286; // 七日礼
        public const int UI_GUIDE_MOUNT_ADVANCE = 287; // 坐骑进阶
        public const int UI_LOVEFAITH = 288; // 信仰值
        public const int UI_LOVESKILL = 289; // 婚后技能
        public const int UI_LOVETASK = 290; // 婚后任务
        /// <summary>
        /// Its case passes 0 to DungeonBossView, not this id.
        /// </summary>
        public const int UI_GUIDE_RAND_EVEL = 296;  //千分之一
        public const int UI_DOWNLOAD = 292;  //下载
        public const int UI_GUILD_CAMP = 293; // 新阵营战
        public const int UI_GUILD_CAMP_ACTION = 294; // 新阵营战 - 行动
        public const int UI_GUILD_CAMP_RANK = 295; // 新阵营战 - 排行榜
        public const int UI_GUILD_CAMP_FOOD = 297; // 新阵营战 - 粮草 - 采购
        public const int UI_HOOK = 298; // 定时器
        public const int UI_GUILD_CAMP_SELECT = 299; // 新公会开服选择 - 领取物品
        public const int UI_GUILD_DURABLE = 300; // 装备耐久度弹出界面
        public const int UI_GUILD_CAMP_WAR = 301; // 新公会攻防战
        public const int UI_GUILD_FULIDUO = 302; // 幸运鉴宝
        public const int UI_GUILD_CHONGZHIHUODONG = 303; // 部落充值活动
        public const int UI_GUILD_SIEGEVIEW = 304; // 兽人活动界面
        public const int UI_GUILD_SIEGEREADYVIEW = 305; // 攻防战备战界面
        public const int UI_GUILD_CAMP_CHANGE = 306; // 转换阵营
        public const int UI_GUILD_MUSE = 307; // 部落缪斯
        public const int UI_GUILD_ELF = 308; // 神秘商店 - 精灵砸蛋
        public const int UI_GUILD_EXCHANGE = 309; // 神秘商店 - 水晶兑换
        public const int UI_GUILD_CORNUCOPIA = 310; // 领取桶
        public const int UI_HUNDREDGIFT = 311; // 百服礼包
        public const int UI_GUILD_RECHARGE = 312; // 部落桶充值
        public const int UI_GUILD_SEVENDAY = 313; // 7日活动
        public const int UI_GUILD_FINDBACK = 314; // 部落找回活动
        public const int UI_CHAPTER= 315;      // 篇章活动
        /// <summary>
        /// UI_DRAGONSPIRIT and UI_DragibVien open the same RoleView dragon spirit page. They differ
        /// only in the OpenId they set on DragonSpiritMode first: 1 for this id and 2 for
        /// UI_DragibVien.
        /// </summary>
        public const int UI_DRAGONSPIRIT = 316;    //龙灵
        public const int UI_SURPRISECHEST = 317;   //惊喜宝箱
        public const int UI_NEEDLEVELUP = 318;   //需要等级提升
        public const int UI_LEVELINGPLACE = 319;   //如何升级
        public const int UI_CAMP_WAR = 320;   //阵营战
        public const int UI_TREASUREBAG = 321;    //组队宝箱
        public const int UI_RECHANGEADD = 322;    //充值返还弹窗
        public const int UI_GODSTONE = 323;    //获取神石入口
        public const int UI_LOVERING = 324;    //情人节活动活动
        public const int UI_HALIDOM = 325;    //神圣坛入口
        public const int UI_OPEN_SERVER_ACTIVITY = 326;    //开服活动
        public const int UI_GodTree = 327;    //神树商店
        public const int UI_TaoBaoJiFen = 328;    //淘宝积分
        public const int UI_DianFengConvert = 329;    //巅峰兑换入口
        public const int UI_CampConvert = 330;    //神秘商店兑换入口

        public const int UI_LordTreasure = 331;    // 领主的宝物玩法入口
        public const int UI_COMMUNITY = 332;     // 社区活动
        public const int UI_DANCER = 333;     // 舞者
        public const int UI_MARRYSEEKVIEW = 334;     // 订婚
        public const int UI_GIFTLOTTERY = 335;     // 礼金抽奖
        public const int UI_SPELLBOOK = 336;     // 咒文书
        public const int UI_CHANGE_ELEMENT = 337;     // 转变元素类型
        public const int UI_LIMITTIMECHALLENGE = 338; // 限时挑战
        public const int UI_CAMPBACKYARD = 339;  // 后花园
        public const int UI_MARRYCOURSE = 340;   //恋爱历程
        public const int UI_LOVEPROPOSE = 341;   //情人告白
        public const int UI_TREASURE = 342;   //公会宝库
        public const int UI_COPYMAIN = 343;   //副本选择入口
        public const int UI_HOLIDAY_CELEBRATIONS = 344;   //节日庆典
        public const int UI_MOUNT_EVOLVE = 345;   //坐骑进阶
        public const int UI_MOUNT_TRAIN = 346;    //坐骑培养
        public const int UI_TRUMP_EVOLVE = 347;    //向导进阶
        public const int UI_TRUMP_TRAIN = 348;    //向导培养
        public const int UI_GOODSLIMITSSHOP = 349;   //英雄商店
        public const int UI_GUIDE_DAYS_GIFT_VIEW = 350; // 每日礼包
        public const int UI_GUILD_CAMP_2048 = 351; // 2048
        public const int UI_DragibVien = 352; // 龙灵薇恩
        public const int UI_GUIDE_GUILDSHOP = 353; // 部落商店
        public const int UI_ELFADVENTURE = 354; // 成长营
        public const int UI_MUSE_SPECIAL = 355; // 缪斯详情
        public const int UI_STORM_DAT = 356; // 风暴之日
        public const int UI_INVESTPLAN = 357; // 投资计划
        public const int UI_MONTH_CARD = 358; // 月度卡
        public const int UI_LOVERTOPLIST = 359; // 恋人排行榜
        public const int UI_ZEROGIFT = 360; // 零元礼包
        public const int UI_ADDFRIEND = 361; // 加好友
        public const int UI_EQUIPCOMPOSE = 362; // 装备合成
        public const int UI_VIPSUP = 363; // 补偿领取
        public const int UI_HELL_BOSS = 364; // 魔界boss
        public const int UI_FORGING = 365; // 锻造
        public const int UI_ROLEREBIRTH = 366; // 转生
        public const int UI_SOUL_STAR = 367; // 星象
        public const int UI_SOUL_REFINE = 368; // 命格提纯
        public const int UI_SOUL_STREN = 369; // 命格强化
        public const int UI_SOUL_FUMO = 370; // 命格附魔
        public const int UI_SOUL_CARVE = 371; // 命格雕刻
        public const int UI_MAGIC_LOOP = 372; // 元素环
        public const int UI_Contract= 373;      // 签约
        public const int UI_GUIDE_MEDICINE = 374; // 神药
        public const int UI_GUILD_RIFT = 375; // 契约异变
        /// <summary>
        /// The job duel and job duel bet ids share one case body, and the state of JobDuelMode
        /// picks the view for either. The finals id has its own case.
        /// </summary>
        public const int UI_JOBDUEL = 376; // 职业之战
        public const int UI_JOBDUEL_BET = 377; // 职业之战投注
        public const int UI_JOBDUEL_FINALS = 378; // 职业之战决赛
        public const int UI_BOSSHOME = 380;   // 天界BOSS
        public const int UI_CROSSSERVERBOSS = 381;   // 时空漩涡
        public const int UI_CLOSET_PHOTO = 382; // 表情
        public const int UI_CLOSET_BUBBLES = 383; // 气泡
        public const int UI_REBORN_MASK = 384; // 转生皮肤
        public const int UI_BREAKFAST = 385; // 午安
        public const int UI_TWElVE_HOLY_WAR = 386; // 十二圣战
        public const int UI_MoJingConvert = 387; // 魔晶兑换
        /// <summary>
        /// The two fortune cat ids open the same Fortunecatview with a different SubType.
        /// </summary>
        public const int UI_FORTUNECAT = 388; // 招财猫（钻石）
        public const int UI_FORTUNECAT_GOLD = 389; // 招财猫（元宝）
        public const int UI_IMPRESS = 393; // 要诀
        public const int UI_IMPRESSRESOLVE = 394;// 要诀分解
        public const int UI_ONLINEHOOK = 401; // 在线挂机
        /// <summary>
        /// Each of the six material ids opens the UI_JUQINGFUBEN point view with one CopyPointType.
        /// Adding a material needs a new id here, a matching CopyPointType and a new case.
        /// </summary>
        public const int UI_MATERIAL_MOUNT = 551; // 御兽食材
        public const int UI_MATERIAL_TRUMP = 552; // 向导食材
        public const int UI_MATERIAL_WING = 553; // 天翼食材
        public const int UI_MATERIAL_DANCER = 554; // 天舞者食材
        public const int UI_MATERIAL_SHENBING = 555; // 神兵食材
        public const int UI_MATERIAL_SPELLBOOK = 556; // 咒文书食材


        /// <summary>
        /// Chapter ids map to ChapterView.GuideOpenView(0, id - 2000): 2001 gives 1 and 2005 gives
        /// 5. The switch lists these cases out of numeric order, so check each label against its
        /// number when editing.
        /// </summary>
        public const int UI_CHAPTER_LIANAI = 2001; // 章节 恋爱史
        public const int UI_CHAPTER_MEISHI = 2002; // 章节 美食物语
        public const int UI_CHAPTER_MOZU = 2003; // 章节 末族Rush
        public const int UI_CHAPTER_SHENGWU = 2004; // 章节 圣物之源
        public const int UI_CHAPTER_BAOSHI = 2005;// 章节 大爆炸

        /// <summary>
        /// Entry point for guide links that may first need the player to walk to an NPC. When the
        /// id's SysGuideLimitVo row names a start NPC, the requested view is not opened and
        /// otherData is dropped; only the walk is started. Ids with no row, or with start_npc of
        /// zero, go straight to openByUIGuideID2 with otherData passed through.
        /// </summary>
        public static void openByUIGuideID(int id, object otherData = null)
        {
            // The table is keyed by uint, so the int id is cast. In an unchecked context a
            // negative id wraps, so -1 is looked up as 4294967295.
            SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);
            if (data != null && data.start_npc > 0)
            {
                // While the player is in team-follow state the call returns with no walk, no view
                // and no message, so the guide link has no visible effect.
                if (MeVo.instance.CheckTeamFollowState())
                {
                    return;
                }
                // Half-AI is turned off and the action is set at once to "idel" before MoveToNpc
                // is issued. Keep these two calls ahead of the move so the walk starts from that
                // state.
                MeVo.instance.Controller.AiController.SetHalfAi(false);
                MeVo.instance.Controller.ACTControler.SetImmediately("idel");
                AutoRoad.intance.MoveToNpc(data.start_npc, false);
                // All open views are closed after the move is issued. Nothing in this method
                // reopens the target view afterwards.
                ViewManager.CloseAllView();
            }
            else
            {
                // With no start NPC, otherData goes through unchanged. Any case-specific payload,
                // such as a boxed uint skill id, a copy id or a TaskVo, must come from the caller
                // of openByUIGuideID.
                openByUIGuideID2(id, otherData);
            }
        }

        /// <summary>
        /// Opens the screen for id without the NPC routing step. Each case works through a
        /// singleton's Instance. Most cases open one view; some only send a request or call a mode
        /// method, and several check camp, guild, level or marriage state and show a
        /// LanguageManager message instead. otherData is read only by the three skill cases, the
        /// copy details case, the main copy case and the two NPC challenge cases.
        /// </summary>
        public static void openByUIGuideID2(int id, object otherData = null)
        {
            switch (id)
            {
                case UI_BREAKFAST://午安界面
                    BreakfastView.Instance.OpenView();
                    break;
                case UI_GUIDE_DAYS_GIFT_VIEW: //每日礼包
                    // The daily gift view opens only when OpenLevelLimitManager reports this same
                    // id open; otherwise the case does nothing more. The false argument is passed
                    // as given.
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_DAYS_GIFT_VIEW, false))
                    {
                        DaysGiftView.Instance.OpenView();
                    }
                    break;
                case UI_VIPSUP: //VIP补偿 
                    VIPSupView.Instance.OpenView();
                    break;
                case UI_MATERIAL_MOUNT:  // 御兽食材
                    // Each material case passes UI_JUQINGFUBEN, not its own id, as the navigation
                    // key, so all six land on the main copy navigation with a different point
                    // type.
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN,CopyPointType.Mount);
                    break;
                case UI_MATERIAL_TRUMP:  // 向导食材
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN, CopyPointType.Trump);
                    break;
                case UI_MATERIAL_WING:   // 天翼食材
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN, CopyPointType.Wing);
                    break;
                case UI_MATERIAL_DANCER: // 天舞者食材
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN, CopyPointType.Dancer);
                    break;
                case UI_MATERIAL_SHENBING:// 神兵食材
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN, CopyPointType.Shenbing);
                    break;
                case UI_MATERIAL_SPELLBOOK:// 魔法珠食材
                    CopyMainView.Instance.OpenPointView(UI_JUQINGFUBEN, CopyPointType.SpellBook);
                    break;
                case UI_GUIDE_GUILDSHOP:// 部落商店
                    GuildShopView.Instance.OpenView();
                    break;
                case UI_ELFADVENTURE:   // 成长营
                    // A player whose campGroup is 0 gets the CampMode_300 message instead of the
                    // view. The same camp check guards UI_GUILD_CAMP_WAR and UI_GUILD_CAMP_2048.
                    if (MeVo.instance.campGroup == 0)
                        MessageManager.Show(LanguageManager.GetWord("CampMode_300"));
                    else
                        ElfAdventureView.Instance.OpenView();
                    break;
                case UI_DIVINATION: // 占卜界面
                    DivinationView.Instance.OpenView();
                    break;
                case UI_LOVERING:   // 情人节活动入口
                    // Opens MarryLifeView straight on its ring tab through OpenDetailView, the
                    // same call most marriage ids use with other NAVIGATION_TYPE values.
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Ring);
                    break;
                case UI_DANCER: // 舞者
                    DancerAdvanceView.Instance.OpenView();
                    break;
                case UI_SPELLBOOK: // 咒文书
                    SpellbookView.Instance.OpenView();
                    break;
                case UI_RECHANGEADD: // 充值返还弹窗
                    RechangeAddView.Instance.OpenView();
                    break;
                case UI_NEEDLEVELUP: // 需要等级提升
                    NeedLevelUpPanel.Instance.ShowPanel(UI_TaskTypeBase);
                    break;
                case UI_LEVELINGPLACE: // 如何升级
                    // Passes its own id (319) to ExperienceMode.OpenExperieItem, so the value a
                    // caller used to get here is the value that method receives.
                    ExperienceMode.Instance.OpenExperieItem(UI_LEVELINGPLACE);
                    break;
                case UI_FORTUNECAT: // 招财猫（水晶）
                    {
                        // All views are closed before the cat view opens. Fortunecat here is the
                        // namespace alias declared among the usings, and the two cat cases differ
                        // only in SubType.Diamon or SubType.Gold.
                        ViewManager.CloseAllView();
                        Fortunecat.Fortunecatview.Instance.OpenView(Fortunecat.SubType.Diamon);
                    }
                    break;
                case UI_FORTUNECAT_GOLD: // 招财猫（元宝）
                    {
                        ViewManager.CloseAllView();
                        Fortunecat.Fortunecatview.Instance.OpenView(Fortunecat.SubType.Gold);
                    }
                    break;
                case UI_HOOK:               // 定时器
                    OffHookView.Instance.OpenView();
                    break;
                case UI_SURPRISECHEST:
                    // The view opens first and SurpriseChestMode.GetInfo is called right after it,
                    // in the same call.
                    SurpriseChestView.Instance.OpenView();
                    SurpriseChestMode.Instance.GetInfo();
                    break;
                case UI_MUSE_SPECIAL:   // 缪斯详情
                    // A player whose muse state is None gets the list page, and any other state
                    // opens the Muse page. UI_GUILD_MUSE always opens the Muse page and then calls
                    // RefreshState.
                    if (MuseMode.Instance.GetMeState() == MuseMode.MuseState.None)
                    {
                        MuseView.Instance.OpenView(MuseView.OpenType.List);
                    }
                    else
                    {
                        MuseView.Instance.OpenView(MuseView.OpenType.Muse);
                    }
                    break;
                case UI_CHAPTER:
                    {
                        ChapterView.Instance.OpenView();
                    }
                    break;
                case UI_CHAPTER_MOZU:
                    // MOZU (2003) opens chapter 3 under the id-minus-2000 rule that all five
                    // chapter cases follow. The plain UI_CHAPTER id opens ChapterView without a
                    // chapter.
                    ChapterView.Instance.GuideOpenView(0, 3);
                    break;
                case UI_CHAPTER_MEISHI:
                    ChapterView.Instance.GuideOpenView(0, 2);
                    break;
                case UI_CHAPTER_LIANAI:
                    ChapterView.Instance.GuideOpenView(0, 1);
                    break;
                case UI_CHAPTER_BAOSHI:
                    ChapterView.Instance.GuideOpenView(0, 5);
                    break;
                case UI_CHAPTER_SHENGWU:
                    ChapterView.Instance.GuideOpenView(0, 4);
                    break;
                case UI_HUANLING:
                    // UI_HUANLING and UI_IMPRESS pass their own id to
                    // FightAwakeNewView.OpenViewbyid. UI_IMPRESSRESOLVE makes the same call when
                    // the impress view is closed.
                    FightAwakeNewView.Instance.OpenViewbyid(id);
                    break;
                case UI_IMPRESS:
                    FightAwakeNewView.Instance.OpenViewbyid(id);
                    break;
                case UI_IMPRESSRESOLVE:
                    // If ImpressView is already open, only the resolve checkbox on MainImpressView
                    // is set to true and nothing new is opened. Otherwise the whole view is opened
                    // by this id.
                    if (ImpressView.Instance.IsOpened)
                        MainImpressView.Instance.ckb_ReSolve.value = true;
                    else
                        FightAwakeNewView.Instance.OpenViewbyid(id);
                    break;
                case UI_GUIDE_GOODS:                //物品
                    GoodsView.Instance.OpenView(GoodsMode.BagCategory.Item);
                    break;
                case UI_GUIDE_EQUIP:                //装备
                    // The Alchemy tab is stored on the view before OpenView is called. The gem,
                    // polish, reborn and refine cases follow the same set-then-open order, each
                    // with its own NAVIGATION_TYPE.
                    AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
                    AlchemyView.Instance.OpenView();
                    break;

                case UI_GUIDE_RING:     // 婚戒
                    MarryRingStrengthView.Instance.OpenView();
                    break;

                case UI_GUIDE_MEDICINE:                //神药
                    // Opens the Medicine tab without setting a medicine type, unlike the numbered
                    // medicine cases further down.
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_GEM:                //宝石镶嵌
                    AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Gem;
                    AlchemyView.Instance.OpenView();
                    break;
                case UI_GUIDE_POLISH:       // 强化打磨
                    // When GameConfig.IS_BANSHU is true the case breaks before touching
                    // AlchemyView, so the polish tab is not opened and no message is shown.
                    if (GameConfig.IS_BANSHU == true) break;
                    AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_POLISH;
                    AlchemyView.Instance.OpenView();
                    break;
                case UI_FRIEND:       // 好友
                    FriendView.Instance.OpenView();
                    break;

                case UI_GUIDE_MARK:   // 印记
                    MarkView.Instance.OpenView();
                    break;
                case UI_GUIDE_REBORN: //转生
                    AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REBORN;
                    AlchemyView.Instance.OpenView();
                    break;
                case UI_GUIDE_TRUMP_MAIN:                //向导
                    // TrumpListView's nav is set to allpet before TrumpView opens. UI_TRUMP_EVOLVE
                    // and UI_TRUMP_TRAIN call TrumpView with extra arguments and skip this step.
                    TrumpListView.Instance.SetOpenViewNav(TrumpListViewNav.allpet);
                    TrumpView.Instance.OpenView(false);
                    break;

                case UI_GUIDE_LEVEL_INFO:                //状态等级
                    StateLevelMenuView.Instance.OpenViewStateLevel();
                    break;
                case UI_GUIDE_GUILD:                //契约
                    // A positive guildId opens the guild view. A guildId of 0 or below opens the
                    // join view instead.
                    if (MeVo.instance.guildId > 0)
                        GuildView.Instance.OpenView();
                    else
                        GuildJoinView.Instance.OpenView();
                    break;
                case UI_GUIDE_SKILL_NORMAl:
                    // When present, otherData must be a boxed uint because the (uint) cast here is
                    // an unboxing conversion. A boxed int such as 5 throws InvalidCastException,
                    // while a boxed 5u passes, and null becomes 0. The pet and refine skill cases
                    // below share this rule.
                    SkillNewView.Instance.OpenView(SkillViewType.Normal,otherData!=null? (uint)otherData:0);
                    break;
                case UI_GUIDE_SKILL_PET:
                    SkillNewView.Instance.OpenView(SkillViewType.Pet, otherData != null ? (uint)otherData : 0);
                    break;
                case UI_GUIDE_SKILL_REFINE:
                    SkillNewView.Instance.OpenView(SkillViewType.Refine, otherData != null ? (uint)otherData : 0);
                    break;
                case UI_GUIDE_SETTING:              //设置
                    SystemSettingView.Instance.OpenView();
                    break;
                case UI_GUIDE_VIP:                  //VIP
                    VIPView.Instance.OpenView();
                    break;
                case UI_GUIDE_SHOP:                 //商城
                    // The shop guide id opens LuckDrawView, not ShopView. UI_SHOP (155) is the id
                    // that opens ShopView.
                    LuckDrawView.Instance.OpenView();
                    break;
                case UI_GUIDE_NORMAL_COPY: //引导[《西游》《爆炸》《聚妖台》]主线副本
                    // The normal, elite and hard copy ids open the same UI_JUQINGFUBEN navigation
                    // and differ only in CopyType.
                    CopyMainView.Instance.OpenNavView(UI_JUQINGFUBEN, CopyType.Common);
                    break;
                case UI_GUIDE_ELITE_COPY:  // 精英副本
                    CopyMainView.Instance.OpenNavView(UI_JUQINGFUBEN, CopyType.Elite);
                    break;
                case UI_GUIDE_DIFFICULT_COPY:  // 困难副本
                    CopyMainView.Instance.OpenNavView(UI_JUQINGFUBEN, CopyType.Hard);
                    break;
                case UI_JUQINGFUBEN:  // 主线副本
                    CopyMainView.Instance.OpenNavView(UI_JUQINGFUBEN, CopyType.Common);
                    // Same as the normal copy case, but it also opens CopyPointView when otherData
                    // is non-null. Only the payload's presence is checked; its value is not read.
                    if (otherData != null)
                    {
                        CopyPointView.Instance.OpenView();
                    }
                    break;
                case UI_GUIDE_COPY_DETAILS:
                    {
                        // Without otherData this case does nothing. Convert.ToUInt32 accepts an
                        // int, a uint or a numeric string, unlike the skill cases' unboxing. A
                        // negative or too large value throws OverflowException, and a non-numeric
                        // string throws FormatException.
                        if (otherData != null)
                            CopyControl.Instance.OpenCopyDetailsView(Convert.ToUInt32(otherData));
                    }
                    break;

                case UI_GOODSLIMITSSHOP:
                    GoodsLimitsShopView.Instance.OpenView();
                    break;

                case UI_GUIDE_RANK:                //排行榜
                    TopListView.Instance.OpenView();
                    break;
                case UI_GUIDE_RANK_WEEK:
                    TopListView.Instance.OpenWeekRank();
                    break;
                case UI_GUIDE_LOGIN_AWARD:          //登录有礼
                    // The login award and sign-in ids both open the same ActivityView with no page
                    // argument.
                    ActivityView.Instance.OpenView();
                    break;
                case UI_GUIDE_SIGN:                 //签到
                    ActivityView.Instance.OpenView();
                    break;
                case UI_GUIDE_MAIL:                 //邮箱
                    MailView.Instance.OpenView();
                    break;
                case UI_GUIDE_ARENA:                //竞技场
                    ArenaView.Instance.OpenArenaMainView();
                    break;
                case UI_GUIDE_CLIMB_TOWER:          //挑战塔
                    ClimbTowerView.Instance.OpenView();
                    break;
                case UI_GUIDE_ADVENTURE:            //探险
                    AdventureView.Instance.OpenView();
                    break;
                case UI_GUIDE_GOLD_BOX:             //金币宝箱
                    // Opens CommonMode's panel by passing UI_FAST_BUY (140) rather than this
                    // case's own id 21.
                    CommonMode.Instance.OpenPanel(UI_FAST_BUY);
                    break;
                case UI_GUIDE_FABAO_EXP:            //向导经验
                    TrumpExpView.Instance.OpenView();
                    break;
                case UI_GUIDE_WELFARE_MORE:         //更多福利
                    break;
                case UI_GUIDE_DIALY_ACTIVITY:       //日常活动
                    // These two call the click handlers of the main HUD views directly, with null
                    // as the argument, instead of opening a view of their own.
                    MainTopRightView.Instance.ActivityOnClick(null);
                    break;
                case UI_GUIDE_BUY_ENERGY:           //购买体力
                    MainTopLeftView.Instance.AddVigourBtnClick(null);
                    break;
                case UI_GUIDE_MEDICINE_1:
                    // Each numbered medicine case sets MedicineView's selected type before
                    // PracticeMainView opens the Medicine tab. Keep that order in any new numbered
                    // case.
                    MedicineView.Instance.setSelectedType(0);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_2:
                    MedicineView.Instance.setSelectedType(1);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_3:
                    MedicineView.Instance.setSelectedType(2);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_4:
                    MedicineView.Instance.setSelectedType(3);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_5:
                    MedicineView.Instance.setSelectedType(4);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_6:
                    MedicineView.Instance.setSelectedType(5);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_7:
                    MedicineView.Instance.setSelectedType(6);
                    PracticeMainView.Instance.OpenView(PracticeViewType.Medicine);
                    break;

                case UI_GUIDE_EXPLORATION:    //探险
                    ExplorationControl.Instance.OpenView();
                    break;
                case UI_GUIDE_CHONZHI:           //打开商城充值部分界面
                    // The pay and first-pay ids go through MallMainView with different OpenType
                    // values. The item, limit and conversion ids use MallShopView with
                    // MallShopType6.
                    MallMainView.Instance.OpenView(MallMainView.OpenType.Pay);
                    break;
                case UI_GUIDE_SHANGCHENG_ITEM:   //打开商城物品界面
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.MallShopType6);
                    break;
                case UI_GUIDE_SHOUCHONG:         //打开首充界面
                    MallMainView.Instance.OpenView(MallMainView.OpenType.FirstPay);
                    break;
                case UI_INVESTPLAN:         //打开投资计划界面
                    InvestPlanNewView.Instance.OpenView();
                    break;
                case UI_GUIDE_WORLDBOSS:         //打开世界boss界面
                    // DungeonBossView receives the case id itself as its argument. The world,
                    // random, wild, hell, home and cross-server boss ids all work this way, while
                    // UI_GUIDE_RAND_EVEL passes 0.
                    DungeonBossView.Instance.OpenView(UI_GUIDE_WORLDBOSS);
                    break;
                case UI_GUIDE_SHANGCHENG_LIMIT:     //打开商城限购界面
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.MallShopType6);
                    break;
                case UI_GUIDE_GUARD_SHENGZONG:   //〈护法神宗〉
                    GuardMainView.Instance.OpenView();
                    break;
                case UI_GUIDE_WUXINGSHILIAN:    //五行试练（无尽试练塔）
                    // The five-element trial id passes its own id as CopyMainView's navigation
                    // key, unlike the story copies, which use UI_JUQINGFUBEN.
                    CopyMainView.Instance.OpenNavView(UI_GUIDE_WUXINGSHILIAN, CopyType.Common);
                    break;
                case UI_GUIDE_TianGong: //天宫
                    break;
                case UI_GUIDE_EXPERIENCE: //体验大陆
                    ExperienceView.Instance.OpenView(ExperienceViewType.RCHD);
                    break;
                case UI_GUIDE_WING://翅膀
                    WingView.Instance.OpenView(WingViewType.Advanced);
                    break;
                case UI_ZEROGIFT://零元礼包
                    ZeroGiftView.Instance.OpenView();
                    break;
                case UI_GUIDE_PVPDUEL: //公会战
                    PVPDuelView.Instance.OpenView();
                    break;
                case UI_GUIDE_TEAMCOPY: //组队副本
                    // TeamCopyMode.EnterSceneOk runs before the navigation view opens with this
                    // case's id. Keep that order if the case changes.
                    TeamCopyMode.Instance.EnterSceneOk();
                    CopyMainView.Instance.OpenNavView(UI_GUIDE_TEAMCOPY, CopyType.Common);
                    break;
                case UI_GUILD_EXCHANGE:    // 水晶兑换
                    // ExchangeView is opened with the fixed arguments 1 and 0, passed as given.
                    ExchangeView.Instance.OpenView(1, 0);
                    break;
                case UI_GUIDE_SHOP_CONVERSION:    // 商城 - 兑换
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShopType6);
                    break;
                case UI_GUIDE_GUILD_SKILL:    // 部落技能
                    GuildSkillView.Instance.OpenView();
                    break;
                case UI_GUIDE_GUILD_BATTLE:   // 公会战
                    // The checks run in order: an open promotion period wins over an ongoing
                    // battle, and when neither flag is set the ranking view opens.
                    if (GuildBattleMode.IsPromotionStart)      // 公会战报名中
                    {
                        GuildBattlePromotionView.Instance.OpenView();
                    }
                    else if (GuildBattleMode.IsOnGuildBattle)  // 公会战开始中
                    {
                        GuildPreBattleView.Instance.OpenView();
                    }
                    else
                    {
                        GuildBattleRankView.Instance.OpenView();  // 公会战排行榜
                    }
                    break;
                case UI_GUIDE_REDPACKET:            //红包界面
                    RedPacketView.Instance.OpenView();
                    break;
                case UI_GUIDE_BOSSRANDOM:   // 不定时boss
                    DungeonBossView.Instance.OpenView(UI_GUIDE_BOSSRANDOM);
                    break;
                case UI_GUIDE_NPCSHOP:            //NPC商店
                    NPCShopView.Instance.OpenView();
                    break;
                case UI_GUIDE_CHAT_LABA:       // 聊天 - 小喇叭
                    ChatView.Instance.OpenLabaChatView();
                    break;
                case UI_GUIDE_CHANGENAME:     // 角色改名
                    ChangeNameControl.Instance.OpenChangeMeNameView();
                    break;
                case UI_GUILD_PRISON:      //部落监狱信息
                    PrisonView.Instance.OpenView();
                    break;
                case UI_GUILD_PRISON_MESSAGE:   //监狱留言板信息
                    PrisonMessageView.Instance.OpenView();
                    break;
                case UI_GUIDE_ACT_EXCHANGE:   // 活动兑换
                    ActExchangeView.Instance.OpenView();
                    break;
                case UI_FLOWERLOG:      // 鲜花记录
                    FlowerLogView.Instance.OpenView();
                    break;
                case UI_GUIDE_DALUANDOU:    // 大乱斗
                    PVPLuanDouView.Instance.OpenView();
                    break;
                case UI_GUIDE_MARRY_PROPOSE:     //求婚
                    // LoveView opens on its Marry page with a fixed Tuple of 1, null, 0 and 0,
                    // passed through as given.
                    LoveView.Instance.OpenView(LoveViewType.Marry, new global::com.game.Public.core.Tuple<byte, string, ulong, byte>(1, null, 0, 0));
                    break;
                case UI_GUIDE_MARRY_ORDERROOM:   //喜宴订单
                    OrderMarryView.Instance.OpenView();
                    break;
                case UI_GUIDE_MARRY_SHOW_WEDDING:   //展示婚礼
                    MarryWeddingsView.Instance.OpenView();
                    break;
                case UI_SPRINKLECANDY: //撒喜糖界面
                    // Unlike most cases, these two call controller or mode methods instead of
                    // opening a view. Whatever appears on screen is left to those methods.
                    MarryControl.Instance.SprinkleCandy();
                    break;
                case UI_GUIDE_MARRY_READY:     //挂机婚礼
                    MarryMode.Instance.OnMarryWeddingClick();
                    break;
                case UI_GUIDE_Guard:     //侍卫
                    RoleView.Instance.OpenSprite();
                    break;
                case UI_GUIDE_ZIFU:             // 基础紫府
                    ZiFuView.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_ATTACK: // 紫府攻城
                    // Opens ZiFuView and then ZiFuAttackView in one call. The plain ZiFu id opens
                    // only the first.
                    ZiFuView.Instance.OpenView();
                    ZiFuAttackView.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_LOG: // 紫府历史
                    ZiFuLogView.Instance.OpenView();
                    break;
                case UI_GUIDE_WILDBOSS:             //野外boss
                    DungeonBossView.Instance.OpenView(UI_GUIDE_WILDBOSS);
                    break;
                case UI_GUIDE_RECYCLEGOODS:         //回收界面
                    RecycleShopView.Instance.OpenView();
                    break;
                case UI_BRAVE_DUEL:  // 勇者通天塔
                    BraveDuelView.Instance.OpenView();
                    break;
                case UI_SHEN_MO_DIAN:   // 神魔典
                    ShenMoDianView.Instance.OpenView();
                    break;
                case UI_GUIDE_REFINE:   // 宝宝觉醒
                    AlchemyView.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
                    AlchemyView.Instance.OpenView();
                    break;
                case UI_GUIDE_MOUNT:    // 御兽
                    MountView.Instance.OpenView();
                    break;
                case UI_GUIDE_IDENTIFY: // 鉴定
                    // Both identify ids are gated by their own open state but open the same view
                    // with type again and 0. The checks can pass or fail separately because they
                    // query different ids.
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_IDENTIFY))
                        IdentifyMainView.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, 0);
                    break;
                case UI_GUIDE_IDENTIFY_AGAIN:  // 资质 - 鉴定
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_IDENTIFY_AGAIN))
                        IdentifyMainView.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, 0);
                    break;
                case UI_Equip_ZhuanXi:
                    // ZhuanXi is gated by its open state before its tab is set. The ZhuanZhi case
                    // below sets its tab and opens with no check.
                    if (OpenLevelLimitManager.CheckOpenState(UI_Equip_ZhuanXi))
                    {
                        IdentifyMainView.Instance.currentClickNavID = IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANXI;
                        IdentifyMainView.Instance.OpenView();
                    }
                    break;
                case UI_Equip_ZhuanZhi:
                    IdentifyMainView.Instance.currentClickNavID = IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANZHI;
                    IdentifyMainView.Instance.OpenView();
                    break;
                case UI_CLOSET_HUANHUA:    // 衣橱 - 幻化
                    // The three closet ids and UI_SOUL all go through RoleView.OpenCloset. UI_SOUL
                    // uses the huanhua subview, the same as UI_CLOSET_HUANHUA.
                    RoleView.Instance.OpenCloset(ClosetSubViewType.huanhua);
                    break;
                case UI_CLOSET_QIANGHUA:   // 衣橱 - 强化
                    RoleView.Instance.OpenCloset(ClosetSubViewType.qianghua);
                    break;
                case UI_CLOSET_FUMO:       // 衣橱 - 附魔
                    RoleView.Instance.OpenCloset(ClosetSubViewType.fumo);
                    break;
                case UI_MLACK_MARKET:       //黑市
                    BlackMarketView.Instance.Show();
                    break;
                case UI_GUILD_GIFT_BOX:     // 公会礼盒
                    GuildGiftView.Instance.OpenView();
                    break;
                case UI_GUILD_SALARY:  // 部落食物补给
                    GuildSalaryView.Instance.OpenView();
                    break;
                case UI_GUILD_DEPOT:  // 部落食物库
                    GuildDepotView.Instance.OpenView();
                    break;
                case UI_GUIDE_STRONGER:   // 我要变强界面
                    IWantStrongView.Instance.OpenView();
                    break;
                case UI_GUILD_QIFU:     // 部落祈福
                    GuildQifuView.Instance.OpenView();
                    break;
                case UI_SILK_ROAD:      // 命运之路
                    // The waiting view is shown before the level check. At or above the lvl in
                    // SysGuideLimitVo row 141, the info request goes out and the waiting view is
                    // left open. Below that level the waiting view is closed again and
                    // UIGuideConst_500 is shown. For example, with lvl 30 a level-29 player gets
                    // the message and a level-30 player sends the request.
                    WaitingView.Instance.OpenView(true);
                    if (MeVo.instance.Level >= 
                        BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(UI_SILK_ROAD).lvl)
                    {
                        // Requests info for the player's own Id with a second argument of 1,
                        // passed as given.
                        SilkRoadControl.Instance.GetInfo(MeVo.instance.Id, 1);
                    }
                    else
                    {
                        WaitingView.Instance.CloseView();
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_500"));
                    }
                    break;
                case UI_SHOP:       // 打开商店界面
                    ShopView.Instance.OpenView();
                    break;
                case UI_DAILY_DUNGEON_EXP:  // 离岛圣殿
                    // The exp dungeon opens through CopyMainView with its own id as the navigation
                    // key. The gold dungeon uses DailyDungeonEnterGoldView.Open with its own id.
                    CopyMainView.Instance.OpenNavView(UI_DAILY_DUNGEON_EXP, CopyType.Common);
                    break;
                case UI_DAILY_DUNGEON_GOLD: // 暗黑遗迹
                    DailyDungeonEnterGoldView.Instance.Open(UI_DAILY_DUNGEON_GOLD);
                    break;
                case UI_GUILD_CONSTELLATION:       // 契约
                    ConstellationView.Instance.OpenView();
                    break;
                case UI_STAR_MAZE_CHALLENGE_MMO:       //  集星之旅
                    // The MMO entry sends the enter request with no item check, unlike
                    // UI_STAR_MAZE_CHALLENGE below.
                    StarMazeControl.Instance.ReqStarMazeEnter();
                    break;
                case UI_STAR_MAZE_CHALLENGE:       // 星界迷宫挑战界面
                    // Enters only if GoodsMode.CountDic has the key 100296; otherwise the get-item
                    // guide opens for that same id. ContainsKey tests whether the key is present,
                    // not the count stored under it.
                    if (GoodsMode.Instance.CountDic.ContainsKey(100296u))
                    {
                        StarMazeControl.Instance.ReqStarMazeEnter();
                    }
                    else
                    {
                        GoodsGuideToGetView.Instance.OpenTheView(100296u);
                    }
                    break;
                case UI_STAR_MAZE_EXCHANGE:  // 星界迷宫兑换界面
                    StarExchangeView.Instance.OpenView();
                    break;
                case UI_TIAO_ZHAN_NPC:   // 星座指引-挑战NPC
                case UI_TIAO_ZHAN_NPC_HELP: // 星座指引-助战NPC
                    // Both NPC ids share this body. otherData must be a TaskVo: the cast throws
                    // InvalidCastException for other types, and a null leaves taskVo null before
                    // TaskId is read. The last argument is true only for the help id (160).
                    TaskVo taskVo = (TaskVo) otherData;
                    MapMode.Instance.FightNpc(MeVo.instance.Id, taskVo.TaskId, id == UI_TIAO_ZHAN_NPC_HELP);
                    break;
                case UI_GODNESS_LIGHT:   // 女神之光
                    GoddessLightView.Instance.OpenView();
                    break;
                case UI_TASKVIEW_TAKEN: // 已接任务
                    TaskView.Instance.OpenView(TaskView.TaskTogView.taken);
                    break;
                case UI_TASKVIEW_CAN_TAKE: // 可接任务
                    TaskView.Instance.OpenView(TaskView.TaskTogView.canTake);
                    break;
                case UI_PARTED_LOVE: // parted情侣界面
                    // Calls LoveMode.SayGoodsBye directly; this case opens no view itself.
                    LoveMode.Instance.SayGoodsBye();
                    break;
                case UI_GUIDE_MARRY_LIFE:
                    MarryLifeView.Instance.OpenView();
                    break;
                case UI_HELL_BOSS: // 魔界挑战boss
                    DungeonBossView.Instance.OpenView(UI_HELL_BOSS);
                    break;
                case UI_RESOURCE_FIGHT: // 资源战
                    // The resource fight and treasure rob cases send info requests through
                    // ResourceFightControl rather than opening a view here.
                    ResourceFightControl.Instance.GetInfo();
                    break;
                case UI_RESOURCE_DOMAIN: // 资源域
                    ResourceDomainView.Instance.OpenView();
                    break;
                case UI_TREASURE_ROB: // 宝藏战-宝藏抢夺
                    ResourceFightControl.Instance.GetTreasureRobInfo();
                    break;
                case UI_WAREHOUSE: // 密室宝库
                    WarehouseView.Instance.OpenView();
                    break;
                case UI_GUIDE_MPAK:     // 变强 - 攻略
                    MPAutomaticKillView.Instance.OpenView();
                    break;
                case UI_GUIDE_CROSS_TEAM_DUEL: // 竞技场 - 组队
                    CrossTeamDuelView.Instance.OpenView();
                    break;
                case UI_SURVIVE_COPY:  // 生存试炼
                    SurviveDungeonEnterView.Instance.OpenView();
                    break;
                case UI_WING_AWAKEN:        // 翅膀 - 觉醒
                    // Opens the same WingView as UI_GUIDE_WING, but with the Awaken type instead
                    // of Advanced.
                    WingView.Instance.OpenView(WingViewType.Awaken);
                    break;
                case UI_GUIDE_ACHIEVEMENT:  // 成就
                    AchievementView.Instance.OpenView();
                    break;
                case UI_GUIDE_PARTY:    // 拜堂
                    PartyView.Instance.OpenView();
                    break;
                case UI_ShenBing:       // 神兵选择界面
                    ShenBingView.Instance.OpenView();
                    break;
                case UI_CONVOY:     // 运送 - (打开契约运送界面)
                    ConvoyView.Instance.OpenView();
                    break;
                case UI_FAME:   // 名望 - 角色界面
                    RoleView.Instance.OpenFame();
                    break;
                case UI_PVPPK:  // 行会 - PK
                    PVPPKMode.Instance.OpenView();
                    break;
                case AUCTION_BUY_LIMIT: // 竞拍 - 购物限制
                    // The auction ids open AuctionView on fixed pages: 1 for the buy-limit id and
                    // 3 for UI_PAIMAI_XY.
                    AuctionView.Instance.OpenView(1);
                    break;
                case UI_SOUL:   // 角色界面 - 灵魂界面
                    RoleView.Instance.OpenCloset(ClosetSubViewType.huanhua);
                    break;
                case UI_CRYSTAL:    // 水晶
                    // CheckShowQuitTips gets a callback that changes to scene 15001. When it
                    // returns true the method returns and the change is left to that callback;
                    // when it returns false the scene is changed at once. Both places hold 15001,
                    // so change them together.
                    if (ExperienceMode.CheckShowQuitTips(() =>
                        {
                            MapMode.Instance.changeScene(15001);
                        }))
                    {
                        return;
                    }
                    MapMode.Instance.changeScene(15001);
                    break;
                case UI_SKY_DROP_ITEM:  // 资源战 - 打开天降宝物
                    // With IsSkyDropItemOpen false, only the UIGuideConst_200 message is shown.
                    // Otherwise TreasureRobView opens with this id and a callback that changes to
                    // scene 10000.
                    if (ResourceFightMode.Instance.IsSkyDropItemOpen)
                    {
                        TreasureRobView.Instance.OpenView(UI_SKY_DROP_ITEM, () =>
                        {
                            MapMode.Instance.changeScene(10000);
                        });
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_200"));
                    }
                    break;
                case UI_BOSSBOOK:   // Boss图鉴
                    BossBookView.Instance.OpenView();
                    break;
                case UI_REDTOWER:   // 红尘之塔
                    RedTowerView.Instance.OpenView();
                    break;
                case UI_RED_PACKET_REPLAY_ENTER:    // 红包重现首页
                    RedPacketReplayEnterView.Instance.OpenView();
                    break;
                case UI_XYLP:    // 幸运转盘
                    GiftLuckyRouletteView.Instance.OpenView();
                    break;
                case UI_PAIMAI_XY:   // 拍卖行业
                    AuctionView.Instance.OpenView(3);
                    break;
                case UI_Contract:   // 签约
                    PracticeMainView.Instance.OpenView(PracticeViewType.Contract);
                    break;
                case UI_SHOP_JJC:   // 商城 - 竞技场
                    // Each shop id opens MallShopView's conversion page with its own StoreType:
                    // JJC uses MallShopType2, JZ MallShopType3, MJ MallShopType4, RY
                    // MallShopType6, HY MallShop8 and CTD MallShop10. RY makes the same call as
                    // UI_GUIDE_SHOP_CONVERSION.
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShopType2);
                    break;
                case UI_SHOP_RY:    // 商城 - 荣耀
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShopType6);
                    break;
                case UI_SHOP_CTD:    // 商城 - 巅峰
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShop10);
                    break;
                case UI_SHOP_MJ:    // 商城 - 秘境
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShopType4);
                    break;
                case UI_SHOP_JZ:    // 商城 - 军资
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShopType3);
                    break;
                case UI_SHOP_HY:    // 商城 - 婚姻
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MallShop8);
                    break;
                case UI_MAARRY_COPR:    // 婚姻 - 副本
                    // When IsSingleDog is true, this case and UI_LOVETASK both go to the
                    // MarryCourse tab. Otherwise this case opens NAV_Copy and UI_LOVETASK opens
                    // NAN_Task.
                    if (MeVo.instance.IsSingleDog)
                        MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_MarryCourse);// 恋爱历程
                    else
                        MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Copy);// 婚后生活
                    break;
                case UI_LOVETASK:  // 婚后任务
                    if (MeVo.instance.IsSingleDog)
                        MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_MarryCourse);// 恋爱历程 
                    else
                        MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAN_Task);// 相恋副本
                    break;
                case UI_SHOW_PROPERTY:
                    RoleView.Instance.OpenView();
                    break;
                case UI_DRAGONSPIRIT:
                    // OpenId is set on DragonSpiritMode before RoleView opens the dragon spirit
                    // page. Reversing the order would open the page before the new OpenId is
                    // stored.
                    DragonSpiritMode.Instance.OpenId = 1;
                    RoleView.Instance.OpenDragonSpirit();
                    break;
                case UI_EQUIPSETVIEW:
                    EquipSetView.Instance.OpenView();
                    break;
                case UI_GUILD_SLAY: // 部落斩杀
                    // A player with guildId 0 gets ExperienceMode_100 instead. Otherwise the slay
                    // view opens first, and ExperienceView is closed afterwards only if it was
                    // open.
                    if (MeVo.instance.guildId == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ExperienceMode_100"));
                    }
                    else
                    {
                        GuildSlayView.Instance.OpenView();
                        if (ExperienceView.Instance.IsOpened)
                        {
                            ExperienceView.Instance.CloseView();
                        }
                    }
                    break;
                case UI_STAR_WAR:   // 星际战
                    StarWarView.Instance.OpenView();
                    break;
                case UI_TEAMDUNGEON:
                    //打开队伍
                    if (ExperienceMode.CheckShowQuitTips(() =>
                        {
                            if (TeamMode.Instance.MyTeamInfo == null)
                            {
                                // With no team, TeamView opens on 0 and a team is created for the
                                // first map of SysDailyActivityVo row 281, which is this case's
                                // own id.
                                SysDailyActivityVo sysDailyActivityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(UI_TEAMDUNGEON);
                                TeamView.Instance.OpenView(0);
                                TeamControl.Instance.CreateTeam(sysDailyActivityVo.map[0]);
                            }
                            else if (TeamMode.Instance.IsLeader() == true)
                            {
                                // A leader whose team map is not 63000 gets an OK/Cancel alert
                                // built from UIGuideConst_600 and the SysMapVo name of map 63000,
                                // and only OK opens TeamView. A leader already on 63000 gets
                                // TeamView at once.
                                if (TeamMode.Instance.MyTeamInfo.mapId != 63000)
                                {
                                    SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(63000);
                                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("UIGuideConst_600"), mapVo.name),
                                                                                      "OK_CANCEL",
                                                                                      delegate ()
                                                                                      {
                                                                                          TeamView.Instance.OpenView(0);
                                                                                      },
                                                                                      NGUIText.Alignment.Automatic);
                                }
                                else
                                {
                                    TeamView.Instance.OpenView(0);
                                }

                            }
                            else
                            {
                                // A team member who is not the leader gets the UIGuideConst_400
                                // message and no view.
                                MessageManager.Show(LanguageManager.GetWord("UIGuideConst_400"));
                            }
                        }))
                    {
                        return;
                    }
                    if (TeamMode.Instance.MyTeamInfo == null)
                    {
                        // Row 281 needs at least one map entry, since map[0] is read directly here
                        // and in the UI_TEAM case.
                        SysDailyActivityVo sysDailyActivityVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(UI_TEAMDUNGEON);
                        TeamView.Instance.OpenView(0);
                        TeamControl.Instance.CreateTeam(sysDailyActivityVo.map[0]);
                    }
                    else if (TeamMode.Instance.IsLeader() == true)
                    {
                        if (TeamMode.Instance.MyTeamInfo.mapId != 63000)
                        {
                            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(63000);
                            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("UIGuideConst_600"), mapVo.name),
                                                                              "OK_CANCEL",
                                                                              delegate ()
                            {
                                TeamView.Instance.OpenView(0);
                            },
                                                                              NGUIText.Alignment.Automatic);
                        }
                        else
                        {
                            TeamView.Instance.OpenView(0);
                        }

                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_400"));
                    }

                    break;
                case UI_TEAM:
                    // Unlike UI_TEAMDUNGEON, this case opens TeamView on the first map of row 281
                    // instead of 0 and creates no team.
                    SysDailyActivityVo teamDungeonSV = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(UI_TEAMDUNGEON);
                    TeamView.Instance.OpenView(teamDungeonSV.map[0]);
                    break;
                case UI_GUILD_RED_PACKET:   // 部落红包
                    GuildRedPacketView.Instance.OpenView();
                    break;
                case UI_GIFT_SEVENDAY:  // 七日礼
                    GiftSevenDayView.Instance.OpenView();
                    break;
                case UI_GUIDE_MOUNT_ADVANCE://坐骑进阶
                    MountView.Instance.OpenView();
                    break;
                case UI_LOVEFAITH://信仰值
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Xinyang);
                    break;
                case UI_LOVESKILL://婚后技能
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_Skill);
                    break;
                case UI_GUIDE_RAND_EVEL:
                    // Passes 0 to DungeonBossView, not the case id as the other boss cases do.
                    DungeonBossView.Instance.OpenView(0);
                    break;
                case UI_GUILD_CAMP_SELECT:  // 部落选择 - 契约领取物品
                    CampSelectView.Instance.OpenView();
                    break;
                case UI_MARRYSEEKVIEW:  //订婚
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_MarrySeek);
                    break;
                case UI_GUILD_CAMP_FOOD://交易市场
                    FoodShopView.Instance.OpenView();
                    break;
                case UI_GUILD_DURABLE://装备耐久度
                    // Runs GoodsMode's durability check; whether a window appears is decided
                    // there.
                    GoodsMode.Instance.CheckDurable();
                    break;
                case UI_GUILD_CAMP_WAR:
                    if (MeVo.instance.campGroup == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("CampMode_300"));
                    }
                    else
                    {
                        CampActionWarView.Instance.OpenView();
                    }
                    break;
                case UI_GUILD_SIEGEREADYVIEW:  // 攻防战备战界面
                case UI_GUILD_SIEGEVIEW://兽人活动
                    // Both siege ids share this body. With no guild the player gets
                    // UIGuideConst_700. With a guild, SiegeMode state 1 or 2 opens the ready view
                    // and any other state opens the siege view, whichever of the two ids was
                    // passed.
                    if (MeVo.instance.guildId == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_700"));
                    }
                    else
                    {
                        if (SiegeMode.Instance.state == 2 ||
                            SiegeMode.Instance.state == 1)
                        {
                            SiegeReadyView.Instance.OpenView();
                        }
                        else
                        {
                            SiegeView.Instance.OpenView();
                        }
                    }
                    break;
                case UI_GUILD_CAMP_CHANGE:
                    CampChangeView.Instance.OpenView();
                    break;
                case UI_GUILD_ELF:
                    ElfView.Instance.OpenElfStore();
                    break;
                case UI_GUILD_MUSE:
                    MuseView.Instance.OpenView(MuseView.OpenType.Muse);
                    MuseMode.Instance.RefreshState();
                    break;
                case UI_SYNTHESIS: // 合成
                    // UI_SYNTHESIS sets IdentifyMainView's synthesis tab before opening, in the
                    // same set-then-open order as the ZhuanXi and ZhuanZhi cases.
                    IdentifyMainView.Instance.currentClickNavID = IdentifyMainView.NAVIGATION_TYPE.NAV_SYNTHESIS;
                    IdentifyMainView.Instance.OpenView();
                    break;
                case UI_GODSTONE:   // 神石入口
                    ExperienceView.Instance.OpenView(ExperienceViewType.Stone);
                    break;              
                case UI_GUILD_CORNUCOPIA:   // 领取桶
                    GitCornucopiaView.Instance.OpenView();
                    break;
                case UI_HUNDREDGIFT: // 百服庆
                    HundredGiftView.Instance.OpenView();
                    break;                
                case UI_GUILD_RECHARGE:  // 部落充值
                    GitRechargeView.Instance.OpenView();
                    break;                
                case UI_GUILD_SEVENDAY: // 七日狂欢    
                    LoginSevenDayView.Instance.OpenView();
                    break;
                case UI_HALIDOM:   // 神圣坛入口
                    RoleView.Instance.OpenHalidom();
                    break;
                case UI_GodTree:   // 神树商店
                    GodTreeView.Instance.OpenView();
                    break;
                case UI_LordTreasure:    // 领主的宝物玩法入口
                    LordTreasureView.Instance.OpenView();
                    break;
                case UI_COMMUNITY:  // 社区
                    // Opens the community view for the player's own Id.
                    CommunityView.Instance.OpenView(MeVo.instance.Id);
                    break;
                case UI_GIFTLOTTERY:    // 礼金抽奖
                    GiftLotteryView.Instance.OpenView();
                    break;    
                case UI_LIMITTIMECHALLENGE:
                    LimitTimeChallengeView.Instance.OpenView();
                    break;
                case UI_MARRYCOURSE:    // 婚后 - 恋爱历程
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_MarryCourse);
                    break;                
                case UI_LOVEPROPOSE:    // 婚后 - 情人告白
                    MarryLifeView.Instance.OpenDetailView(MarryLifeView.NAVIGATION_TYPE.NAV_LovePropose);
                    break;
                case UI_TREASURE:   // 宝库
                    GuildTreasureView.Instance.OpenView();
                    break;                
                case UI_MOUNT_EVOLVE://坐骑进阶
                    // The evolve and train ids pass 2 and their own id to MountView.
                    // UI_GUIDE_MOUNT and UI_GUIDE_MOUNT_ADVANCE call OpenView with no arguments.
                    MountView.Instance.OpenView(2, UI_MOUNT_EVOLVE);
                    break;
                case UI_MOUNT_TRAIN://坐骑培养
                    MountView.Instance.OpenView(2, UI_MOUNT_TRAIN);
                    break;
                case UI_TRUMP_EVOLVE://向导进阶
                    // TrumpView gets false, 2 and the case id, matching the mount evolve and train
                    // pair above.
                    TrumpView.Instance.OpenView(false, 2,UI_TRUMP_EVOLVE);
                    break;
                case UI_TRUMP_TRAIN://向导培养
                    TrumpView.Instance.OpenView(false, 2, UI_TRUMP_TRAIN);
                    break;
                case UI_DragibVien:
                    DragonSpiritMode.Instance.OpenId = 2;
                    RoleView.Instance.OpenDragonSpirit();
                    break;
                case UI_GUILD_CAMP_2048: // 2048
                    if (MeVo.instance.campGroup == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("CampMode_300"));
                    }
                    else
                    {
                        Camp2048View.Instance.OpenView();
                    }
                    break;
                case UI_STORM_DAT:
                    StormDayView.Instance.OpenView();
                    break;
                case UI_ADDFRIEND:
                    // UI_ADDFRIEND opens FriendView with true, while UI_FRIEND calls it with no
                    // argument.
                    FriendView.Instance.OpenView(true);
                    break;
				case UI_EQUIPCOMPOSE:   // 装备合成
					IdentifyMainView.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.compose);
					break;
                case UI_MAGIC_LOOP:
                    PracticeMainView.Instance.OpenView(PracticeViewType.MagicLoop);
                    break;
                case UI_GUILD_RIFT: // 契约异变
                    GuildRiftView.Instance.OpenView();
                    break;
                case UI_JOBDUEL:    // 职业之战
                case UI_JOBDUEL_BET:
                    // Both job duel ids share this branch. Any state above NOT_OPEN, by the enum's
                    // numeric order, opens the bet view; NOT_OPEN or lower opens the main job duel
                    // view.
                    if(JobDuelMode.Instance.state > JobDuelMode.State.NOT_OPEN)
                    {
                        JobDuelBetView.Instance.OpenView();
                    }
                    else
                    {
                        JobDuelView.Instance.OpenView();
                    }
                    break;
                case UI_JOBDUEL_FINALS: // 职业之战 - 决赛
                    JobDueFinalsView.Instance.OpenView();
                    break;
                case UI_BOSSHOME:   // 天界boss
                    DungeonBossView.Instance.OpenView(UI_BOSSHOME);
                    break;
                case UI_SOUL_STAR: // 灵魂-星象
                    // The soul star cases pass their own ids, 367 to 371, as the panel id to
                    // OpenViewByPanelId. Renumbering these constants changes what SoulStarView
                    // receives.
                    SoulStarView.Instance.OpenViewByPanelId(UI_SOUL_STAR);
                    break;
                case UI_SOUL_REFINE:  // 灵魂-命格提纯
                    SoulStarView.Instance.OpenViewByPanelId(UI_SOUL_REFINE);
                    break;
                case UI_SOUL_STREN: // 灵魂-命格强化
                    SoulStarView.Instance.OpenViewByPanelId(UI_SOUL_STREN);
                    break;
                case UI_SOUL_FUMO:   // 灵魂-命格附魔
                    SoulStarView.Instance.OpenViewByPanelId(UI_SOUL_FUMO);
                    break;
                case UI_SOUL_CARVE:  // 灵魂-命格雕刻
                    SoulStarView.Instance.OpenViewByPanelId(UI_SOUL_CARVE);
                    break;
                case UI_CROSSSERVERBOSS: // 时空漩涡
                    DungeonBossView.Instance.OpenView(UI_CROSSSERVERBOSS);
                    break;
                case UI_REBORN_MASK:  // 转生皮肤
                    RoleView.Instance.OpenMask();
                    break;
                case UI_TWElVE_HOLY_WAR:
                    TwelveHolyWarView.Instance.OpenView();
                    break;
                // Ids with no case label end here and nothing happens: no view opens, no message
                // is shown and no request is sent.
                default:
                    break;

            }
        }
    }
}
