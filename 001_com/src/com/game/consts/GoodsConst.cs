/*
 * Holds the shared item vocabulary and the helpers that work on it: subtype enums, storage codes,
 * equipment slots, fixed goods ids and quality colour tables, plus static functions that classify
 * goods ids, build display text and compute combat power. Classification works by id range or by
 * looking the id up in BaseDataMgr config tables. Location and stat helpers read live player state
 * from MeVo.instance and singleton modes such as RoleMode and GoodsMode, so results follow the
 * current player. For power, CalcEquipFightPoint merges one equipment piece's bonuses into a
 * PropertyConst-to-int dictionary, and CalcFightPoint turns any such dictionary into a single
 * rounded number. The class keeps no mutable state beyond its static tables.
 */
namespace com.game.consts
{
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.core;
    using com.game.Public.Message;
    using com.game.manager;
    using com.game.module.Constellation;
    using com.game.module.fight.vo;
    using com.game.module.SoulStar;
    using com.game.module.SystemData;
    using Com.Game.Module.SystemSetting;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using Com.Game.Module.Role;
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Alchemy.Polish;
    using Assets.Scripts.com.game.module.Alchemy.Refine;
    using Assets.Scripts.com.game.module.Role.Goods;
    using Assets.Scripts.com.game.module.Shop;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// 物品枚举定义
    /// </summary>
    [Hotfix]
    public class GoodsConst
    {
        [DoNotGen]
        public GoodsConst()
        {
        }

        /// <summary>
        /// Subtype codes for debris items. equipt and fashion carry the same values as
        /// SubtypeDebirsEquipt (1) and SubtypeDebirsFashion (3), and isClosetDebris compares an
        /// item's subtype against fashion.
        /// </summary>
        public enum DebrisSubType
        {
            equipt = 1,
            pet = 2,
            fashion = 3,
            other = 4,
        }

        /// <summary>
        /// Kinds of equipment. Fashion, GodWeapon, Wing, Marry_Ring and Amulet sit between Common
        /// and the per-system equipment kinds, which run from WingEquip (7) to SpellbookEquip (13).
        /// </summary>
        public enum EquipType
        {
            Common = 1,
            Fashion = 2, // 时装(镇魂幡)
            GodWeapon = 3, //神兵
            Wing = 4, // 龙翼
            Marry_Ring = 5, // 结婚戒指
            Amulet = 6, // 神符
            WingEquip = 7,
            MountEquip = 8,
            GuardEquip = 9,
            ShenBingEquip = 10,
            TrumpEquip = 11,
            DancerEquip = 12,
            SpellbookEquip = 13,
        }

        public enum Goods99SubType
        {
            money = 2,
            exp = 3,
        }

        /// <summary>
        /// Subtype codes checked against SysItemVo.subtype. isClosetItem tests closet and
        /// IsNameColorChangeCard tests NameColorChange, each combined with a type check.
        /// </summary>
        public enum OtherSubType
        {
            petEvlove = 1, //魂兽进阶所需蜕变石
            closet = 8, //衣橱物品
            NameColorChange = 10, //姓名颜色改变卡
            contract = 14, //契约
            ElfTime = 0x1b,
            ElfExp = 0x1c,
            ChatBeautify = 30,
        }

        /// <summary>
        /// Power material codes. Each base element is 1 to 5, and its debris form is the same value
        /// plus 10; for example water is 3 and water_debris is 13.
        /// </summary>
        public enum PowerGoodsType
        {
            gold = 1, //金尘
            wood = 2, //木尘
            water = 3, //水尘
            fire = 4, //火尘
            earth = 5, //土尘
            gold_debris = 11, //金晶尘
            wood_debris = 12, //木晶尘
            water_debris = 13, //水晶尘
            fire_debris = 14, //火晶尘
            earth_debris = 15, //土晶尘
            exp = 99
        }

        /// <summary>
        /// Subtypes for trump (法宝) goods. isTrumpExpItem accepts an item only when its type is
        /// TYPE_TRUMP and its subtype is exp (1).
        /// </summary>
        public enum TrumpGoodsSubType
        {
            exp = 1, //战力丹
            debris = 2,
            skillBook = 3, //技能书
            pet = 6, // 宝石碎片
        }

        public enum WingSubType
        {
            Advanced = 1,
            Transformation = 2,
        }
        
        /// <summary>
        /// Storage codes for where a goods instance lives. GetGoodsRepos returns REPOS_BAGEQUIP,
        /// REPOS_BAGGEM, REPOS_BAG, REPOS_EQUIP, REPOS_CONSTELLATION or REPOS_DragonSpirit, and
        /// returns 0 when no list holds the instance.
        /// </summary>
        public const int REPOS_BAG = 1; // 背包
        public const int REPOS_EQUIP = 2; // 穿戴装备
        public const int REPOS_STORE = 3; // 储存装备

        /// <summary>
        /// 碎片位置
        /// </summary>
        public const int REPOS_DEBRIS = 4;

        public const int REPOS_BAGEQUIP = 6; // 背包装备
        public const int REPOS_BAGGEM = 5; // 背包宝石
        public const int REPOS_LIGHT_WEAPON = 7; // 光翼

        public const int REPOS_FASHION = 8; // 幻化衣橱

        public const int REPOS_CONSTELLATION = 9; //魂星仓库

        public const int REPOS_MARRAYRING = 10;//仙侣戒指

        public const int REPOS_PETEQUIP = 11;//魂兽装备

        public const int REPOS_Wing=12;//翅膀装备
        public const int REPOS_Mount = 13;//坐骑装备

        public const int REPOS_GuardSprite = 14;//护法装备

        public const int REPOS_ShenBing = 15;//神兵装备

        public const int REPOS_DragonSpirit = 16; //龙魂

        public const int REPOS_Dancer = 17;//舞姬装备

        public const int REPOS_SPELLBOOK = 18;//魔法术装备

        public const int REPOS_IMPRIT = 19;//铭纹

        public const int REPOS_SOUL = 20;//魂兽仓库
        public const int SUBTYPE_EXPIRE_EXCHANGE = 2;//过期兑换道具子类型标识

        /// <summary>
        /// Debris subtype values. They equal DebrisSubType.equipt and DebrisSubType.fashion, so
        /// either form can be compared with an item's subtype.
        /// </summary>
        public const int SubtypeDebirsEquipt = 1; // 装备碎片子类型

        // 时装碎片子类型
        public const int SubtypeDebirsFashion = 3;

        // Item types and subtypes named by their numbers (SysItemVo.type, SysItemVo.subtype).
        public const int BAG_TYPE_1 = 1;
        public const int BAG_TYPE_6 = 6;
        public const int BAG_TYPE_30 = 30;
        public const int GOODS_TYPE_18 = 18;
        public const int GOODS_TYPE_20 = 20;
        public const int GOODS_SUBTYPE_1 = 1;
        public const int GOODS_SUBTYPE_2 = 2;
        public const int GOODS_SUBTYPE_3 = 3;
        public const int GOODS_SUBTYPE_9 = 9;
        public const int GOODS_SUBTYPE_10 = 10;
        public const int GOODS_SUBTYPE_19 = 19;
        public const int GOODS_SUBTYPE_30 = 30;
        public const int TYPE_COMMON = 0;

        public const int TYPE_PET = 3;
        public const int SUBTYPE_COMMON = 0;

        /// <summary>
        /// Display order of equipment slot positions, read by EquipVoPos2Index and
        /// EquipIndex2VoPos. It has 13 entries and includes 14 (POS_AMULET) and 99 (POS_MEDAL), but
        /// not 11 (POS_FASHION) or 12 (POS_WING); looking up a missing position gives index -1.
        /// </summary>
        public static List<int> equipSortList = new List<int> { 1, 9, 3, 7, 4, 2, 5, 10, 6, 8, 14, 99, 13 };

        /// <summary>
        /// Slot positions 1 to 10 are exactly the range that IsCommonEquip(byte) accepts as
        /// ordinary equipment.
        /// </summary>
        public const int POS_WEAPON = 1; // 武器

        // 头盔
        public const int POS_HELMET = 2;

        public const int POS_ARMOUR = 3; // 战甲

        // 腿甲
        public const int POS_PANTS = 4;

        // 项链
        public const int POS_NECKLACE = 5;

        // 戒子
        public const int POS_RING = 6;

        // 战袍
        public const int POS_BELT = 7;

        // 鞋子
        public const int POS_SHOE = 8;

        // 斗笠
        public const int POS_SHOULDER = 9;

        // 战手
        public const int POS_GLOVE = 10;

        /// <summary>
        /// Wing (12), marry ring (13), amulet (14) and fashion (11) lie outside 1..10, so
        /// IsCommonEquip returns false for them.
        /// </summary>
        public const int POS_WING = 12; //翅膀
        public const int POS_MARRY_RING = 13;

        public const int POS_AMULET = 14;

        public const int POS_FASHION = 11; // 镇魂幡

        /// <summary>
        /// 0x63 is 99, the same value that appears in equipSortList.
        /// </summary>
        public const int POS_MEDAL = 0x63; // 徽章

        public const int CommonEquipCount = 8;

        /// <summary>
        /// Quality icon sprite names, indexed directly by GetGoodsIcon with a 0-based value. The
        /// colour tables below are instead indexed by quality minus one.
        /// </summary>
        private static readonly string[] QUALITY_ICON = new string[] { "pinjie_hui", "pinjie_lv", "pinjie_lan", "pinjie_zi", "pinjie_jin", "pinjie_hong", "pinjie_fen" };
        /// <summary>
        /// One colour per quality from WHITE (1) to PINK (7). Read as QUALITY_COLOR[quality - 1],
        /// so quality 3 (BLUE) gives ColorConst.BLUE_COLOR.
        /// </summary>
        private static readonly Color[] QUALITY_COLOR = new Color[] { new Color(0.40392157f, 0.32941177f, 0.27450982f), ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED2_COLOR, ColorConst.PINK_COLOR };
        /// <summary>
        /// Colour tag wrappers with a {0} slot for string.Format. Quality 3 gives "[009CED]{0}[-]",
        /// which formats "Sword" into "[009CED]Sword[-]".
        /// </summary>
        private static readonly string[] QUALITY_COLOR_FORMAT = new string[] { "[675446]{0}[-]", "[09C600]{0}[-]", "[009CED]{0}[-]", "[dc36ff]{0}[-]", "[FF6600]{0}[-]", "[FF001E]{0}[-]", "[FF49BD]{0}[-]" };
        /// <summary>
        /// Holds the same entries as QUALITY_COLOR, and QUALITY_HIGH_COLOR_FORMAT matches
        /// QUALITY_COLOR_FORMAT, so the needHigh flag on ConvertColor and ConvertColorFormat does
        /// not change the returned value.
        /// </summary>
        private static readonly Color[] QUALITY_HIGH_COLOR = new Color[] { new Color(0.40392157f, 0.32941177f, 0.27450982f), ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED2_COLOR, ColorConst.PINK_COLOR };
        private static readonly string[] QUALITY_HIGH_COLOR_FORMAT = new string[] { "[675446]{0}[-]", "[09C600]{0}[-]", "[009CED]{0}[-]", "[dc36ff]{0}[-]", "[FF6600]{0}[-]", "[FF001E]{0}[-]", "[FF49BD]{0}[-]" };

        // 品质-白
        public const int WHITE = 1;

        // 品质-绿
        public const int GREEN = 2;

        // 品阶-蓝
        public const int BLUE = 3;

        // 品阶-紫
        public const int PURPLE = 4;

        // 品阶-橙
        public const int ORANGE = 5;

        // 品阶-红
        public const int RED = 6;

        // 品阶-粉
        public const int PINK = 7;

        public const int PET_EQUIP = 3;

        public const int ROLE_EQUIP = 0;


        public const int SMELT_GOODS = 3; //材料

        public const int TYPE_TRUMP = 5; // 法宝

        public const int TYPE_TRUMP_TRUMP = 6;

        public const int ITEM_TYPE_POWER = 8;

        public const UInt32 LOW_STREN_GOODS_ID = 100001;

        public const UInt32 MIDDLE_STREN_GOODS_ID = 100002;

        public const UInt32 HIGH_STREN_GOODS_ID = 100003;

        public const UInt32 SUN_STONE = 100095; // 太阳石

        public const UInt32 EXP_GOODS_ID = 900000; //经验

        /// <summary>
        /// GOLD_GOODS_ID, BIND_DIAM_GOODSID, DIAM_GOODS_ID and MAGIC_CRYSTAL are the ids that
        /// GetItemNumAndTypeById reads from the player's money fields instead of from the bag.
        /// </summary>
        public const UInt32 DIAM_GOODS_ID = 900001; //钻石

        public const UInt32 BIND_DIAM_GOODSID = 900002; //绑定钻石

        public const UInt32 GOLD_GOODS_ID = 900003; //金币

        public const UInt32 MAGIC_CRYSTAL = 900004; //龙晶

        public const UInt32 SKILL_POINT = 900005; //战斗技能点

        public const UInt32 BLACK_COIN = 900022; //黑市徽章

        public const UInt32 BLACK_REFRESH_ID = 100012; //黑市刷新卡

        public const UInt32 SD_GOODS_ID = 100238; //随机物品

        public const UInt32 COPYRESET_ID = 100298;//地下城限免令
       
        public const UInt32 POLISH_ID = 100012; //洗练石
        public const UInt32 POLISH_LOCK_ID = 100013; //完美洗练石
        public const UInt32 POLISH_TP_ID = 100016; //洗练石代替

        public const UInt32 SMELTUNBIND_ID = 100019;

        public const UInt32 MARK_SUMMON_GOODS_ID = 100064; //金灵铭

        public const UInt32 MARK_TRUMP_SUMMON_GOODS_ID = 100065; //契约铭

        public const UInt32 ZIFU_EXP_GOODS_ID = 900023; //辅心力

        public const UInt32 ID_REFINE = 100066; //鉴宝石

        public const UInt32 ID_IDENTIFY = 100019; // 鉴定令

        public const UInt32 ID_IDENTIFY_AGAIN = 100020; // 再次鉴定令

        public const UInt32 JINGJIE_DAN_ID = 120000; //境界丹

        /// <summary>
        /// isGoldEnough looks for this id in the bag and, if one is found, opens its detail view
        /// when gold runs short.
        /// </summary>
        public const UInt32 QIAN_DAI_ZI = 400027; //零元购千袋子

        public const UInt32 SKILL_STUDY_POINT = 900024; //技能领悟点

        public const UInt32 SKILL_PET_POINT = 900005; //魂兽技能点

        public const UInt32 GUILD_DEVOTE = 900013; //公会贡献值

        public const UInt32 FUHUO_GOODS_ID = 100055;                 // 钢圈宙斯面具碎片

        public const UInt32 LAN_PING_ID = 100130;

        public const UInt32 LEVEL_UP_GOODS = 100039; //突破丹

        public const UInt32 LEVEL_UP_GOODS1 = 100040; //仙灵丹

        public const UInt32 LEVEL_UP_GOODS2 = 100041; //仙园丹

        public const UInt32 LEVEL_UP_GOODS3 = 100042; //天界丹

        public const UInt32 SOUL_GET_GOODS = 900009; //魂星碎片

        public const UInt32 FAME_GOODS_ID = 900033; // 声望

        public const UInt32 STARMAZE_GOODS_ID = 100021; //星辰迷宫门票

        public const UInt32 CHANGE_ELEMENT_GOODSID = 100054; //冰雪骷髅头道具

        public const UInt32 Equip_ZhuanXi_Goods1 = 100080; // 转习材料1

        public const UInt32 Equip_ZhuanXi_Goods2 = 100081; // 转习材料2

        public const UInt32 CLOSET_FUMO_GOODS = 100086; //衣橱附魔消耗材料

        public const UInt32 Equip_ZhuanZhi_Goods1 = 100092; //装备转制材料1

        public const UInt32 Equip_ZhuanZhi_Goods2 = 100093; //装备转制材料2

        public const UInt32 Equip_ZhuanZhi_Goods3 = 100094; //装备转制材料3

        public const UInt32 FIGHT_SPRIT_SKILL_GOODS_ID = 100575;

        //太阳药剂
        public const UInt32 SUN_MEDICINE = 100136;

        //愤怒药剂
        public const UInt32 ANGER_MEDICINE = 100135;

        //时间
        public const UInt32 ON_HOOK_TIME = 100242;

        //凭证
        public const UInt32 HOOK_VIP = 101001;

        //凭证
        public const UInt32 HOOK_DOUBLE = 101002;

        //凭证
        public const UInt32 HOOK_THREE = 101003;

        //飞鞋
        public const UInt32 FLYSHOE_ID = 100240;

        // 金币藏宝图
        public const UInt32 TREASURE_MAP_GOLD = 100064;

        // 经验藏宝图
        public const UInt32 TREASURE_MAP_EXP = 100063;

        // 宝箱
        public const UInt32 PRISON_ITEM = 100062;

        // 替身
        public const UInt32 TRUMP_REPLACE = 100053;

        // 坐骑替身
        public const UInt32 MOUNT_REPLACE = 100243;

        // 阵营选择
        public const UInt32 CAMP_CHANGE = 100091;

        // 阵营糖
        public const UInt32 CAMP_GOODS_SUGAR1 = 100087;

        // 阵营糖
        public const UInt32 CAMP_GOODS_SUGAR2 = 100088;

        // 阵营盐
        public const UInt32 CAMP_GOODS_SALT1 = 100089;

        // 阵营盐
        public const UInt32 CAMP_GOODS_SALT2 = 100090;

        // 血宠升级 ID
        public const UInt32 ELF_GOODS_LVLUP1 = 100500;
        public const UInt32 ELF_GOODS_LVLUP2 = 100504;
        public const UInt32 ELF_GOODS_LVLUP3 = 100505;
        public const UInt32 ELF_GOODS_LVLUP4 = 100506;
        public const UInt32 ELF_GOODS_LVLUP5 = 100507;
        public const UInt32 ELF_GOODS_LVLUP = 100150;

        public const UInt32 ELF_Goods_STARUP1 = 100151;

        public const UInt32 ELF_Goods_STARUP2 = 100152;

        public const UInt32 ELF_Goods_STARUP3 = 100153;

        public const UInt32 ELF_Goods_STARUP4 = 100154;

        public const UInt32 ELF_Goods_STARUP5 = 100155;

        public const UInt32 ELF_Goods_STARUP6 = 100156;
        public const UInt32 LEVEL_UP_GOODS_ONELEVEL = 100158;


        //跨服boss
        public const UInt32 CROSS_SERVER_BOSS = 100024;

        // 自动吃血道具1——5级
        public const UInt32 Auto_AddHp_GoodId1 = 100129;
        public const UInt32 Auto_AddHp_GoodId2 = 100128;
        public const UInt32 Auto_AddHp_GoodId3 = 100127;
        public const UInt32 Auto_AddHp_GoodId4 = 100126;
        public const UInt32 Auto_AddHp_GoodId5 = 100125;

        // 自动吃蓝道具1——5级
        public const UInt32 Auto_AddMp_GoodId1 = 100134;
        public const UInt32 Auto_AddMp_GoodId2 = 100133;
        public const UInt32 Auto_AddMp_GoodId3 = 100132;
        public const UInt32 Auto_AddMp_GoodId4 = 100131;
        public const UInt32 Auto_AddMp_GoodId5 = 100130;

        // 自动吃血道具1——5级
        private static readonly UInt32[] Auto_AddHp_Goods = { 100129, 100128, 100127, 100126, 100125 };

        // 自动吃蓝道具1——5级
        private static readonly UInt32[] Auto_AddMp_Goods = { 100134, 100133, 100132, 100131, 100130 };

        // 爱情水晶
        public const UInt32 LOVE_CRYSTAL = 100250;

		// 爱情水晶强化石
		public const UInt32 LOVE_STRENGTH_STONE = 100252;

		// 爱情之精华confsys（精英刷新碎片）
		public const UInt32 LOVE_ESSENCE = 100801;
		// 宝石
		public const UInt32 GEM = 100156;

		//星辰糖果
		public const uint CANDY = 400041;

        //烟花
        public const uint FIREWORKS = 400042;

        //中级烟花
        public const uint FIREWORKS1 = 400193;

        //高级烟花
        public const uint FIREWORKS2 = 400194;

        //挑战令
        public const uint TiaoZhanLing = 100244;

        //星辰迷宫入场令
        public const uint StarMazeEnter = 100296;

        //神域入场令
        public const uint HellBossTicket = 100298;

        //魂星雕刻道具编号
        public const uint SOUL_STAR_CARVE = 100060;

        //铭纹精华
        public const uint IMPRESS_ESSENC = 900007;

        //铭纹碎片
        public const uint IMPRESS_CHIP = 900008;

        //铭纹
        public const uint IMPRESS = 100203;

        //铭纹
        public const uint GENERAL_EQUIP = 100202;

        //魂星
        public const uint SOULSTAR = 210000;

        //星辰石
        public const uint STAR_STONE = 100297;
        // 银元宝商店id
        public const uint QIAN_DAI_ZI_SHOP_ID = 201;

        // 绑钻商店id
        public const uint QIAN_DAI_ZI_BANGZUAN_SHOP_ID = 1101;

        //千袋子ID
        public const uint QIAN_DAI_ZIP_ID = 400027;

        //小喇叭Id
        public const uint XIAO_LABA_ID = 900144;

        //随机藏宝图
        public const uint RANDOM_TREASUREMAP = 400043;

        //解谜星图碎片
        public const uint StarMap = 100010;

        //七彩数字锁转盘 电磁环
        public const uint MagicLoopStone = 100056;

        //挖宝材料ID
        public const uint WabaoItemId = 100021;

        //挖宝稀有材料ID
        public const uint WabaoRareId = 100022;
        // 金元宝
        public const uint INGOT_ID = 900035;

        /// <summary>
        /// 药剂类型 依次顺序为 100125 100126 100127 ...
        /// </summary>
        public const byte MEDICINE_TYPE_HURT = 1; // 影响生命上限
        public const byte MEDICINE_TYPE_ATT_MAX = 2; // 影响最大攻击
        public const byte MEDICINE_TYPE_DEF_P = 3; // 影响物理防御
        public const byte MEDICINE_TYPE_DEF_M = 4; // 影响魔法防御
        public const byte MEDICINE_TYPE_NUM = 5; // 影响轮回等级
        //万能药
        public const uint GOODS_LUCK_MEDICINE = 5; //幸运药剂

        private static ClickCallback bfp;

        # region 界面相关常量信息
        /// <summary>
        /// Localised slot names come from the language table under the keys "Equip.Pos" and
        /// "PetEquip.Pos" followed by the number, so pos 3 reads key "Equip.Pos3".
        /// </summary>
        public static string GetEquipPosName(int pos)
        {
            return LanguageManager.GetWord("Equip.Pos" + pos);
        }

        public static string GetPetEquipPosName(int pos)
        {
            return LanguageManager.GetWord("PetEquip.Pos" + pos);
        }

        /// <summary>
        /// Converts a display index into a slot position before the lookup. Index 1 maps to
        /// position 9 through equipSortList and reads "Equip.Pos9".
        /// </summary>
        public static string GetEquipIndexName(int index)
        {
            return LanguageManager.GetWord("Equip.Pos" + EquipIndex2VoPos(index));
        }

        /// <summary>
        /// 将装备位转成序列数
        /// </summary>
        /// <param name="pos">装备位</param>
        /// <returns></returns>
        public static int EquipVoPos2Index(int pos)
        {
            // Uses List.IndexOf, so position 3 gives 2 and a position not in the list, such as 12,
            // gives -1.
            return equipSortList.IndexOf(pos);
        }

        /// <summary>
        /// 将装备位转成序列数
        /// </summary>
        /// <param name="index">序列数</param>
        /// <returns></returns>
        public static int EquipIndex2VoPos(int index)
        {
            // Direct list indexing: index 2 gives position 3. An index below 0 or above 12 throws
            // ArgumentOutOfRangeException, so callers must stay within the list's 13 entries.
            return equipSortList[index];
        }
        #endregion

        #region 新增方法
        /// <summary>
        /// Checks run in a fixed order and the first match wins. An id found in both the trump
        /// table and the item table is reported as Trump. An id matching none of the checks still
        /// falls back to BaseGoods.
        /// </summary>
        public static ItemType getItemType(uint goodsId)
        {
            if (IsTrump(goodsId))
                return ItemType.Trump;
            
            if (IsBaseGoods(goodsId))
                return ItemType.BaseGoods;

            if (IsEquip(goodsId))
                return ItemType.Equip;
            
            if (IsMedal(goodsId))
                return ItemType.Medal;

            if (IsWardrobe(goodsId))
                return ItemType.Wardrobe;
            return ItemType.BaseGoods;
        }

        /// <summary>
        /// Picks the table by id range: ids accepted by IsEquip read the icon from the equipment
        /// record, and every other id reads it from the SysItemVo table.
        /// </summary>
        public static string GetIcon(uint goodsId)
        {
            string icon;
            if (IsEquip(goodsId))
            {
                var equip = BaseDataMgr.instance.getEquipVo(goodsId);
                icon = equip.icon.ToString();
            }
            else
            {
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                icon = item.icon.ToString();
            }
            return icon;
        }

        /// <summary>
        /// Each Is* test below reports whether the id has a record in one config table, so one id
        /// can pass several of them.
        /// </summary>
        public static bool IsMedal(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysMedal>(goodsId) != null;
        }

        /// <summary>
        /// Equipment ids are those strictly between 10000 and 100000. 20000 counts as equipment,
        /// while 10000, 100000 and item ids such as 100001 do not.
        /// </summary>
        public static bool IsEquip(uint goodsId)
        {
            return goodsId > 10000 && goodsId < 100000;
        }

        /// <summary>
        /// Returns true when the item record's type field is 24, and false when no item record
        /// exists.
        /// </summary>
        public static bool isSoulStar(uint goodsId)
        {
            var goods = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            if (goods != null)
                return goods.type == 24;
            return false;
        }

        /// <summary>
        /// A null equipment entry is not common; otherwise the decision depends only on its slot
        /// position.
        /// </summary>
        public static bool IsCommonEquip(PCustomDataType.PEquip equip)
        {
            if (equip != null)
                return IsCommonEquip(equip.pos);
            return false;
        }

        /// <summary>
        /// Accepts positions 1 through 10 inclusive, so 0 and 11 and above return false.
        /// </summary>
        public static bool IsCommonEquip(byte equipPos)
        {
            if (equipPos <= 10 && equipPos > 0)
                return true;
            return false;
        }

        public static bool IsWardrobe(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysWardrobeVo>(goodsId) != null;
        }

        /// <summary>
        /// Level 0 is rejected before the search. Any other value must match the id of a
        /// SysRoleRebirthVo entry, which is found by a linear scan of the whole list.
        /// </summary>
        public static bool IsMask(uint masklvl)
        {
            return masklvl != 0 && BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().Find(o => o.id == masklvl) != null;
        }

        public static bool IsWeapon(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysWeaponAadvance>(goodsId) != null;
        }

        public static bool IsBaseGoods(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId) != null;
        }

        public static bool IsTrump(uint goodsId)
        {
            return BaseDataMgr.instance.GetDataById<SysTrumpVo>(goodsId) != null;
        }

        /// <summary>
        /// The id overload looks up the item record and passes it on. The record overload returns
        /// false for null and for any type or subtype other than TYPE_TRUMP with
        /// TrumpGoodsSubType.exp.
        /// </summary>
        public static bool isTrumpExpItem(uint goodsId)
        {
            var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return isTrumpExpItem(itemVo);
        }

        public static bool isTrumpExpItem(SysItemVo itemVo)
        {
            if (itemVo != null && itemVo.type == TYPE_TRUMP && itemVo.subtype == (int)TrumpGoodsSubType.exp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both tests must pass: the id must be in the equipment range and must have a wardrobe
        /// record. A wardrobe id outside 10001..99999 returns false.
        /// </summary>
        public static bool isFashion(uint equipId)
        {
            if (!IsEquip(equipId))
            {
                return false;
            }

            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(equipId);

            return (null!=vo);
        }

        /// <summary>
        /// A missing goods record returns false. Otherwise the type must equal REPOS_SPELLBOOK's
        /// value and the subtype must equal OtherSubType.closet.
        /// </summary>
        public static bool isClosetItem(uint goodsId)
        {
            var goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);

            if (goodsVo == null)
            {
                return false;
            }
            return (goodsVo.type == REPOS_SPELLBOOK) && (goodsVo.subtype == (int)OtherSubType.closet);
        }

        /// <summary>
        /// Same pattern as isClosetItem: a missing record returns false, and otherwise the type
        /// must equal REPOS_SOUL's value and the subtype must equal DebrisSubType.fashion.
        /// </summary>
        public static bool isClosetDebris(uint goodsId)
        {
            var goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);

            if(goodsVo == null)
            {
                return false;
            }
            return (goodsVo.type == REPOS_SOUL) && (goodsVo.subtype == (int)DebrisSubType.fashion);
        }

        /// <summary>
        /// Compares the show field as a string. Only the exact text "0" hides the preview, so any
        /// other text gives true.
        /// </summary>
        public static bool isShowPreview(uint goodsId)
        {
            var goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);

            if (goodsVo == null)
            {
                return false;
            }

            if (goodsVo.show != "0")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 姓名颜色改变卡
        /// </summary>
        public static byte IsNameColorChangeCard(uint goodsId)
        {
            // Returns 0 when the record is missing or is not a name-colour card. Otherwise it
            // returns the card's other field parsed as a byte; byte.Parse throws if that text is
            // not a whole number from 0 to 255.
            var goodsVo = BaseDataMgr.instance.getGoodsVo(goodsId);

            if (goodsVo == null)
            {
                return 0;
            }

            if (goodsVo.type == REPOS_SPELLBOOK  && goodsVo.subtype == (int)OtherSubType.NameColorChange)
            {
                return byte.Parse(goodsVo.other);
            }
            else
            {
                return 0;
            }
        }
        #endregion

        // 获取装备
        public static SysEquipVo GetEquipVoById(uint Id)
        {
            // Matches on the instance id (PGoods.id), not the goods id, among the worn equipment,
            // then reads the config record by that instance's goodsId. Returns null when nothing
            // is worn with that id.
            List<PCustomDataType.PGoods> equipList = Singleton<RoleMode>.Instance.equipList;

            foreach (PCustomDataType.PGoods itemData in equipList)
            {
                if (itemData.id == Id)
                {
                    return BaseDataMgr.instance.GetDataById<SysEquipVo>(itemData.goodsId);
                }
            }

            return null;
        }

        // 通过goodsId获取封装后的装备数据(用于解封逻辑)
        public static PCustomDataType.PGoods GetEquipPGoodsInfoByGoodsId(uint goodsId)
        {
            // Delegates with BuildEquipPGoodsInfo's defaults: prefix 0, transformation level and
            // experience 0, and no appraisal list.
            return BuildEquipPGoodsInfo(goodsId);
        }

        public static int[] GetGoodsOrEquipColorTypes(int goodsId)
        {
            // Returns {color, type, subtype}. The item table is tried before the equipment table,
            // and an id found in neither gives {1, 0, 0}.
            var bag = BaseDataMgr.instance.getGoodsVo((uint)goodsId);
            if (bag == null)
            {
                var equip = BaseDataMgr.instance.getEquipVo((uint)goodsId);
                if (equip == null) return new int[] { 1, 0, 0 };
                return new int[] { equip.color, equip.type, equip.subtype };
            }
            return new int[] { bag.color, bag.type, bag.subtype };
        }

        public static bool GetNameColor(uint goodsId, out string name, out Color color)
        {
            // Item records win over equipment records. The colour is QUALITY_COLOR[color - 1], so
            // quality 1 gives the brown first entry and 7 gives pink. An unknown id gives an empty
            // name, Color.gray and false.
            var bag = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (bag == null)
            {
                var equip = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equip == null)
                {
                    name = string.Empty;
                    color = Color.gray;
                    return false;
                }
                name = equip.name;
                color = QUALITY_COLOR[equip.color - 1];
                return true;
            }

            name = bag.name;
            color = QUALITY_COLOR[bag.color - 1];
            return true;
        }

        public static string GetGoodsIcon(int v)
        {
            // Only values at or above the table length (7) are rejected. Note the direct 0-based
            // index: v = 2 returns "pinjie_lan".
            if (v >= QUALITY_ICON.Length)
                return string.Empty;

            return QUALITY_ICON[v];
        }

        public static bool GetNameColor(uint goodsId, out string name, out string color)
        {
            // String-colour variant of GetNameColor. It reads ColorUtils.ColorStrings at color - 1
            // instead of QUALITY_COLOR, and an unknown id yields the tag "[7c7c7c]" with false.
            SysItemVo goods = BaseDataMgr.instance.getGoodsVo(goodsId);
            if (goods != null)
            {
                name = goods.name;
                color = ColorUtils.ColorStrings[goods.color - 1];
                return true;
            }

            SysEquipVo equip = BaseDataMgr.instance.getEquipVo(goodsId);
            if (equip != null)
            {
                name = equip.name;
                color = ColorUtils.ColorStrings[equip.color - 1];
                return true;
            }

            name = string.Empty;
            color = "[7c7c7c]";
            return false;
        }

        # region 通用颜色方法

        public static Color GetColor(uint goodsId)
        {
            // Falls back to Color.gray when the id is in neither table. The name produced by
            // GetNameColor is ignored here.
            string desc;
            Color c;
            if (GetNameColor(goodsId, out desc, out c))
                return c;
            return Color.gray;
        }

        public static Color ConvertColor(int color, bool needHigh = false)
        {
            // Colours above the table length (7) give GRAY_COLOR. Callers must pass at least 1,
            // because the table is read at color - 1.
            if (color <= QUALITY_COLOR.Length)
            {
                if (needHigh)
                    return QUALITY_HIGH_COLOR[color - 1];
                else
                    return QUALITY_COLOR[color - 1];
            }
            return ColorConst.GRAY_COLOR;
        }

        public static string ConvertColorFormat(int color, bool needHigh = false)
        {
            // Colours above 7 get the grey wrapper "[7c7c7c]{0}[-]"; colour 5 gives
            // "[FF6600]{0}[-]". The same lower bound of 1 applies as in ConvertColor.
            if (color <= QUALITY_COLOR_FORMAT.Length)
            {
                if (needHigh)
                    return QUALITY_HIGH_COLOR_FORMAT[color - 1];
                else
                    return QUALITY_COLOR_FORMAT[color - 1];
            }
            return "[7c7c7c]{0}[-]";
        }
        #endregion

        public static PCustomDataType.PGoods GetEquipPGoodsInfoById(uint id)
        {
            // Searches by instance id through the worn equipment, bag equipment, constellation
            // equipment, RoleMode.otherList and dragon spirit equipment, in that order. The first
            // list with a match wins, and the result is null when no list has the id.
            var equip = Singleton<RoleMode>.Instance.equipList.Find(g => g.id == id);
            if (equip == null)
            {
                equip = Singleton<GoodsMode>.Instance.GetEquipListInBag().Find(g => g.id == id);
            }
            if (equip == null)
            {
                equip = Singleton<ConstellationMode>.Instance.equipList.Find(g => g.id == id);
            }

            if (equip == null)
            {
                equip = Singleton<RoleMode>.Instance.otherList.Find(g => g.id == id);
            }
            if (equip == null)
            {
                equip = Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList.Find(g => g.id == id);
            }
            return equip;
        }

        public static PCustomDataType.PGoods BuildEquipPGoodsInfo(uint goodsId, int prefix = 0, byte transLvl = 0, byte transExp = 0, List<PCustomDataType.PEquipAppraise> appraiseAttr = null)
        {
            // Builds a stand-alone equipment PGoods for display: count 1, a single PEquip carrying
            // the given transformation values, and the durability copied from the equipment config
            // record.
            PCustomDataType.PGoods pGoodsInfo = new PCustomDataType.PGoods();
            pGoodsInfo.goodsId = goodsId;
            pGoodsInfo.count = 1;
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PCustomDataType.PEquip pEquip = new PCustomDataType.PEquip();
            pEquip.transLvl = transLvl;
            pEquip.transExp = transExp;
            if (appraiseAttr != null)
            {
                pEquip.appraiseAttr = appraiseAttr;
            }
            // Code that reads equip[0], such as CalcEquipFightPoint, getEquipAttrStr and
            // CopyEquipAttr, relies on this single entry being present.
            pGoodsInfo.equip.Add(pEquip);
            pGoodsInfo.durability = (UInt16)equipVo.durability;
            // The (byte) cast keeps only the low 8 bits in an unchecked context, so prefix is
            // meant to stay within 0..255.
            pGoodsInfo.prefix = (byte)prefix;
            return pGoodsInfo;
        }

        //通过部位查找训练师身上/背包  装备对象
        public static PCustomDataType.PGoods GetEquipByPos(byte pos)
        {
            // Scans the current equipment set and returns the first entry at the given position.
            // Entries whose equip list is empty are skipped, and null means the slot is empty.
            List<PCustomDataType.PGoods> equipList = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            foreach (PCustomDataType.PGoods itemData in equipList)
            {
                if (itemData.equip.Count == 0)
                {
                    continue;
                }

                if (itemData.pos == pos)
                {
                    return itemData;
                }
            }

            return null;
        }

        //通过部位查找装备对象
        public static SysEquipVo GetEquipBuyPos(int pos)
        {
            // Unlike GetEquipByPos, this does not skip entries with an empty equip list. It
            // returns the config record, not the instance, or null when no entry sits at the
            // position.
            var data = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            var pGoods = data.Find(g => g.pos == pos);
            if (pGoods != null)
                return BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            return null;
        }

        public static bool isGoldEnough(ulong gold, ClickCallback callback = null)
        {
            // A cost exactly equal to current gold passes. When gold is short the method always
            // returns false, and the callback runs only on the branch where no QIAN_DAI_ZI is in
            // the bag.
            if (gold > MeVo.instance.gold)
            {
                // If the player holds a QIAN_DAI_ZI, its detail view opens; otherwise the guide
                // view for gold opens.
                PCustomDataType.PGoods moneyGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(GoodsConst.QIAN_DAI_ZI);
                if (moneyGoods != null)
                {
                    Singleton<GoodsDetailView>.Instance.OpenView(moneyGoods, false);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(GoodsConst.GOLD_GOODS_ID);
                    if (callback != null)
                    {
                        callback();
                    }
                }
                return false;
            }
            return true;
        }

        public static bool isDiamEnough(ulong diam, ClickCallback callback = null, StoreShopConst.MoneyType type = StoreShopConst.MoneyType.Diam_Bind_First)
        {
            // The balance is read by MoneyType, which defaults to Diam_Bind_First, and a cost
            // equal to the balance passes.
            var temp = MeVo.instance.GetMoneyByType(type);
            if (diam > temp)
            {
                // The method returns false right after showing the alert. The callback runs later,
                // and only if the player picks the confirm option, which first opens UI guide 41;
                // the cancel handler does nothing.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GoodsConst_800"), "SELECT_ONE", delegate
                {
                    UIGuideConst.openByUIGuideID(41);
                    if (callback != null)
                    {
                        callback();
                    }
                }, LanguageManager.GetWord("GoodsConst_900"),
                delegate
                {//取消回调
                }, LanguageManager.GetWord("GoodsConst_1000"));
                return false;
            }
            return true;
        }
        // 获得装备的属性类型
        public static string GetEquipPropertyName(uint goodsId, bool isMergeAtkName = false)
        {
            // Uses only the first entry of stren_type as the property id for the name.
            SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);

            return PlayerConst.getPropertyNameById((PropertyConst)vo.stren_type[0], isMergeAtkName);
        }

        // 通過Property判斷是不是雙向属性 如：攻击下限-上限
        public static bool isEquipPropertyTwo(PropertyConst property)
        {
            // Treated as two-sided only for the maximum attack properties (physical and magic),
            // whose values are shown as a min-max pair.
            return property == PropertyConst.att_m_max || property == PropertyConst.att_p_max;
        }

        public static uint GetEquipPropertyToInt(SysEquipVo equipVo, PropertyConst py)
        {
            // Reads one base stat from the equipment record. Any property not listed in the
            // switch, such as luck, gives 0.
            uint tempItemType = 0;
            switch (py)
            {
                case PropertyConst.hp:
                    tempItemType = equipVo.hp;
                    break;
                case PropertyConst.def_m:
                    tempItemType = equipVo.def_m;
                    break;
                case PropertyConst.def_p:
                    tempItemType = equipVo.def_p;
                    break;
                case PropertyConst.att_p_max:
                    tempItemType = equipVo.att_p_max;
                    break;
                case PropertyConst.att_m_max:
                    tempItemType = equipVo.att_m_max;
                    break;
                case PropertyConst.att_p_min:
                    tempItemType = equipVo.att_p_min;
                    break;
                case PropertyConst.att_m_min:
                    tempItemType = equipVo.att_m_min;
                    break;
            }
            return tempItemType;
        }

        ///穿在身上的装备强化战力值
        public static uint GetEquipStrenFightPoint()
        {
            // Adds CalcEquipFightPoint for each piece in the current equipment set, using the slot
            // state found by the position of its first PEquip. Pieces whose slot has no PEquipPos
            // record add nothing.
            uint fightValue = 0;
            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.GetCurEquipSetList();
            foreach (PCustomDataType.PGoods tempGoods in list)
            {
                PCustomDataType.PEquipPos pEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(tempGoods.equip[0].pos);
                if (pEquipPos != null)
                {
                    fightValue += CalcEquipFightPoint(tempGoods, pEquipPos);
                }
            }
            return fightValue;
        }
        
        public static string GetAmuletPropertyDesc(SysEquipVo equip,string format)
        {
            // Each extra_attr row is {attribute id, value kind, value}. Each row adds one
            // string.Format(format, name, value) to the text, where format takes {0} for the name
            // and {1} for the value. An empty row list gives an empty string.
            var desc = string.Empty;
            foreach (var tempInfo in equip.extra_attr)
            {
                var type = VoUtils.GetRoleAttr((int)tempInfo[0]);
                var value = VoUtils.GetAttrValue(tempInfo[0],tempInfo[1],tempInfo[2]);
                desc += string.Format(format, type, value);
            }
            return desc;
        }

        // 获得装备的属性
        public static Dictionary<PropertyConst, int> GetEquipProperty(PCustomDataType.PGoods _pGoodsInfo)
        {
            // Collects the record's base stats into a fresh dictionary. Luck is taken from
            // calcuEquipExtraAttr, and other extra_attr rows are not added here.
            var dict = new Dictionary<PropertyConst, int>();

            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null || _pGoodsInfo == null)
                return dict;

            dict[PropertyConst.hp] = (int)equipVo.hp;
            dict[PropertyConst.def_p] = (int)equipVo.def_p;
            dict[PropertyConst.def_m] = (int)equipVo.def_m;
            dict[PropertyConst.att_p_max] = (int)equipVo.att_p_max;
            dict[PropertyConst.att_m_max] = (int)equipVo.att_m_max;
            dict[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);

            // The multiplier of 1 leaves the minimum attack values equal to the config values.
            int multiplier = 1;
            int back = (int) equipVo.att_p_min * multiplier;
            dict[PropertyConst.att_p_min] = back;
            int behind = (int) equipVo.att_m_min*multiplier;
            dict[PropertyConst.att_m_min] = behind;
            return dict;
        }

        //单纯的装备配置文件属性
        public static Dictionary<PropertyConst, int> GetSysEquipProperty(SysEquipVo _equipVo)
        {
            // A null record gives an empty dictionary. Luck is found without a goods instance,
            // since calcuEquipExtraAttr only reads the rows.
            var dict = new Dictionary<PropertyConst, int>();

            if (_equipVo == null)
                return dict;

            dict[PropertyConst.hp] = (int)_equipVo.hp;
            dict[PropertyConst.def_p] = (int)_equipVo.def_p;
            dict[PropertyConst.def_m] = (int)_equipVo.def_m;
            dict[PropertyConst.att_p_max] = (int)_equipVo.att_p_max;
            dict[PropertyConst.att_m_max] = (int)_equipVo.att_m_max;
            dict[PropertyConst.luck] = calcuEquipExtraAttr(_equipVo.extra_attr, null);

            int multiplier = 1;
            int back = (int) _equipVo.att_p_min * multiplier;
            dict[PropertyConst.att_p_min] = back;
            int behind = (int) _equipVo.att_m_min*multiplier;
            dict[PropertyConst.att_m_min] = behind;

            // Unlike GetEquipProperty, this adds every extra_attr value except luck on top of the
            // base stats, so its result may differ for the same item.
            foreach (uint[] extra in _equipVo.extra_attr)
            {
                if ((PropertyConst)extra[0] == PropertyConst.luck)
                {
                    continue;
                }
                if (dict.ContainsKey((PropertyConst)extra[0]))
                {
                    dict[(PropertyConst)extra[0]] += (int)extra[2];
                }
                else
                {
                    dict[(PropertyConst)extra[0]] = (int)extra[2];
                }
            }

            return dict;
        }

        public static Dictionary<PropertyConst, int> GetAdvanceEquipProperty(PCustomDataType.PGoods _pGoodsInfo)
        {
            var dict = new Dictionary<PropertyConst, int>();
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo != null && _pGoodsInfo != null)
            {
                // Each star adds 20% to every stat, and results are truncated by the int cast. For
                // example, star 3 gives rate 1.6, so hp 100 becomes 160; hp 7 at star 1 is 8.4 and
                // becomes 8.
                float rate = 1 + _pGoodsInfo.star * 0.2f;
                dict[PropertyConst.hp] = (int)(equipVo.hp * rate);
                dict[PropertyConst.def_p] = (int)(equipVo.def_p * rate);
                dict[PropertyConst.def_m] = (int)(equipVo.def_m * rate);
                dict[PropertyConst.att_p_max] = (int)(equipVo.att_p_max * rate);
                dict[PropertyConst.att_m_max] = (int)(equipVo.att_m_max * rate);
                dict[PropertyConst.att_p_min] = (int)(equipVo.att_p_min * rate);
                dict[PropertyConst.att_m_min] = (int)(equipVo.att_m_min * rate);
                // Luck is taken from the raw extra_attr row, and the loop below skips luck rows.
                dict[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);
                // Example: a row {def_p, x, 30} at star 2 (rate 1.4) adds 42 to the base def_p.
                foreach (uint[] extra in equipVo.extra_attr)
                {
                    if ((PropertyConst)extra[0] == PropertyConst.luck)
                    {
                        continue;
                    }
                    if (dict.ContainsKey((PropertyConst)extra[0]))
                    {
                        dict[(PropertyConst)extra[0]] += (int)(extra[2] * rate);
                    }
                    else
                    {
                        dict[(PropertyConst)extra[0]] = (int)(extra[2] * rate);
                    }
                }
            }
            return dict;
        }

        // 获得装备的属性
        public static Dictionary<PropertyConst, int> GetAdvanceEquipProperty(uint goodsid, byte star)
        {
            // Same star scaling for a bare goods id, with no goods instance needed.
            var dict = new Dictionary<PropertyConst, int>();
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsid);
            if (equipVo != null)
            {
                float rate = 1 + star * 0.2f;
                dict[PropertyConst.hp] = (int)(equipVo.hp * rate);
                dict[PropertyConst.def_p] = (int)(equipVo.def_p * rate);
                dict[PropertyConst.def_m] = (int)(equipVo.def_m * rate);
                dict[PropertyConst.att_p_max] = (int)(equipVo.att_p_max * rate);
                dict[PropertyConst.att_m_max] = (int)(equipVo.att_m_max * rate);
                dict[PropertyConst.att_p_min] = (int)(equipVo.att_p_min * rate);
                dict[PropertyConst.att_m_min] = (int)(equipVo.att_m_min * rate);
                // This loop has no luck skip and never calls calcuEquipExtraAttr, so a luck row is
                // scaled by the rate here. The PGoods overload instead uses the raw luck value.
                foreach (uint[] extra in equipVo.extra_attr)
                {
                    if (dict.ContainsKey((PropertyConst)extra[0]))
                    {
                        dict[(PropertyConst)extra[0]] += (int)(extra[2] * rate);
                    }
                    else
                    {
                        dict[(PropertyConst)extra[0]] = (int)(extra[2] * rate);
                    }
                }
            }
            return dict;
        }

        private static int calcuEquipExtraAttr(uint[][] extraAttr, PCustomDataType.PGoods _pGoodsInfo)
        {
            // Returns the third value of the first row whose first value is 7, or 0 when there is
            // no such row or the array is null. The goods argument is not read.
            if (extraAttr == null)
            {
                return 0;
            }

            foreach (uint[] array in extraAttr)
            {
                if (array[0] == 7)
                {
                    return (int) array[2];
                }
            }

            return 0;
        }

        //检查装备是否已过期
        public static bool isExpire(PCustomDataType.PGoods goods)
        {
            // An expire value of 0 means the item never expires. Otherwise the item is expired
            // only once server time is strictly past the stamp.
            if (goods.expire == 0)
            {
                return false;
            }
            return ServerTime.Instance.Timestamp > goods.expire;
        }

        // 所有装备的属性
        public static double getEquipPower(SysEquipVo equipVo, PCustomDataType.PEquip equip, PCustomDataType.PEquipPos pEquipPos, bool useColor = true)
        {
            uint keyAllPower = getEquipAdditionProperty(equipVo, equip, pEquipPos, useColor);
            uint hp = equipVo.hp;
            if(hp !=0)hp += keyAllPower;
            // colorN stays 100 unless a colour record exists and useColor is true. Effects at or
            // below 100 leave hp as it is; an effect of 150 multiplies hp by 1.5.
            int colorN = 100;
            SysColorVo colorVo = BaseDataMgr.instance.getColorVo((uint)equipVo.color);
            if (colorVo != null && useColor)
            {
                colorN = colorVo.effect;
            }

            if (colorN > 100)
            {
                float num = colorN / 100f;

                hp = (uint)(hp * num);
            }

            double power = 0;
            return Math.Round(power);
        }

        public static uint GetMountFight()
        {
            return Singleton<MountMode>.Instance.GetMountFightPoint();
        }

        public static uint GetAllEquipPolishFightPoint()
        {
            // Sums the raw polish values of every slot into one dictionary, keyed by each
            // SysPolishVo's attribute. Polish ids with no config record are skipped.
            Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
            //已打造的部位
            foreach (PCustomDataType.PEquipPos pEquipPos in Singleton<RoleMode>.Instance.equipPos)
            {
                //每一部位的不同属性条
                for (int i = 0; i < pEquipPos.polishAttrs.Count; i++)
                {
                    foreach (uint polishId in pEquipPos.polishAttrs[i].polish)
                    {
                        SysPolishVo vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(polishId);
                        if (vo != null)
                        {
                            PropertyConst pc = (PropertyConst)vo.attr;
                            if (dict.ContainsKey(pc))
                            {
                                dict[pc] += (int)vo.value;
                            }
                            else
                            {
                                dict.Add(pc, (int)vo.value);
                            }
                        }
                    }
                }
            }
            // Scores the accumulated polish with the player's own attack type and adds the score
            // of PolishMode's target property set; an empty dictionary scores 0.
            return CalcFightPoint(dict) + CalcFightPoint(Singleton<PolishMode>.Instance.GetTargetProperty());
        }

        public static uint CalcLuckFightPoint(int luck)
        {
            // One tenth of the player's attack range, times luck, halved. For example, AttMax 300,
            // AttMin 100 and luck 4 give 200 / 10 × 4 / 2 = 40.
            return (uint)(((MeVo.instance.AttMax - MeVo.instance.AttMin) / 10f) * luck / 2f);
        }

        /// <summary> 属性 </summary>
        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, Dictionary<PropertyConst, int> addDic)
        {
            // Merges every entry of addDic into srcDic in place, so srcDic changes and addDic is
            // left unchanged.
            foreach (var key in addDic.Keys)
            {
                var value = addDic[key];
                
                AddProperyDic(srcDic, key, value);
            }
        }

        public static void AddProperyDic(Dictionary<PropertyConst, int> srcDic, PropertyConst key, int value)
        {
            // A key already present is increased and a new key is inserted, so merging {hp: 50}
            // into {hp: 100} gives {hp: 150}.
            if (srcDic.ContainsKey(key))
            {
                srcDic[key] += value;
            }
            else
            {
                srcDic[key] = value;
            }
        }

        /// <summary> 装备战力值计算(包括所有附加值) </summary>
        public static uint CalcEquipFightPoint(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos, int lvl = 1)
        {
            var dict = new Dictionary<PropertyConst, int>();
            // 四基础属性
            foreach (var element in MeVo.instance.AllAtts)
            {
                dict[element.Key] = (int)element.Value.Value;
            }
            // 计算装备战力
            SysEquipVo _equipVo = VoUtils.GetEquiptVo(_pGoodsInfo);
            // 装备内置属性的计算
            dict = GetEquipProperty(_pGoodsInfo);
            List<PropertyConst> allAttrList = new List<PropertyConst>();
            allAttrList.AddRange(dict.Keys);

            //装备洗炼附加的值
            Dictionary<PropertyConst, int> dd = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_pGoodsInfo.goodsId, _pEquipPos);
            AddProperyDic(dict, dd);
            //装备镶嵌的宝石的额外属性的计算
            Dictionary<PropertyConst, int> gem = Singleton<RuneMode>.Instance.getEquiptGemProperDic(_pEquipPos);
            AddProperyDic(dict, gem);

            //附加属性处理
            if (_equipVo != null && _equipVo.extra_attr.Length>0)
            {
                foreach (var arr in _equipVo.extra_attr)
                {
                    // Row kind 1 is a percentage of the player's current value of that attribute,
                    // in ten-thousandths. For example, player value 5000 and row value 200 add
                    // 5000 × 200 / 10000 = 100; other kinds add the value directly.
                    if (arr[1] == 1)
                    {
                        var num = (int)MeVo.instance.GetAttrValueById((int)arr[0]);
                        AddProperyDic(dict, (PropertyConst)arr[0], (int)(num * arr[2] / 10000f));
                    }
                    else
                    {
                        AddProperyDic(dict, (PropertyConst)arr[0], (int)arr[2]);
                    }
                }
            }
            //附加属性
            List<PCustomDataType.PEquipAppraise> _pEquipAppraise = _pGoodsInfo.equip[0].appraiseAttr;
            // Appraisal lines add their raw values. Reading equip[0] means the goods must carry at
            // least one PEquip entry.
            foreach (var tempInfo in _pEquipAppraise)
            {
                AddProperyDic(dict, (PropertyConst)tempInfo.type, (int)tempInfo.val);
            }

            // Soul star bonuses use the same rule as the percentage rows: isPerc values are
            // ten-thousandths of the player's current attribute, and the others add directly.
            var soulStarList = Singleton<SoulStarMode>.Instance.getSoulStarProp(_pEquipPos, true);
            foreach(var tempSoulStar in soulStarList)
            {
                var tempAppraise = tempSoulStar.Value;
                if(tempAppraise.isPerc)
                {
                    long num = (long)MeVo.instance.GetAttrValueById((int)tempAppraise.type);
                    AddProperyDic(dict, (PropertyConst)tempAppraise.type, (int)(num * tempAppraise.val / 10000f));
                }
                else
                {
                    AddProperyDic(dict, (PropertyConst)tempAppraise.type, (int)tempAppraise.val);
                }
            }

            // Polish sums are added only when a slot record exists and has polish lines.
            if(_pEquipPos != null && _pEquipPos.polishAttrs.Count > 0)
            {
                Dictionary<PropertyConst, int> attrDic = GetPolishAttrSum(_pEquipPos);
                AddProperyDic(dict, attrDic);
            }

            // Luck fight points are added after the formula and scaled from the player's attack
            // range; without a slot record they count as 0.
            uint luckFightPoint = (_pEquipPos == null) ? 0 : CalcLuckFightPoint(_pEquipPos.luck);
            uint totalFightPoint = CalcEquipFightPoint(dict, _equipVo, lvl) + luckFightPoint;
            return totalFightPoint;
        }

        // 计算装备的战力
        public static uint CalcEquipFightPoint(Dictionary<PropertyConst, int> attrDic, SysEquipVo _equipVo, int lvl = 1)
        {
            // 装备职业的判断
            var attType = VoUtils.getAttType(_equipVo.job);
            // The attack type comes from the equipment's job, not the player's, so a piece for
            // another job is scored on that job's attack stats.
            return CalcFightPoint(attrDic, attType, lvl);
        }

        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = true)
        {
            // Uses the player's own job and level 1. The elemental enhancement values come from
            // MeVo when useMyWX is true (the default), and otherwise from the dictionary.
            AttType attType = VoUtils.getAttType((int) MeVo.instance.job);
            return CalcFightPoint(attrDic, attType, 1, useMyWX);
        }

        public static uint CalcTrumpFightPoint(Dictionary<PropertyConst, int> attrDic, bool useMyWX = false)
        {
            // Same as the previous overload, but useMyWX defaults to false, so elemental
            // enhancement is read from the dictionary.
            AttType attType = VoUtils.getAttType((int)MeVo.instance.job);
            return CalcFightPoint(attrDic, attType, 1, useMyWX);
        }

        // 计算战力的公式
        public static uint CalcFightPoint(Dictionary<PropertyConst, int> attrDic, AttType attType, int lvl, bool useMyWx = true)
        {
            // An empty dictionary scores 0 at once, before any player state is read.
            if (attrDic.Keys.Count <= 0)
                return 0;

            var hp = attrDic.ContainsKey(PropertyConst.hp) ? attrDic[PropertyConst.hp] : 0;//生命值
            var mgic = attrDic.ContainsKey(PropertyConst.mp) ? attrDic[PropertyConst.mp] : 0;//魔法值      
            long min;
            long max;
            long atk;

            // Physical attack types read the _p attack and hurt keys; any other type reads the _m
            // keys.
            if (attType == AttType.phy)
            {
                min = attrDic.ContainsKey(PropertyConst.att_p_min) ? attrDic[PropertyConst.att_p_min] : 0;//攻击下限
                max = attrDic.ContainsKey(PropertyConst.att_p_max) ? attrDic[PropertyConst.att_p_max] : 0;//攻击上限 
                atk = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0;//物理伤害  
            }
            else
            {
                min = attrDic.ContainsKey(PropertyConst.att_m_min) ? attrDic[PropertyConst.att_m_min] : 0;//攻击下限
                max = attrDic.ContainsKey(PropertyConst.att_m_max) ? attrDic[PropertyConst.att_m_max] : 0;//攻击上限
                atk = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0;//魔法伤害
            }

            // Generic hurt, att_max and att_min apply on top of whichever attack type was chosen.
            if (attrDic.ContainsKey(PropertyConst.hurt)) //伤害
            {
                atk += attrDic[PropertyConst.hurt];
            }

            if (attrDic.ContainsKey(PropertyConst.att_max))
            {
                max += attrDic[PropertyConst.att_max];
            }

            if (attrDic.ContainsKey(PropertyConst.att_min))
            {
                min += attrDic[PropertyConst.att_min];
            }

            var luck = attrDic.ContainsKey(PropertyConst.luck) ? attrDic[PropertyConst.luck] : 0; //命中属性
            var def_p = attrDic.ContainsKey(PropertyConst.def_p) ? attrDic[PropertyConst.def_p] : 0; //物防
            var def_m = attrDic.ContainsKey(PropertyConst.def_m) ? attrDic[PropertyConst.def_m] : 0; //魔防

            // A generic def value is added to both physical and magic defence, so def 10 raises
            // each of them by 10.
            if (attrDic.ContainsKey(PropertyConst.def)) //防御
            {
                def_p += attrDic[PropertyConst.def];
                def_m += attrDic[PropertyConst.def];
            }

            var defR = attrDic.ContainsKey(PropertyConst.def_re) ? attrDic[PropertyConst.def_re] : 0;//防御穿透
            var hit = attrDic.ContainsKey(PropertyConst.hit) ? attrDic[PropertyConst.hit] : 0;//命中
            var dod = attrDic.ContainsKey(PropertyConst.dodge) ? attrDic[PropertyConst.dodge] : 0;//闪避
            var crit = attrDic.ContainsKey(PropertyConst.crit) ? attrDic[PropertyConst.crit] : 0;//暴击
            var flex = attrDic.ContainsKey(PropertyConst.flex) ? attrDic[PropertyConst.flex] : 0;//韧性
            var fatl = attrDic.ContainsKey(PropertyConst.fatal) ? attrDic[PropertyConst.fatal] : 0;//致命一击
            var def_fatl = attrDic.ContainsKey(PropertyConst.defFatal) ? attrDic[PropertyConst.defFatal] : 0;//致命一击（防御）
            var hurt_re_p = attrDic.ContainsKey(PropertyConst.hurt_re_p) ? attrDic[PropertyConst.hurt_re_p] : 0;//返伤固定值（物理）
            var hurt_re_m = attrDic.ContainsKey(PropertyConst.hurt_re_m) ? attrDic[PropertyConst.hurt_re_m] : 0;//返伤固定值（魔法）
            var hurt_re = attrDic.ContainsKey(PropertyConst.hurt_re) ? attrDic[PropertyConst.hurt_re] : 0;//返伤固定值
            var hurt_p = attrDic.ContainsKey(PropertyConst.hurt_p) ? attrDic[PropertyConst.hurt_p] : 0;//物理伤害
            var hurt_m = attrDic.ContainsKey(PropertyConst.hurt_m) ? attrDic[PropertyConst.hurt_m] : 0;//魔法伤害
            var hurt_final = attrDic.ContainsKey(PropertyConst.hurt_final) ? attrDic[PropertyConst.hurt_final] : 0;//最终伤害
            var crit_hurt = attrDic.ContainsKey(PropertyConst.crit_hurt) ? attrDic[PropertyConst.crit_hurt] : 0;//暴击伤害

            long hurt_add;
            if (attType == AttType.phy)
            {
                hurt_add = attrDic.ContainsKey(PropertyConst.hurt_add_p) ? attrDic[PropertyConst.hurt_add_p] : 0;//增加伤害(物理)
            }
            else
            {
                hurt_add = attrDic.ContainsKey(PropertyConst.hurt_add_m) ? attrDic[PropertyConst.hurt_add_m] : 0;//增加伤害(魔法)
            }
            if (attrDic.ContainsKey(PropertyConst.hurt_add))//增加伤害
            {
                hurt_add += attrDic[PropertyConst.hurt_add];
            }

            long hurt_firewall_atk = useMyWx ? (int)MeVo.instance.RatioFireWall : attrDic.ContainsKey(PropertyConst.ratio_fire_wall) ? attrDic[PropertyConst.ratio_fire_wall] : 0;  //火墙强化
            long hurt_thunder_atk = useMyWx ? (int)MeVo.instance.RatioThunder : attrDic.ContainsKey(PropertyConst.ratio_thunder) ? attrDic[PropertyConst.ratio_thunder] : 0;          //雷电强化
            long hurt_ice_frost_atk = useMyWx ? (int)MeVo.instance.RatioIceFrost : attrDic.ContainsKey(PropertyConst.ratio_ice_frost) ? attrDic[PropertyConst.ratio_ice_frost] : 0;    //冰霜强化

            long hurt_firewall = attrDic.ContainsKey(PropertyConst.hurt_fire_wall) ? attrDic[PropertyConst.hurt_fire_wall] : 0;  //火墙伤害
            long hurt_thunder = attrDic.ContainsKey(PropertyConst.hurt_thunder) ? attrDic[PropertyConst.hurt_thunder] : 0;          //雷电伤害
            long hurt_ice_frost = attrDic.ContainsKey(PropertyConst.hurt_ice_frost) ? attrDic[PropertyConst.hurt_ice_frost] : 0;    //冰霜伤害
            long def_fire_wall = attrDic.ContainsKey(PropertyConst.def_fire_wall) ? attrDic[PropertyConst.def_fire_wall] : 0;
            long def_thunder = attrDic.ContainsKey(PropertyConst.def_thunder) ? attrDic[PropertyConst.def_thunder] : 0;
            long def_ice_frost = attrDic.ContainsKey(PropertyConst.def_ice_frost) ? attrDic[PropertyConst.def_ice_frost] : 0;
            // Generic element hurt and defence are spread to all three elements, so the element
            // term below counts them three times before dividing by 3.
            if (attrDic.ContainsKey(PropertyConst.hurt_element))
            {
                var hurtEle = attrDic[PropertyConst.hurt_element];
                hurt_firewall += hurtEle;
                hurt_thunder += hurtEle;
                hurt_ice_frost += hurtEle;
            }
            if (attrDic.ContainsKey(PropertyConst.def_element))
            {
                var defEle = attrDic[PropertyConst.def_element];
                def_fire_wall += defEle;
                def_thunder += defEle;
                def_ice_frost += defEle;
            }

            // Worked example with lvl 1: min 100, max 200 and luck 10 give 100 + 200 + 100 × 10 /
            // 100 = 310; hp 1000 adds 200; atk 50 adds 100; hit 100 and crit 100 add (1 + 1) × 3 =
            // 6; the total is 616.
            float power = (float)min + (float)max
                          + (max - min) * luck / 100f
                          + (float)def_p + def_m + 0.2f * hp
                          + 2.5f * hurt_final + 2f
                          * atk + lvl
                          * (hit / 100f + dod / 100f + crit / 100f + flex / 100f) * 3
                          + lvl * hurt_re_p / 100f + lvl * hurt_re_m / 100f + lvl
                          * hurt_add / 100f
                          + lvl * crit_hurt * 0.5f / 100f
                          + 2 * (hurt_firewall + def_fire_wall + hurt_thunder + def_thunder + hurt_ice_frost + def_ice_frost) / 3f;//法师属性战力比重/3

            // Rounds half away from zero, so 610.5 becomes 611 before the cast to uint.
            return (uint)Math.Round(power, MidpointRounding.AwayFromZero);
        }

        // 计算属性
        public static int ConverAttrByRate(BaseRoleVo vo, PropertyConst type, int rateVal)
        {
            // rateVal is in ten-thousandths and the result is rounded up. For example, attribute
            // 1234 at rate 500 is 61.7, which gives 62.
            double rate = rateVal / 10000f;
            double back = Math.Ceiling(vo.GetAttrValueById(type) * rate);
            return (int)back;
        }

        //所有装备的强化加成（整个训练师身上装备的强化加成）
        public static uint getEquipAdditionProperty(SysEquipVo equipVo, PCustomDataType.PEquip equip, PCustomDataType.PEquipPos pEquipPos, bool useColor = true)
        {
            // A null equip returns 0 without reading the slot. Otherwise pEquipPos must be
            // non-null, and its strength record supplies increment[pos - 1], so position 1 reads
            // the first entry.
            if (equip == null) return 0;
            SysStrenthVo strenthVo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((uint)pEquipPos.stren);
            return (uint)strenthVo.increment[pEquipPos.pos - 1];
        }

        public static uint getJobGoodWeapon(int job)
        {
            // Maps jobs 1, 2 and 3 to fixed equipment ids. Any other job gives 0 here and in
            // getJobGoodFashion, and 50009 in getJobGoodWing.
            if (job == 1)
                return 20000;
            else if (job == 2)
                return 20001;
            else if (job == 3)
                return 20002;
            return 0;
        }

        public static uint getJobGoodWing(int job)
        {
            if (job == 1)
                return 50011;
            else if (job == 2)
                return 50013;
            else if (job == 3)
                return 50012;
            return 50009;
        }

        public static uint getJobGoodFashion(int job)
        {
            if (job == 1)
                return 1001;
            else if (job == 2)
                return 1002;
            else if (job == 3)
                return 1003;
            return 0;
        }

        /// <summary>
        /// 获取装备洗练属性
        /// </summary>
        /// <param name="pEquipPos"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, int> GetPolishAttrSum(PCustomDataType.PEquipPos pEquipPos)
        {
            // Same summing as the loop in GetAllEquipPolishFightPoint, limited to one slot. A null
            // slot gives an empty dictionary.
            Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
            if (pEquipPos == null)
                return dict;
            for (int i = 0; i < pEquipPos.polishAttrs.Count; i++)
            {
                foreach (UInt32 polishId in pEquipPos.polishAttrs[i].polish)
                {
                    SysPolishVo vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(polishId);
                    if (vo != null)
                    {
                        PropertyConst pc = (PropertyConst)vo.attr;
                        if (dict.ContainsKey(pc))
                        {
                            dict[pc] += (int)vo.value;
                        }
                        else
                        {
                            dict.Add(pc, (int)vo.value);
                        }
                    }
                }
            }
            return dict;
        }

        public static bool CompareOnBodyEquipt(PCustomDataType.PGoods bagSrc)
        {
            // Decides whether a bag piece beats the piece worn in its slot. Anything that is null
            // or not in the equipment range returns false.
            bool flag = false;
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                // A cached fight value for this instance takes priority. It is compared against
                // the player's whole FightPoint, not against the worn piece.
                if (Singleton<GoodsMode>.Instance.m_EquipFight != null && Singleton<GoodsMode>.Instance.m_EquipFight.ContainsKey(bagSrc.id))
                {
                    return MeVo.instance.FightPoint < Singleton<GoodsMode>.Instance.m_EquipFight[bagSrc.id];
                }

                SysEquipVo pgoodsVo = VoUtils.GetEquiptVo(bagSrc);
                // An empty target slot means the bag piece counts as an upgrade.
                PCustomDataType.PGoods goods = GetEquipByPos((byte)pgoodsVo.pos);
                if (goods == null)
                {
                    return true;
                }
                else
                {
                    // The worn instance itself never counts as an upgrade, and a piece for a
                    // different job never does either.
                    if (goods.id == bagSrc.id)
                    {
                        return false;
                    }

                    SysEquipVo goodsVo = VoUtils.GetEquiptVo(goods);
                    if (pgoodsVo.job != goodsVo.job)
                    {
                        return false;
                    }
                    PCustomDataType.PEquipPos pEquipPos = Singleton<RoleMode>.Instance.GetEquipPos(goods.pos);
                    // Both pieces are scored with the worn slot's state and the player's level, so
                    // slot bonuses such as refine, gems and polish count the same for both.
                    uint bodyFight = CalcEquipFightPoint(goods, pEquipPos, MeVo.instance.Level);
                    uint bagFight = CalcEquipFightPoint(bagSrc, pEquipPos, MeVo.instance.Level);
                    // A bag piece with no durability left scores 0, so it is never reported as
                    // better.
                    if (bagSrc.durability == 0)
                    {
                        bagFight = 0;
                    }
                    float rate = (float)bagFight / (float)bodyFight;
                    // Every piece that reaches this comparison has its instance id recorded once
                    // in GoodsMode.equipIdList, whichever way the comparison turns out.
                    if (!Singleton<GoodsMode>.Instance.equipIdList.Contains(bagSrc.id))
                        Singleton<GoodsMode>.Instance.equipIdList.Add(bagSrc.id);
                    if (bagFight > bodyFight)
                    {
                        return true;
                    }
                }
            }
            return flag;
        }

        public static bool CompareOnBagEquip(PCustomDataType.PGoods bagSrc)
        {
            // Reports whether the bag holds an identified quality-4 piece for the same slot that
            // outscores bagSrc; 4 is the value of PURPLE in the quality constants.
            bool flag = false;
            if (bagSrc != null && IsEquip(bagSrc.goodsId))
            {
                SysEquipVo pgoodsVo = VoUtils.GetEquiptVo(bagSrc);
                PCustomDataType.PEquipPos bagSrcEquipPos = Singleton<RoleMode>.Instance.GetEquipPos((byte)pgoodsVo.pos);
                uint baseBagFight = CalcEquipFightPoint(bagSrc, bagSrcEquipPos, MeVo.instance.Level);

                foreach (KeyValuePair<uint, PCustomDataType.PGoods> item in Singleton<GoodsMode>.Instance.EquipDic)
                {
                    if (VoUtils.GetEquiptVo(item.Value).color == 4)
                    {
                        PCustomDataType.PEquipPos pEquipPos = Singleton<RoleMode>.Instance.GetEquipPos((byte)VoUtils.GetEquiptVo(item.Value).pos);
                        // Slot records are compared with ==, which for these class objects
                        // compares references, and pieces that IdentifyPGoods does not mark as
                        // identified are ignored.
                        if (bagSrcEquipPos == pEquipPos && IdentifyPGoods.IsIdentify(item.Value))
                        {
                            uint bodyFight = CalcEquipFightPoint(item.Value, pEquipPos, MeVo.instance.Level);
                            if (baseBagFight < bodyFight)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return flag;
        }

        public static void CopyEquipAttr(PCustomDataType.PGoods target, PCustomDataType.PGoods src)
        {
            // Both target and src must already hold at least one PEquip entry. The appraisal list
            // is assigned by reference, so both goods share one list afterwards.
            target.id = src.id;
            target.bind = src.bind;
            target.goodsId = src.goodsId;
            target.praise = src.praise;
            target.equip[0].appraiseAttr = src.equip[0].appraiseAttr;
            target.equip[0].transLvl = src.equip[0].transLvl;
            target.equip[0].transExp = src.equip[0].transExp;
            target.equip[0].elemType = src.equip[0].elemType;
            target.durability = src.durability;
            target.durabilityName = src.durabilityName;
            target.durabilityTime = src.durabilityTime;
            target.prefix = src.prefix;
        }

        //通过转化等级获取装备的全称--装备名称+星级
        public static string GetEquiptNameByTransLv(uint goodsId, uint transLvl, byte prefix = 0)
        {
            // When prefix is above 0, the SysSuitVo name is placed into the "ForgingView_100"
            // wording in front of the equipment name.
            string fullName = "";
            SysSuitVo prefixVo = BaseDataMgr.instance.GetDataById<SysSuitVo>(prefix);
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
            fullName = (prefix > 0 ? string.Format(LanguageManager.GetWord("ForgingView_100"), prefixVo.name) : string.Empty) + equipVo.name;
            // A transformation level of 3 appends "·3" plus the "GoodsConst_1300" word; level 0
            // leaves the name as it is.
            if (transLvl > 0)
            {
                fullName = fullName + "·" + transLvl + LanguageManager.GetWord("GoodsConst_1300");
            }
            return fullName;
        }

        //判断物品是否仙侣戒指
        public static bool isSingleMarryRing(uint goodsId)
        {
            // The list is rebuilt on each call and holds three fixed ids.
            List<uint> singleMarryRingIDList = new List<uint>() { 60004,60008,60012};
            return singleMarryRingIDList.Contains(goodsId);
        }

        /// <summary>
        /// 获取物品存放仓库
        /// </summary>
        public static byte GetGoodsRepos(PCustomDataType.PGoods goods)
        {
            //镶嵌装备再宝石判断之前
            foreach (PCustomDataType.PGoods item in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                // The storage code comes from the first list holding the instance, in this order:
                // bag equipment, bag gems, the whole bag, worn equipment, constellation, dragon
                // spirit. An instance in both EquipDic and AllDic therefore reports
                // REPOS_BAGEQUIP.
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_BAGEQUIP;
                }
            }
            foreach (PCustomDataType.PGoods item in Singleton<GoodsMode>.Instance.GemDic.Values)
            {
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_BAGGEM;
                }
            }
            foreach (PCustomDataType.PGoods item in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_BAG;
                }
            }
            foreach (PCustomDataType.PGoods item in Singleton<RoleMode>.Instance.equipList)
            {
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_EQUIP;
                }
            }
            foreach (PCustomDataType.PGoods item in Singleton<ConstellationMode>.Instance.equipList)
            {
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_CONSTELLATION;
                }
            }
            foreach (PCustomDataType.PGoods item in Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList)
            {
                if (item.id == goods.id)
                {
                    return GoodsConst.REPOS_DragonSpirit;
                }
            }

            // 0 matches none of the REPOS codes and means the instance was not found in any list.
            return 0;
        }

        //神装值
        public static uint getEquipAppraisePower(PCustomDataType.PGoods goodsInfo = null)
        {
            // A null goods scores 0. Otherwise only the appraisal lines are scored, using the
            // equipment job's attack type and the player's current level.
            uint power = 0;
            if (goodsInfo == null) return power;

            SysEquipVo _equipVo = VoUtils.GetEquiptVo(goodsInfo);
            var dict = new Dictionary<PropertyConst, int>();
            //附加属性
            List<PCustomDataType.PEquipAppraise> _pEquipAppraise = goodsInfo.equip[0].appraiseAttr;
            foreach (var tempInfo in _pEquipAppraise)
            {
                AddProperyDic(dict, (PropertyConst)tempInfo.type, (int)tempInfo.val);
            }

            power = CalcFightPoint(dict, VoUtils.getAttType(_equipVo.job), MeVo.instance.Level);
            return power;
        }
        //神装值
        public static uint getEquipAppraisePower(List<PCustomDataType.PEquipAppraise> attrs, PCustomDataType.PGoods _equipVo)
        {
            // Scores a given appraisal list instead of the goods' own list; the second argument is
            // used only to find the equipment job.
            uint power = 0;
            var dict = new Dictionary<PropertyConst, int>();
            //附加属性
            List<PCustomDataType.PEquipAppraise> _pEquipAppraise = attrs;
            foreach (var tempInfo in _pEquipAppraise)
            {
                AddProperyDic(dict, (PropertyConst)tempInfo.type, (int)tempInfo.val);
            }

            power = CalcFightPoint(dict, VoUtils.getAttType(VoUtils.GetEquiptVo(_equipVo).job), MeVo.instance.Level);
            return power;
        }

        //装备附加属性tips
        public static string getEquipAttrStr(PCustomDataType.PGoods goodsInfo)
        {
            // Each appraisal line becomes "name：value", coloured by the line's colour and ending
            // with a newline, including the last line. Percentage lines are formatted by
            // VoUtils.GetAttrPercent.
            string str = string.Empty;
            List<PCustomDataType.PEquipAppraise> _pEquipAppraise = goodsInfo.equip[0].appraiseAttr;
            foreach (var tempInfo in _pEquipAppraise)
            {
                var value = "";
                if (tempInfo.isPerc == true)
                {
                    value = VoUtils.GetAttrPercent(tempInfo.val);
                }
                else
                {
                    value = tempInfo.val + "";
                }

                string tempTxt = PlayerConst.getPropertyNameById((PropertyConst)tempInfo.type, false) + "：" + value;
                str += ColorUtils.GetEquipColor(tempInfo.color, tempTxt) + "\n";
            }
            return str;
        }

        //装备附加属性tips
        public static string getEquipAttrStr(List<PCustomDataType.PEquipAppraise> attrs)
        {
            // Same text as the goods overload, built from a list passed in directly.
            string str = string.Empty;
            foreach (var tempInfo in attrs)
            {
                var value = "";
                if (tempInfo.isPerc == true)
                {
                    value = VoUtils.GetAttrPercent(tempInfo.val);
                }
                else
                {
                    value = tempInfo.val + "";
                }

                string tempTxt = PlayerConst.getPropertyNameById((PropertyConst)tempInfo.type, false) + "：" + value;
                str += ColorUtils.GetEquipColor(tempInfo.color, tempTxt) + "\n";
            }
            return str;
        }

        //装备附加属性tips
        public static string getEquipAttrName(List<PCustomDataType.PEquipAppraise> attrs)
        {
            // Names-only half of the tip, with one coloured "name：" per line, so it lines up with
            // getEquipAttrValue in a two-column layout.
            string str = string.Empty;
            foreach (var tempInfo in attrs)
            {
                string tempTxt = PlayerConst.getPropertyNameById((PropertyConst)tempInfo.type, false) + "：";
                str += ColorUtils.GetEquipColor(tempInfo.color, tempTxt) + "\n";
            }
            return str;
        }

        //装备附加属性tips
        public static string getEquipAttrValue(List<PCustomDataType.PEquipAppraise> attrs)
        {
            // Values-only half of the tip, coloured and newline-separated in the same order as
            // getEquipAttrName.
            string str = string.Empty;
            foreach (var tempInfo in attrs)
            {
                var value = "";
                if (tempInfo.isPerc == true)
                {
                    value = VoUtils.GetAttrPercent(tempInfo.val);
                }
                else
                {
                    value = tempInfo.val + "";
                }
                str += ColorUtils.GetEquipColor(tempInfo.color, value) + "\n";
            }
            return str;
        }

        public static bool IsEnough(int[][] items, bool showTip = false)
        {
            // Each row is {goods id, required count}. A null or empty list counts as enough. For
            // example, {900003, 500} with 300 gold returns false.
            if (items == null || items.Length == 0) return true;
            foreach (int[] item in items)
            {
                // The count is cast from ulong to long, and a negative result skips the check for
                // that row.
                long num = (long)GetItemNumAndTypeById((uint)item[0])[0];
                if (num >= 0 && num < item[1])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsEnough(uint[][] items, bool showTip = false)
        {
            // Unsigned variant: any row whose held count is below its required count fails the
            // whole check.
            if (items == null || items.Length == 0) return true;
            foreach (uint[] item in items)
            {
                ulong num = GetItemNumAndTypeById(item[0])[0];
                if (num < item[1])
                {
                    return false;
                }
            }
            return true;
        }

        /** 返回物品数量_[0] 和 物品类型_[1] { 物品未找到 = 0 ,货币 = 1,物品 = 2 ,限制类型 = 3 ,随机 = 4, 挂钩 = 5, 选择 = 6} */
        public static ulong[] GetItemNumAndTypeById(uint id)
        {
            // Returns {count, kind}. The four money ids give kind 1 with the matching balance;
            // every other id gives kind 2 with its bag count. The code produces no other kind
            // values.
            ulong num = 0;
            ulong type = 1;
            if (id == GoodsConst.GOLD_GOODS_ID)
            {
                num = MeVo.instance.gold;
            }
            else if (id == GoodsConst.BIND_DIAM_GOODSID)
            {
                num = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
            }
            else if (id == GoodsConst.DIAM_GOODS_ID)
            {
                num = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond);
            }
            else if (id == GoodsConst.MAGIC_CRYSTAL)
            {
                num = MeVo.instance.magicCrystal;
            }
            else
            {
                // Bag counts go through a (uint) cast before being widened back to ulong.
                type = 2;
                num = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
            }
            return new ulong[] { num, type };
        }

        /** 返回物品对象 */
        public static ItemVo GetItemVO(uint id)
        {
            // The icon comes from the SysItemVo record for the id. The count is narrowed to uint
            // and the kind (1 or 2) to byte.
            ItemVo vo = new ItemVo();
            var item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            vo.icon = item.icon.ToString();
            ulong[] res = GetItemNumAndTypeById(id);
            vo.num = (uint)res[0];
            vo.itemType = (byte)res[1];
            return vo;
        }

        //获取自动补给的物品id
        public static uint GetAutoEatGoodsId(bool isHp)
        {
            // Potion ids are tried in array order, so the first listed id found in the bag wins;
            // HP goes from 100129 down to 100125.
            uint[] ids = isHp ? Auto_AddHp_Goods : Auto_AddMp_Goods;
            uint id = 0;
            //先查找背包内有的药剂
            for (int i = 0; i < ids.Length; i++)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(ids[i]) > 0)
                {
                    id = ids[i];
                    break;
                }
            }
            // When no potion is in the bag and auto-buy is on for that kind, a purchase is
            // started, but this call still returns 0.
            if (id == 0)
            {
                //没找到背包内药剂的情况，检测是否开启了自动购买
                if ((Singleton<SystemSettingMode>.Instance.AutoBuyHp && isHp) || (Singleton<SystemSettingMode>.Instance.AutoBuyMp && !isHp))
                {
                    //查找合适的药剂
                    SysItemVo item = null;
                    int lastMaxLevel = 0;
                    foreach (uint itemId in ids)
                    {
                        var otherVo = BaseDataMgr.instance.getGoodsVo(itemId);
                        int otherlvl = int.Parse(otherVo.other);
                        // Chooses the potion with the highest level threshold (its other field)
                        // strictly below the player's level, and a later equal threshold replaces
                        // an earlier one. With thresholds 10, 30 and 50, level 40 picks 30, while
                        // level 30 picks 10.
                        if (MeVo.instance.Level > otherlvl && lastMaxLevel <= otherlvl)
                        {
                            lastMaxLevel = otherlvl;
                            item = otherVo;
                        }
                    }
                    if (item != null)
                    {
                        // Requests 100 of the chosen potion through ShopMode.
                        Singleton<ShopMode>.Instance.AutoBuyByID((UInt32)item.id, 100);
                    }
                }
            }
            return id;
        }

        public static bool IsAutoEatGoodsId(uint eatid)
        {
            // True for any of the five HP or five MP auto-potion ids.
            return IsAutoEatHpGoodsId(eatid) || IsAutoEatMpGoodsId(eatid);
        }

        //检查是否可以使用药剂
        public static bool CheckUseAutoEatGoods(uint goodsId)
        {
            // Shows a message and refuses an HP potion at full HP or an MP potion at full MP. Ids
            // that are not auto potions always pass.
            if (IsAutoEatHpGoodsId(goodsId))
            {
                if (MeVo.instance.CurHp == MeVo.instance.Hp)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsConst_1400"), MessageManager.ShowType.NORMAL);
                    return false;
                }
            }
            else if (IsAutoEatMpGoodsId(goodsId))
            {
                if (MeVo.instance.CurMp == MeVo.instance.Mp)
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsConst_1500"), MessageManager.ShowType.NORMAL);
                    return false;
                }
            }
            return true;
        }

        public static bool IsAutoEatHpGoodsId(uint eatid)
        {
            // Linear scan of the five auto-potion ids; IsAutoEatMpGoodsId does the same for the MP
            // array.
            foreach (uint id in Auto_AddHp_Goods)
            {
                if (eatid == id)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsAutoEatMpGoodsId(uint eatid)
        {
            foreach (uint id in Auto_AddMp_Goods)
            {
                if (eatid == id)
                {
                    return true;
                }
            }
            return false;
        }

        // 获得装备的属性
        public static Dictionary<PropertyConst, int> GetEquipPropertyInt(PCustomDataType.PGoods _pGoodsInfo, PCustomDataType.PEquipPos _pEquipPos)
        {
            // Returns the same base stats and luck as GetEquipProperty; the slot argument is not
            // read when building the dictionary.
            Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
            SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(_pGoodsInfo.goodsId);
            if (equipVo == null || _pGoodsInfo == null)
                return dict;

            dict[PropertyConst.hp] = (int)equipVo.hp;
            dict[PropertyConst.def_p] = (int)equipVo.def_p;
            dict[PropertyConst.def_m] = (int)equipVo.def_m;
            dict[PropertyConst.att_p_max] = (int)equipVo.att_p_max;
            dict[PropertyConst.att_m_max] = (int)equipVo.att_m_max;
            int[][] sysEquipAttrs = StringUtils.GetArrayStringToInt2(equipVo.appraise);
            dict[PropertyConst.luck] = calcuEquipExtraAttr(equipVo.extra_attr, _pGoodsInfo);

            int multiplier = 1;
            int back = (int)equipVo.att_p_min * multiplier;
            dict[PropertyConst.att_p_min] = back;
            int behind = (int)equipVo.att_m_min * multiplier;
            dict[PropertyConst.att_m_min] = behind;
            return dict;
        }


        public static string GetRightTypeTag(int id)
        {
            // 1-based lookup: id 1 gives "shizhuang" and id 11 gives "mofashu", while 0 or 12 give
            // an empty string.
            if(id > 0 && id <= RightTypeTagStr.Length)
            {
                return RightTypeTagStr[id - 1];
            }

            return string.Empty;
        }

        /// <summary>
        /// Eleven tag sprite names, read through GetRightTypeTag at index id - 1.
        /// </summary>
        public static string[] RightTypeTagStr = {
        "shizhuang",
        "beishi",
        "jingling",
        "huanling",
        "wuqi",
        "zuoqi",
        "chongwu",
        "yuyi",
        "shenshi",
        "shenbing",
        "mofashu"
    };
    }
}
