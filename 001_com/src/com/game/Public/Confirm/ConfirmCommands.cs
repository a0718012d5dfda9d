/*
 * Gathers string constants grouped by feature under short notes. The class holds no state, only
 * const fields and an empty public constructor. Only the string values and their exact spelling
 * matter to code that compares them.
 */
namespace com.game.Public.Confirm
{
	/// <summary>
	/// const values are copied into each compiled caller, so a changed value takes effect only
	/// where the callers are rebuilt too.
	/// </summary>
	public class ConfirmCommands
	{
		/// <summary>
		/// Most values repeat their field name exactly. The ones that do not are noted below, since
		/// a string comparison sees the value, not the name.
		/// </summary>
		public const string OK_CANCEL = "OK_CANCEL";
		public const string OK = "OK";
		public const string SELECT_ONE = "SELECT_ONE";
		public const string DEAD = "DEAD";
		public const string BUY_VIGOUR = "BUY_VIGOUR";
		public const string BUY_TRUMP_SKILLPOINT = "BUY_TRUMP_SKILLPOINT";
		public const string DAMIN_SD = "DAMIN_SD";
		public const string RESET_COPY_COUNT = "RESET_COPY_COUNT";
		public const string STROE_REFRESH = "STROE_REFRESH";
		public const string CONNECT_SERVER_ERROR = "CONNECT_SERVER_ERROR";//断开连接或者主动退出时处理连接异常（防止退出卡死）
		public const string WantedTaskRefresh = "WantedTaskRefresh";
        public const string Polish = "Polish";
        public const string Flower_send_by_diam = "Flower_send_by_diam";
        public const string Power_Up = "Power_Up";
        public const string Equip_Destory = "Equip_Destory";
        public const string Mark_Recycle = "Mark_Recycle";
        public const string RedPacket = "RedPacket";
        public const string BuyMountEvolutionGoods = "BuyMountEvolutionGoods";
        /// <summary>
        /// The value is the lower camel case "guardActive", unlike the upper-case name.
        /// </summary>
        public const string GUARD_ACTIVE = "guardActive";
        public const string Fireworks = "Fireworks";
		public const string Sprinkle = "Sprinkle";
        public const string ClosetStrenBuy = "ClosetStrenBuy";
        public const string BuyDoubleReward = "BuyDoubleReward";
		public const string Refine_equip = "Refine_equip";
		public const string Polish_up = "Polish_up";

		/// <summary>
		/// Polish_Item here and POLISH_ITEM further down have values that differ only in letter
		/// case. C# string equality is ordinal and case-sensitive, so they stay distinct.
		/// </summary>
		public const string Polish_Item = "Polish_Item";
		public const string stren_Item = "stren_Item";
		public const string stren_upgrade_Item = "stren_upgrade_Item";
        public const string ActExchange_Item = "ActExchange_Item";
        public const string Identify_Item = "Identify_Item";
        //挖矿猜红绿撞箱剩余次数
        public const string DIGGER_BOX = "DIGGER_BOX";
        public const string MARK_TEN = "MARK_TEN";
        public const string TaskQuickFinishUseItem = "TaskQuickFinishUseItem";
        public const string TaskQuickFinishUseDiam = "TaskQuickFinishUseDiam";
        //挂机一键完成
        public const string MAIN_QUICK_FINISH = "mainQuickFinish";
        //挖矿战斗
        public const string RESOURCE_FIGHT = "RESOURCE_FIGHT";
        //复活道具
        public const string Revive_item = "Revive_item";
        //领主降临进入确认
        public const string VipBossTips = "VipBossTips";

        public const string DelGuildDepotItem = "DelGuildDepotItem";

        public const string DelGuildMember = "DelGuildMember";
        //公会供奉
        public const string GuildFeed = "GuildFeed";

        // 武魂
        public const string SoulEat = "SoulEat";
        public const string SoulCombine = "SoulCombine";
        public const string SoulOneKeyEat = "SoulOneKeyEat";
        public const string SoulCatch = "SoulCatch";
        
        //神装装备进阶
        public const string WingAdvanced = "WingAdvanced";
        public const string MountAdvanced = "MountAdvanced";
        /// <summary>
        /// The identifier is spelled RingAdvancde while the value is "RingAdvanced", and
        /// referencing code must use the identifier as spelled.
        /// </summary>
        public const string RingAdvancde = "RingAdvanced";
        public const string GuardAdvanced = "GuardAdvanced";
        public const string ShenBingAdvanced = "ShenBingAdvanced";
        //限时押宝刷新
        public const string CONVOY_REFRESH_ITEM = "CONVOY_ITEM";
        //大冥确认
        public const string ADVENTURE_DAMIN_SD = "ADVENTURE_DAMIN_SD";
        //凤羽
        public const string SHENSHOU_QIFU = "SHENSHOU_QIFU";
        public const string SHENSHOU_QIFU_3 = "SHENSHOU_QIFU_3";
        //翅膀注灵
        public const string WING_AWAKEN = "WING_AWAKEN";
        public const string GEM_CUTTING = "GEM_CUTTING";
        //购买斗战技能书
        public const string BuyFightAwakeSkillGoods = "BuyFightAwakeSkillGoods";
        public const string DIVINATION_FLASH = "DIVINATION_FLASH";
        public const string DIVINATION_RESET = "DIVINATION_RESET";
		//购买剩余可挑战局数
		public const string GUILD_GUILDSLAY_BUYROUNDTIMES = "GUILD_GUILDSLAY_BUYROUNDTIMES";
		public const string USE_FLY_SHOE = "USE_FLY_SHOE";
		public const string BUY_FLY_SHOE = "BUY_FLY_SHOE";
		/// <summary>
		/// POLISH_12, POLISH_ITEM and POLISH_LOCK_ITEM sit beside Polish, Polish_up and Polish_Item
		/// above, and each is a separate string.
		/// </summary>
		public const string POLISH_12 = "POLISH_12";
		public const string POLISH_ITEM = "POLISH_ITEM";
		public const string POLISH_LOCK_ITEM = "POLISH_LOCK_ITEM";
		//悬赏任务
		public const string TASK_STAR_UPDATE = "TASK_STAR_UPDATE";
		public const string BRAVEDUEL_AUTO = "BRAVEDUEL_AUTO";
		//护送
		public const string CONVOY_CONVOY = "CONVOY_CONVOY";
        //多魔
        public const string TRUMP_EVOLVE = "TRUMP_EVOLVE";
        public const string TRUMP_RELECT = "TRUMP_RELECT";
        public const string TRUMP_ADVANCED = "TRUMP_ADVANCED";
        public const string DANCER_ADVANCED = "DANCER_ADVANCED";
        public const string SPELLBOOK_ADVANCED = "SPELLBOOK_ADVANCED";
		//爬塔扫荡道具
		public const string CLIMB_REWARD = "CLIMB_REWARD";
        //炼石
        public const string FIVER_REFINE_ITEM = "FIVER_REFINE_ITEM";
        //坐骑进阶
        public const string MOUNT_EVOLVE = "MOUNT_EVOLVE";
		public const string GODTREE_WATER = "GODTREE_WATER"; 
		public const string BUY_DOUBLE_MOUNT = "BUY_DOUBLE_MOUNT"; 
		public const string EXIT_COPY = "EXIT_COPY"; 
		public const string CHANGE_TEAM_TARGET= "CHANGE_TEAM_TARGET"; 
		//宝石炼炉开关
		public const string GEM_REFINE_BACK= "GEMREFINEBACK"; 
        public const string GEM_REFINE_START = "GEMREFINESTART";
        //斗战屠魔开局
        public const string GUILDSLAYFIGHT_START = "GUILDSLAYFIGHT";

        public const string magic_loop_upgrade = "magic_loop_upgrade";
        public const string magic_loop_awaken = "magic_loop_awaken";
        public const string soul_star_refine = "soul_star_refine";
        public const string soul_star_fumo = "soul_star_fumo";
        public const string soul_star_carve = "soul_star_carve";
        //职业决斗竞猜
        public const string JOB_DUEL_BET = "JOB_DUEL_BET";
        /// <summary>
        /// The value puts the name's parts in reverse order, as "CommunityView_ToNewDownLoad".
        /// </summary>
        public const string NewDownLoad_CommunityView = "CommunityView_ToNewDownLoad";
		//失落之地
        public const string BOSS_HOME_GO = "BOSS_HOME_GO";



        //跨服boss参加确认
        public const string CROSS_SERVER_BOSS_OK = "CROSS_SERVER_BOSSOK";
        public const string CROSS_SERVER_BOSS_NO = "CROSS_SERVER_BOSSNO";
        //组队副本单人进入确认
        public const string TEAMCOPY_SINGLE_ENTER = "TEAMCOPY_SINGLE_ENTER";

        public const string FIELD_BOSS = "FIELD_BOSS";

        //限时特惠购买确认
        public const string LTC_BUY_TIME = "LTC_BUY_TIME";


        /// <summary>
        /// The constructor adds nothing; the constants are read through the class name and need no
        /// instance.
        /// </summary>
        public ConfirmCommands()
		{
		}
	}

}
