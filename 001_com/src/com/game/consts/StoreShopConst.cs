/*
 * Maps currency kinds and shop kinds to the icon names and localized currency names shown in
 * shops. Shop icons take two steps: getMoneyIconByStoreType picks the currency a shop uses and
 * passes it to getMoneyIconByMoneyType, which returns a fixed icon string. Several enum members
 * share a number, so an alias gets the same result as the member it equals. Kinds with no branch
 * fall through to string.Empty, so callers receive an empty string rather than an error.
 */
namespace com.game.consts
{
	public class StoreShopConst
    {
        //物品钱币类型
        public enum MoneyType
        {
            /// <summary>
            /// Hot has no branch in any of the lookup methods, so each of them returns string.Empty
            /// for it.
            /// </summary>
            Hot             = 0,    // 甜蜜值
            Diamond         = 1,    // 钻石
            Gold            = 2,    // 金币
            ARENA           = 3,    // 竞技货币
            EXPEDITION      = 4,    // 远征币
            SPIRIT          = 5,    // 英灵币
            Contribution    = 6,    // 贡献点
            DragonCard      = 7,    // 龙纹卡
            Liveness        = 8,    // 获得活跃值
            CTD      		= 9,  	// 赠需抵扣钻石
            Diam_Bind       = 10,    // 绑钻
            Diam_Bind_First = 11,    // 钻石，绑钻不够优先消耗绑钻
            Diam_CAMP      	= 12,  	// 美食积分
			/// <summary>
			/// Mojing is 15 while the members before it stop at 12, so a cast of 13 or 14 names no
			/// member and gets an empty icon.
			/// </summary>
			Mojing			= 15,	// 魔晶的类型ID
			/// <summary>
			/// GOLD equals Gold (2), so every comparison against Gold in the lookups also matches
			/// GOLD.
			/// </summary>
			GOLD = Gold,
        }
        
        //  商城类型
        public enum StoreType : byte
        {
            /// <summary>
            /// The enum is stored in a byte, so every member, including the implicitly numbered
            /// ones at the end, must stay at or below 255.
            /// </summary>
            SHOPTYPE_GERNAL = 1,    //  常规（ 积分 ）
            SHOPTYPE_ARENA = 2,     //  竞技场
            SHOPTYPE_YUANZHENG = 3, //  远征
            SHOPTYPE_WANGXIANTAI = 4,   //  王先台
            SHOPTYPE_GUILD = 5,         //  公会
            SHOPTYPE_PVPDUEL = 6,       //  竞技武装
            SHOPTYPE_LIVENESS = 8,      //  活跃值
            SHOPTYPE_NPCSHOP = 9,       //  NPC商店
            SHOPTYPE_CTD = 10,          //  赠需抵扣钻石
            SHOPTYPE_CAMP = 11,         //  阵营商店
			SHOPTYPE_MOJING = 12,		//  麻吉商店
            LivenessShop = SHOPTYPE_LIVENESS,
            DragonCard = SHOPTYPE_PVPDUEL,   // the shop paid in dragon cards (MoneyType.DragonCard)
            // The mall's tabs for the shops above, by the same numbers.
            MallShopType2 = 2,
            MallShopType3 = 3,
            MallShopType4 = 4,
            MallShopType6 = 6,
            MallShop8 = 8,
            MallShop10 = 10,
            // The mall's exchange shops the welfare views open; no file gives their numbers, so
            // they follow the listed ones.
            SPECIAL = 13,
            TYPE_UP = 14,
            SHOP_TYPE_RUNE = 15,
            SHOPTYPE_VIP_NEW = 16,
            PLAYER_GIFT_CORNUCOPIA = 17,
            /// <summary>
            /// Unnumbered members continue from the one before: STORETYPE_EXCHANGE is 18 and QIUXUN
            /// 19.
            /// </summary>
            STORETYPE_EXCHANGE,
            QIUXUN,
            // The mall's time-limited shop, under the names its openers use; no file gives its
            // number, so it follows the others (13 is the welfare views' SPECIAL shop).
            STORE_TYPE_TIMELIMIT,
            SHOP_LIMIT_MALL = STORE_TYPE_TIMELIMIT,
            LIMIT_SHOP = STORE_TYPE_TIMELIMIT,
        }
        
        public const int ITEMNUMBER_6 = 6;
        public const int ITEMNUMBER_12 = 20;
		/// <summary>
		/// Buy state is a plain int: 0 means buyable and 1 means not.
		/// </summary>
		public const int GOODSTATE_CAN_BUY = 0;
		public const int GOODSTATE_CANNOT_BUY = 1;

        //  npc商店npcId,历史遗留问题，康修改需要多找美术。此临时修改
        public const string NPC_SHOP_NPC_ID = "100006";
        public const uint NPC_SHOP_MAP_ID = 10000;
        
        //  根据钱币类型获取钱币图标
        public static string getMoneyIconByMoneyType(MoneyType moneyType)
        {
			// Checks one branch at a time. Diam_Bind and Diam_Bind_First return the same icon
			// string, and numeric-looking icon names are returned as text without parsing.
			if(moneyType == MoneyType.Gold)
			{
				return "icon_yb_1";
			}
			else if(moneyType == MoneyType.Diamond)
			{
				return "icon_ls_1";
			}
			else if(moneyType == MoneyType.ARENA)
			{
				return "900007";
			}
			else if(moneyType == MoneyType.EXPEDITION)
			{
				return "900019";
			}
			else if(moneyType == MoneyType.SPIRIT)
			{
				return "900020";
			}
			else if(moneyType == MoneyType.Contribution)
			{
				return "900010";
			}
			else if(moneyType == MoneyType.DragonCard)
			{
				return "900011";
			}
			else if(moneyType == MoneyType.Liveness)
			{
				return "900015";
			}
			else if(moneyType == MoneyType.CTD)
			{
				return "900037";
			}
			else if(moneyType == MoneyType.Diam_Bind)
			{
				return "icon_bz_1";
			}
			else if(moneyType == MoneyType.Diam_Bind_First)
			{
				return "icon_bz_1";
			}
			else if(moneyType == MoneyType.Diam_CAMP)
			{
				return "meishiquan";
			}
			else if (moneyType == MoneyType.Mojing)
			{
				return "900004";
			}
			// Reached by Hot and by any value with no branch, e.g. (MoneyType)13.
			return string.Empty;
        }
        
        //  根据钱币类型获取钱币类型名称
        public static string getMoneyNameByMoneyType(MoneyType moneyType)
        {
            // Only Gold, Diamond and the two bound kinds get a name. Diam_Bind and Diam_Bind_First
            // share one language key, so both show the same text.
            if (moneyType == MoneyType.Gold)
                return LanguageManager.GetWord("VoUtils_200");

            if (moneyType == MoneyType.Diamond)
                return LanguageManager.GetWord("VoUtils_100");

            if (moneyType == MoneyType.Diam_Bind)
                return LanguageManager.GetWord("VoUtils_300");

            if (moneyType == MoneyType.Diam_Bind_First)
                return LanguageManager.GetWord("VoUtils_300");

            // Every other currency gets string.Empty here, even those like ARENA or Contribution
            // that have an icon.
            return string.Empty;
        }

        //  根据商店类型获取钱币图标
        public static string getMoneyIconByStoreType(StoreType shopType)
        {
            // Starts empty, so a store type with no branch, such as SPECIAL (13) or any later
            // member, returns string.Empty.
            string icon = string.Empty;
            if (shopType == StoreType.SHOPTYPE_GERNAL)
            {
                icon = getMoneyIconByMoneyType(MoneyType.Gold);
            }
            else if (shopType == StoreType.SHOPTYPE_ARENA)
            {
                icon = getMoneyIconByMoneyType(MoneyType.ARENA);
            }
            else if (shopType == StoreType.SHOPTYPE_YUANZHENG)
            {
                icon = getMoneyIconByMoneyType(MoneyType.EXPEDITION);
            }
            else if (shopType == StoreType.SHOPTYPE_WANGXIANTAI)
            {
                icon = getMoneyIconByMoneyType(MoneyType.SPIRIT);
            }
            else if (shopType == StoreType.SHOPTYPE_GUILD)
            {
                icon = getMoneyIconByMoneyType(MoneyType.Contribution);
            }
            else if (shopType == StoreType.SHOPTYPE_PVPDUEL)
            {
                icon = getMoneyIconByMoneyType(MoneyType.DragonCard);
            }
            else if (shopType == StoreType.SHOPTYPE_LIVENESS)
            {
                icon = getMoneyIconByMoneyType(MoneyType.Liveness);
            }
            else if (shopType == StoreType.SHOPTYPE_NPCSHOP)
            {
                // The NPC shop has no currency kind of its own here and shows the Diamond icon.
                icon = getMoneyIconByMoneyType(MoneyType.Diamond);
            }
            else if (shopType == StoreType.SHOPTYPE_CTD)
            {
                icon = getMoneyIconByMoneyType(MoneyType.CTD);
            }
            else if (shopType == StoreType.SHOPTYPE_CAMP)
            {
                icon = getMoneyIconByMoneyType(MoneyType.Diam_CAMP);
            }
			else if (shopType == StoreType.SHOPTYPE_MOJING)
			{
				icon = getMoneyIconByMoneyType(MoneyType.Mojing);
			}
            return icon;
        }
	}
}
