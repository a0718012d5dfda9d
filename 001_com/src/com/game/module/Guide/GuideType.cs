/*
 * Integer ids for guide scripts, passed to GuideScriptManager's GetGuideFlag, SetGuideFlag and
 * BeginScript, as GuideSkillOpen does with GuideAutoFight and GuidePetTalentSkill. The values are
 * not contiguous and fall into bands: feature guides from 1 to 51, steps and features from 100 to
 * 124 and 182 to 188, then 219, 996 to 999, 1001 to 1004 and 4001 to 4014. No two constants share
 * a value, so a new id must use a number that is not taken.
 */
using UnityEngine;

namespace com.game.module.Guide {
	/// <summary>
	/// These are plain int constants rather than an enum, so the guide methods take and compare
	/// them as int.
	/// </summary>
	public class GuideType {
		public const int GuideEquipStren1 = 1;       // 神兵
		public const int GuideEquipStren2 = 2;
		public const int GuidePrimordial = 11;
		public const int GuidePetSummon = 12;
		public const int GuideSkillLearn1 = 13;              // 技能图标
		public const int GuideLuckDraw = 17;            // 抽奖
		public const int GuideLoginAward = 19;          // 限时登陆
		public const int GuideGrowGoal = 21;            // 成长目标
		public const int GuideArenaOpen = 22;           // 终极之战
		public const int GuideClimbTower = 23;          // 巍巍天塔
		public const int GuideAdventure = 24;
		public const int GuideTrumpGroup = 27;      // 锻造
		public const int GuideVipReward = 28;
		public const int GuideCopyElite = 29;
		public const int GuideExpCopy = 30;
		public const int GuideGuildOpen = 33;
		public const int GuideEquipPolish = 34;
		public const int GuideGemInlay = 35;
		public const int GuideFiveRefine = 36;
		public const int GuideTeamCopy = 37;
		public const int GuideTianGong = 38;
		public const int GuideGuard = 39;              // 仙盟守卫战                                   
		public const int GuideGodWeaponFashion = 40;
		public const int GuideShopBuy = 41;
		public const int GuideCopySweep = 42;
		public const int GuidePower = 43;              // 进入战斗力界面
		public const int GuideTrumpMark = 44;
		public const int GuideEquipMark = 45;
		public const int GuideZiFu = 46;
		public const int GuideEquipRefine = 48;
		public const int GuideEquipIdentify = 51;
		/// <summary>
		/// Ids 100 to 105 are consecutive steps of the first fight, in the order given by their
		/// comments.
		/// </summary>
		public const int GuideFirstFight1 = 100;
		public const int GuideFirstFight2 = 101;			// 进入战斗
		public const int GuideFirstFight3 = 102;			// 点击耀光
		public const int GuideFirstFight4 = 103;			// 使用耀光
		public const int GuideFirstFight5 = 104;			// 拾取
		public const int GuideFirstFight6 = 105;			// 点击宝箱拾取
		/// <summary>
		/// Ids 106 to 108 are named after skill slots 2 to 4, the same slots GuideSkillOpen unlocks
		/// through its map constants.
		/// </summary>
		public const int GuideSkillOpen2 = 106;
		public const int GuideSkillOpen3 = 107;
		public const int GuideSkillOpen4 = 108;
		/// <summary>
		/// GuideSkillOpen.CheckShowGuide reads this flag and starts this script after its 3-second
		/// delay.
		/// </summary>
		public const int GuideAutoFight = 109;
		public const int GuidePetTalentSkill = 110;
		public const int GuideWaBao = 112;				// 挖宝
		public const int GuideGoldCopy = 113;			// 铜钱副本指引
		public const int GuideUseLevelUp = 114;			// 使用升级道具
		public const int GuideTakeTask = 120;			// 第一次接受任务引导
		public const int GuideConstellation = 121;		// 星座
		public const int GuideQuickFinishTask = 122;	// 快捷完成任务
		public const int GuideWareHouse = 123;			// 仓库  -》回家
		public const int GuideAuction = 182;			// 拍卖行
		public const int GuideLoveHome = 124;			// 婚宴系统
		public const int GuideSoul = 183;				// 元神
		public const int GuideFashionGet = 184;			// 获取美人
		public const int GuideMountGet = 185;			// 获取 坐骑
		public const int GuideCangBaoTu = 186;			// 藏宝图
		public const int GuideOrderMarry = 219;			// 预约结婚
		/// <summary>
		/// GuideCopy uses 0, the lowest id, while the copy and marriage ids from 996 to 999 count
		/// downward.
		/// </summary>
		public const int GuideCopy = 0;
		public const int GuideCopyAward = 999;			// 副本通关领取奖励
		public const int GuideCopyAllStar = 998;		// 通关NPC对话
		public const int GuideDailyTaskGo = 997; 		// 日常任务GO
		public const int GuideQuitMarry = 996;			// 离婚
		public const int GuideClickHead = 187; 			// 点击头像
		public const int GuideMedicine = 188; 			// 打开百草堂使用丹药

		/// <summary>
		/// Ids from 1001 up mark guides for shortage cases and specific panels, as described in
		/// their comments.
		/// </summary>
		public const int GuidePetUpLv = 1001; 			// 神兽升级材料不足
		public const int GuideEquipDestroy = 1002; 		// 升阶材料不足

		public const int GuideBlackMarket = 1003; 		// 打开死亡沙漠黑市
		public const int GuideMount = 1004; 			// 打开坐骑->凝练
		
		/// <summary>
		/// The 4000 band holds chest, snack and copy-specific guides.
		/// </summary>
		public const int GuideSurpriseChest = 4001;
		public const int GuideSnacks = 4002;
		
		public const int GuideEXCCopy = 4014; 			// 打开1-4-14


	}
}
