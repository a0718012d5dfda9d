/*
 * Keeps fixed uint price-type ids and two enchant costs that are read from the SysPriceVo data
 * through BaseDataMgr. The constants are plain numbers that nothing here computes or checks. The
 * two properties look their record up again on every read, with no caching. So each read needs the
 * record loaded and returns whatever data is loaded at that moment.
 */
using com.game.data;
using com.game.manager;

namespace com.game.consts
{
	public class PriceConst
    {
        public const uint TypeAlchemy1 = 301;
        public const uint TypeAlchemy2 = 302;
        public const uint TypeAlchemy3 = 303;
        public const uint TypeRelive = 1003; //复活花费类型
        public const uint TypeWantedTaskRefresh = 1012; //赏金任务刷新类型
        public const uint TypeAppointHighestShip = 2601; //等级最高船只加成
        public const uint TypeBlast = 2602; //宝石炸弹
        public const uint TypeGuild = 3100; //公会把酒言欢
        public const uint LuckDrawOneceByEquip = 3300; //一次装备抽取
        public const uint LuckDrawTenthByEquip = 3301; //十次装备抽取
        public const uint LuckDrawOneceByDiam = 3302; //一次钻石祈福
        public const uint LuckDrawTenthByDiam = 3303; //十次钻石祈福
        public const uint LuckDrawOnceByElf = 3304;//一次精灵抽取
        public const uint LuckDrawTenthByElf = 3305;//十次精灵抽取
        public const uint LuckDrawHunXiaPrice = 3700;//魂匣
		public const uint LuckDrawOnceByImpress = 3306;//一次烙印抽取
		public const uint LuckDrawTenthByImpress = 3307;//十次烙印抽取
        public const uint TypeChangePetName = 4202;//宠物改名类型
        public const uint Candy = 4509;//糖果（猎魂的魂钻）
        public const uint DiamFastFight = 1100; //一键战斗
        public const uint ResetCopyCount = 1101; //重置副本
		public const uint polishCostGold = 3900;//抛光金币
        public const uint POWERSTAR = 4200; //点亮星辰权限
        public const uint STAR_MAP = 4201; //洗点
        public const uint ZIFU_REFRESH_ATTACK_LIST = 4402;//刷新守护者挑战列表
        public const uint EQUIP_IDENTIFY = 4603; //装备鉴定
        public const uint EQUIP_IDENTIFY_MORE = 4607; //装备鉴定更多
        public const uint EQUIP_CHANGE_JOB = 4608; //装备转职
        /// <summary>
        /// EQUIP_CHANGE_ZHI is 4777 and EQUIP_CHANGE_JOB is 4608. They carry the same comment but
        /// are separate ids, so each names its own price.
        /// </summary>
        public const uint EQUIP_CHANGE_ZHI = 4777; //装备转职
        public const uint BlackMartketRefresh = 4604;//神秘的商店刷新花费
        public const uint MarryRingStrengthRefresh = 4778; //爱之契约
        /// <summary>
        /// The double-cost ids are not consecutive: EXP is 4701, GOLD 4702, STREN 4703 and
        /// MATERIALSCOPY 4915.
        /// </summary>
        public const uint EXP_DOUBLE_COST = 4701;
        public const uint STREN_DOUBLE_COST = 4703;
        public const uint GOLD_DOUBLE_COST = 4702;
        public const uint MATERIALSCOPY_DOUBLE_COST = 4915;
        public const uint TaskDraw = 4801;//星尘抽取
        public const uint DIGGER_BOX = 4900;//宝石乐园随机塔楼开箱
        public const uint GODNESS_LIGHT = 4705;//女神之光
        /// <summary>
        /// GODNESS_LIGHT_SPECIAL is 4708, distinct from GODNESS_LIGHT at 4705 despite the shared
        /// comment.
        /// </summary>
        public const uint GODNESS_LIGHT_SPECIAL = 4708;//女神之光
        public const uint PERSONAL_ZONE_GIFT = 4706;//送礼
        public const uint ZIFU_BUY_NUM = 4707;//守护者挑战次数购买
        public const uint MPBottle = 4711; //魔法药水
        public const uint PVP_DUEL_MOPUP = 4712; //竞技场竞技武装快速扫荡
        public const uint RESET_PET_SKILL_POINT = 4713; //重置宠物天赋技能点数
        public const uint SOUL_CATCH = 4714; //捕魂
        public const uint ELF_CALL = 4730; //召唤精灵龙
		public const uint REDTOWER_EXP = 4750; //经验
		public const uint REDTOWER_GOLD = 4751; //金币

        public const uint RESOURCE_DOMAIN_QUICK_FINISH = 4760;//资源领域快速完成 勋章
        public const uint RESOURCE_DOMAIN_WORKER = 4761;//资源领域矿工结束 勋章
        public const uint RESOURCE_DOMAIN_REFRESH = 4762;//资源领域刷新 勋章
		public const uint OPEN_LOCK_BAG = 4770;//开锁 背包格子
		public const uint OPEN_LOCK_WAREHOUSE = 4771;//开锁 勋章
        /// <summary>
        /// Ids are not ordered by value, e.g. 4768 sits after 4770 and 4771, so finding a free id
        /// means checking the whole list.
        /// </summary>
        public const uint OPEN_LOCK_BAGCD = 4768;//开锁 CD
        public const uint CLOSET_FUMO_DIAM = 4774;//缝纫机临时时装钻石快捷
        public const uint SURVIVE_DUNGEON_COST = 4775; //生存地牢挑战价格
        public const uint OPEN_LOCK_CONSTELLATION = 4776;//开锁 星座			

		#region 星尘任务自动更新价格ID
		public const uint TASK_STAR_UPDATE_PRICE_ID = 4800;
		#endregion

        #region 称号副本价格ID
        public const uint TASK_GOLD_AND_EXP_UPDATE_PRICE_ID = 4901;//选择金币引导任务自动更新价格ID
        public const uint COPY_NORMAL_ADD_TIMES = 4904;//普通副本添加挑战次数的钻石数
        public const uint COPY_SURPER_ADD_TIMES = 4905;//精英副本添加挑战次数钻石数
        public const uint COPY_HARD_ADD_TIMES = 4906;//困难副本添加挑战次数钻石数
		#endregion
        public const uint DANCER_CHANGE_NAME = 4907;
        public const uint ADVENTURE_ADD_LIFE = 4908;//征程添加挑战次数钻石数
        public const uint ADVENTURE_RESET_LIFE = 4909;//征程重置钻石
        /// <summary>
        /// 装备强制附魔消耗
        /// </summary>
        public static uint ForcePartedCost
        {
            get
            {
                // Fetches record 4803 on each read and returns the first element of its gold
                // array, so the record must be present and its gold array must hold at least one
                // element.
                return BaseDataMgr.instance.GetDataById<SysPriceVo>(4803).gold[0];
            }
        }
        /// <summary>
        /// 装备正常附魔消耗
        /// </summary>
        public static uint NormalPartedCost
        {
            get
            {
                // Same lookup as ForcePartedCost but for record 4802, again taking only gold[0].
                return BaseDataMgr.instance.GetDataById<SysPriceVo>(4802).gold[0];
            }
        }
	}
}
