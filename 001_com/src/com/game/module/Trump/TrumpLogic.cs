/*
 * Static helpers that turn trump config tables and server records into TrumpVo objects, decide the
 * red-dot states of the trump screens, and fill the trump UI widgets. InitConfig copies every
 * SysTrumpVo row into SysTrumps, which later lookups and the summon check read.
 * GeneralActiveTrumpVo is the main builder: SetTrumpVo fills owner, id and name, ParseSpecEffect
 * registers the talent skill's special effect, the current HP is set, and BuffMode saves the base
 * attributes. The Can* checks combine ownership and open state from TrumpMode and
 * OpenLevelLimitManager with bag counts from GoodsMode. The caches _sysTrumpExpGoods and
 * m_TrumpStar are built on first use and kept for the process lifetime.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PKeyValue = PCustomDataType.PKeyValue;
using PTrump = PCustomDataType.PTrump;
using PTrumpActive = PCustomDataType.PTrumpActive;
using PTrumpSet = PCustomDataType.PTrumpSet;
using PTrumpSnapshot = PCustomDataType.PTrumpSnapshot;

namespace Com.Game.Module.Trump
{
	/// <summary>
	/// Has no instance state; every member is static, and the shared data lives in the lazily
	/// filled static caches below.
	/// </summary>
	class TrumpLogic
	{
#region Constant

		public const byte NormalSkillCount = 3;			//普通技能数
		/// <summary>
		/// Upper bound on the result of GetPetLearnSkillHoleCount.
		/// </summary>
		public const byte LearnSkillMax = 8;					//可学习的最大技能数量

		/// <summary>
		/// Open id passed to OpenLevelLimitManager.CheckOpenState by CanEvolve.
		/// </summary>
		private const ushort TrumpEvolveOpenId = 347;		//宠物进化的功能开放id
		/// <summary>
		/// Open id passed to OpenLevelLimitManager.CheckOpenState by IsNoTrainMax and CanTrain.
		/// </summary>
		private const ushort TrumpTrainOpenId = 348;		//宠物培养的功能开放id

#endregion

#region Property

		/// <summary>
		/// 宠物技能等级上限
		/// </summary>
		public static byte TrumpSkillMaxLv = 100;

		/// <summary>
		/// 宠物最大化进阶级别
		/// </summary>
		public static byte MaxEvlove = 25;

		/// <summary>
		/// 神兽最大化进阶级别
		/// </summary>
		public static byte MaxQuality = 15;

        /// <summary>
        /// 宠物普通技能开启所需的模型品级
        /// </summary>
        public static byte[] NormalSkillOpenQuality = { 0 , 1 , 2};

        /// <summary>
        /// 宠物天赋技能开启等级
        /// </summary>
        public static uint TalentSkillOpenLv = 0;

		/// <summary>
		/// 当前一共有多少精怪
		/// </summary>
		private static int _allNum = 0;
		/// <summary>
		/// Raised by one for each config entry copied in InitConfig and set nowhere else in this
		/// class.
		/// </summary>
		public static int AllNum
		{
			get { return _allNum; }
			private set { _allNum = value; }
		}

		/// <summary>
		/// 成神需要进阶的次数
		/// </summary>
		/// <param name="targetQuality">进阶成神的神兽品质,略过中间环节,直接得到进阶次数</param>
		/// <returns></returns>
		public static byte GetTopoNeedEvlove(byte targetQuality)
		{
			// Qualities up to 5 need no evolve steps; above that the count is quality minus 2, so
			// 10 gives 8. Because the value is above 5, the byte subtraction cannot wrap.
			if (targetQuality <= 5)
				return 0;

			return (byte)(targetQuality - 2);
		}

		static List<SysItemVo> _sysTrumpExpGoods = null;
		/// <summary>
		/// Built on first read by filtering every SysItemVo row through GoodsConst.isTrumpExpItem,
		/// then returned from the cache on later reads without being rebuilt.
		/// </summary>
		public static List<SysItemVo> SysTrumpExpGoods
		{
			get
			{
				if (_sysTrumpExpGoods == null)
				{
					_sysTrumpExpGoods = new List<SysItemVo>();
					Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysItemVo>();
					foreach (SysItemVo item in dic.Values)
					{
						if (GoodsConst.isTrumpExpItem(item))
						{
							_sysTrumpExpGoods.Add(item);
						}
					}
				}

				return _sysTrumpExpGoods;
			}			
		}

		/// <summary>
		/// Null until InitConfig runs; GetSysTrumpVoBySoulId iterates it without a null check, so
		/// InitConfig must run first.
		/// </summary>
		static List<SysTrumpVo> sysTrumps;
		public static List<SysTrumpVo> SysTrumps
		{
			get { return sysTrumps; }
			private set { sysTrumps = value; }
		}

		/// <summary>
		/// Star rows grouped by trump config id, one list entry per star level; filled on the first
		/// call to GetSysTrumpStarByID.
		/// </summary>
		static Dictionary<int, List<SysTrumpStar>> m_TrumpStar;

#endregion

		/// <summary>
		/// Replaces SysTrumps with a fresh list holding every SysTrumpVo row from BaseDataMgr, in
		/// dictionary enumeration order.
		/// </summary>
		public static void InitConfig()
		{
			SysTrumps = new List<SysTrumpVo>();
			foreach (SysTrumpVo item in BaseDataMgr.instance.GetDicByType<SysTrumpVo>().Values)
			{
				SysTrumps.Add(item);
				++AllNum;
			}
		}

		/// <summary>
		/// 给vo添加宝物
		/// </summary>
		public static void AddOtherTrumpList(PlayerVo vo, List<PTrumpActive> pList)
		{
			if (vo == null || pList == null)
				return;

			// Records that fail to convert are skipped; each converted trump starts at full HP and
			// goes into the first group list.
			for (int i = 0; i < pList.Count; i++)
			{
				PTrumpActive pInfo = pList[i];
				TrumpVo tV = CreateTrumpVOByPTrumpSetInfo(pInfo);

				if (null != tV)
				{
					tV.CurHp = tV.Hp;
					vo.groupTrumpList[0].Add(tV);
				}
			}

			//选择最先含有宠物的阵型
			for (int j = 0; j < vo.groupTrumpList.Count; j++)
			{
				List<TrumpVo> list = vo.groupTrumpList[0];
				if (list.Count > 0)
				{
					foreach (TrumpVo trump in list)
					{
						vo.AddLingBaoVO(trump);
					}

					// currTrumpGroup holds a 1-based group number, hence j + 1.
					vo.currTrumpGroup = j + 1;
					break;
				}
			}
		}

		/// <summary>
		/// Unlike AddOtherTrumpList, this leaves CurHp as the builder set it and adds each trump
		/// straight to the player through AddLingBaoVO.
		/// </summary>
		public static void AddPlayerVOTrumpList(PlayerVo vo, List<PTrumpActive> pList)
		{
			if (vo == null || pList == null)
				return;

			for (int i = 0; i < pList.Count; i++)
			{
				PTrumpActive pInfo = pList[i];
				TrumpVo tV = CreateTrumpVOByPTrumpSetInfo(pInfo);

				if (null != tV)
				{
					vo.AddLingBaoVO(tV);
				}
			}
		}

		public static TrumpVo CreateTrumpVOByPTrumpSetInfo(PTrumpActive setInfo)
		{
			return GeneralActiveTrumpVo(setInfo);
		}

		/// <summary>
		/// The first call groups every SysTrumpStar row by id. Each lookup then scans that id's
		/// list for the row whose lvl equals star, and returns null when the id or the star is
		/// absent.
		/// </summary>
		public static SysTrumpStar GetSysTrumpStarByID(int id, int star)
		{
			if (m_TrumpStar == null)
			{
				m_TrumpStar = new Dictionary<int, List<SysTrumpStar>>();

				Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysTrumpStar>();
				foreach (var item in dic)
				{
					SysTrumpStar star1 = item.Value as SysTrumpStar;
					if (!m_TrumpStar.ContainsKey(star1.id))
					{
						m_TrumpStar[star1.id] = new List<SysTrumpStar>();
					}

					m_TrumpStar[star1.id].Add(star1);
				}
			}

			if (m_TrumpStar.ContainsKey(id))
			{
				foreach (var item in m_TrumpStar[id])
				{
					if (item.lvl == star)
					{
						return item;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Dereferences the looked-up row, so the id/star pair must exist; CanEvolve calls this
		/// only after its own lookup has returned a non-null row.
		/// </summary>
		public static int GetTrumpGroupByIDStar(uint id, int star)
		{
			var t = GetSysTrumpStarByID((int)id, star);
			return t.grade;
		}

		/// <summary>
		/// 根据宠物魂魄的soul_id拿到该宠物
		/// </summary>
		public static SysTrumpVo GetSysTrumpVoBySoulId(uint soulId)
		{
			foreach (SysTrumpVo trumpVo in SysTrumps)
			{
				if (trumpVo.soul_id == soulId)
					return trumpVo;
			}
			return null;
		}

		//根据宠物的信息生成一个宠物的Active信息
		public static TrumpVo GeneralActiveTrumpVo(PTrumpActive info)
		{
			// Copies the active record into a temporary PTrump; only the first talent skill is
			// kept, and it becomes 0 when the list is empty.
			PTrump trumpTmp = new PTrump();
			trumpTmp.trumpId = info.trumpId;
			trumpTmp.star = info.star;
			trumpTmp.grade = info.grade;
			trumpTmp.fightPoint = info.fightPoint;
			trumpTmp.normalSkills = info.normalSkills;
			trumpTmp.talentSkill = (0 < info.talentSkills.Count) ? info.talentSkills[0] : 0;

			TrumpVo trumpVo = new TrumpVo();
			// The attribute block travels on a fresh TrumpVo, so the builder updates this object
			// through SetTrumpVo instead of creating a new one.
			trumpVo.attr = info.attr;

			return GeneralActiveTrumpVo(trumpTmp, trumpVo);
		}

		public static TrumpVo GeneralActiveTrumpVo(List<PTrump> trumpList, uint petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
		{
			return GeneralActiveTrumpVo(null, trumpList, petHp, isMine, isDead, mapId);
		}

		/// <summary>
		/// Wraps the single record in a one-item list and forwards it to the builder together with
		/// the existing TrumpVo.
		/// </summary>
		public static TrumpVo GeneralActiveTrumpVo(PTrump ptrump, TrumpVo vo, uint petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
		{
			return GeneralActiveTrumpVo(vo, new List<PTrump>() { ptrump });
		}

		/// <summary>
		/// When result is null, a new TrumpVo is created from trumpList[0]; otherwise that object
		/// is filled in place. Only the first list entry is read, so the list must not be empty.
		/// </summary>
		public static TrumpVo GeneralActiveTrumpVo(TrumpVo result, List<PTrump> trumpList, uint petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
		{
			// The map is looked up even for mapId 0. When no map is found, both the PVE death
			// check and the FengYunBang HP branch are skipped.
			SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
			if (isDead && map != null && map.pet_revive == 0)
				return null; // 宠物死亡，PVE下没有复活值，不需要生成宝物

			if (result == null)
				result = CreateTrumpVo(trumpList[0]);
			else
				SetTrumpVo(trumpList[0], result);

			List<uint> hudunSkillids = new List<uint>();

			hudunSkillids.Add(trumpList[0].trumpId);

			// The talent skill from config, not the one on the record, decides which special
			// effect is registered.
			if (result != null && result.SysTrump != null)
			{
				SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(result.SysTrump.talent_skill);
				if (skill != null)
				{
					ParseSpecEffect(result, skill);
				}
			}
			
			// 风云榜上宠物的血量
			if (map != null && map.type == (byte)MapTypeConst.MultiCopy && map.subtype == (byte)DungeonConst.SubType.FengYunBang)
			{
				uint petHp1 = Singleton<LingBaoGroupMode>.Instance.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, TrumpVo.long2int(result.Id));
				// The stored value is read as ten-thousandths of max HP and clamped to 10000. For
				// example, 2500 with Hp 8000 gives CurHp 2000.
				petHp1 = Math.Min(petHp1, 10000);
				result.CurHp = (uint)(petHp1 * 0.0001F * result.Hp);
			}
			else if (isDead)
			{
				result.CurHp = 0;
			}
			else if (petHp > 0)
			{
				result.CurHp = petHp;
			}

			// Runs after CurHp is set, so the saved base attributes include the final HP.
			Singleton<BuffMode>.Instance.SaveTrumpBaseAttr(result);
			return result;
		}

		/// <summary>
		/// Translates skill.spcID into a TrumpSpecialEffectVo. Each case first checks the array
		/// length, and fields stay at their defaults when the config array is too short. Unknown
		/// ids and GM_MP return early without registering an effect.
		/// </summary>
		private static void ParseSpecEffect(TrumpVo trumpVo, SysSkillBaseVo skill)
		{
			if (skill == null)
				return;

			TrumpSpecialEffectVo se = new TrumpSpecialEffectVo();
			switch (skill.spcID)
			{
				case (int)SpecialEffectEnum.BUFF:
					se.rate = skill.buff_condition;
					int[] buffId = skill.buff_id;
					// The two buff ids and the skill name are stored only when at least two ids
					// exist; intArg3 is set from buff_target either way.
					if (buffId.Length > 1)
					{
						se.intArg1 = buffId[0];
						se.intArg2 = buffId[1];
						se.strArg = skill.name;
					}

					se.intArg3 = skill.buff_target;
					break;

				case (int)SpecialEffectEnum.BATTLE_READY_BUFF:
					int[] arr = skill.spcArg;
					if (arr.Length > 2)
					{
						se.rate = arr[0];
						se.intArg1 = arr[1];
						se.intArg2 = arr[2];
					}
					break;

				case (int)SpecialEffectEnum.AUTO_DROP_BUFF:
					arr = skill.spcArg;
					if (arr.Length > 1)
					{
						se.rate = arr[0];
						se.intArg1 = arr[1];
					}
					break;
				case (int)SpecialEffectEnum.CHANGE_BUFF:
					arr = skill.spcArg;
					// Needs five values; the first three fill the int args and the last two form
					// the effects array.
					if (arr.Length > 4)
					{
						se.intArg1 = arr[0];
						se.intArg2 = arr[1];
						se.intArg3 = arr[2];
						se.effects = new int[] { arr[3], arr[4] };
					}
					break;

				case (int)SpecialEffectEnum.BUFF2:
					se.rate = skill.buff_condition;
					int[] buffId2 = skill.buff_id;
					if (buffId2.Length > 1)
					{
						se.intArg1 = buffId2[0];
						se.intArg2 = buffId2[1];
					}

					int[] spcArg = skill.spcArg;
					//第三个参数为目标使用技能暴动
					if (spcArg.Length > 0)
					{
						se.intArg3 = spcArg[0];
					}
					break;

				case (int)SpecialEffectEnum.HUDUN:
					int[] arr2 = skill.spcArg;
					// The fourth value goes to startEffect, not to rate.
					if (arr2.Length > 3)
					{
						se.intArg1 = arr2[0];
						se.intArg2 = arr2[1];
						se.intArg3 = arr2[2];
						se.startEffect = arr2[3];
					}
					break;

				case (int)SpecialEffectEnum.ATTACK_BUFF:
					int[] arr10 = skill.spcArg;
					if (arr10.Length > 2)
					{
						se.intArg1 = arr10[0];
						se.intArg2 = arr10[1];
						se.intArg3 = arr10[2];
					}
					break;

				case (int)SpecialEffectEnum.START_BUFF:
					int[] arr3 = skill.spcArg;
					if (arr3.Length > 2)
					{
						se.intArg1 = arr3[0];
						se.intArg2 = arr3[1];
						se.intArg3 = arr3[2];
					}
					break;

				case (int)SpecialEffectEnum.END_BUFF:
					int[] arr4 = skill.spcArg;
					if (arr4.Length > 2)
					{
						se.intArg1 = arr4[0];
						se.intArg2 = arr4[1];
						se.intArg3 = arr4[2];
					}
					break;

				case (int)SpecialEffectEnum.ON_ROUND_END_BUFF:
					int[] arr5 = skill.spcArg;
					if (arr5.Length > 3)
					{
						se.rate = arr5[0];
						se.intArg1 = arr5[1];
						se.intArg2 = arr5[2];
						se.intArg3 = arr5[3];
					}
					break;

				case (int)SpecialEffectEnum.ON_ENTER_GROUND:
					int[] arr6 = skill.spcArg;
					if (arr6.Length > 1)
					{
						se.intArg1 = arr6[0];
						se.intArg2 = arr6[1];
					}
					break;

				case (int)SpecialEffectEnum.ANGRY:
					int[] arr7 = skill.spcArg;
					if (arr7.Length > 1)
					{
						se.rate = arr7[0];
						se.intArg1 = arr7[1];
					}
					break;

				case (int)SpecialEffectEnum.CONTINUE:
					int[] arr8 = skill.spcArg;
					if (arr8.Length > 0)
					{
						se.rate = arr8[0];
					}
					break;

				case (int)SpecialEffectEnum.ON_NORMAL_DIE:
					int[] arr9 = skill.spcArg;
					if (arr9.Length > 1)
					{
						se.intArg1 = arr9[0];
						se.startEffect = arr9[1];
					}
					break;

				case (int)SpecialEffectEnum.ON_NORMAL_HP:
					int[] arr91 = skill.spcArg;
					if (arr91.Length > 0)
					{
						se.intArg1 = arr91[0];
					}
					break;

				case (int)SpecialEffectEnum.BUFF_MANA:
					int[] arr92 = skill.spcArg;
					if (arr92.Length > 0)
					{
						se.intArg1 = arr92[0];
					}
					break;

				case (int)SpecialEffectEnum.TARGET_BUFF:
					int[] arr11 = skill.spcArg;
					if (arr11.Length > 1)
					{
						se.intArg1 = arr11[0];
						se.intArg2 = arr11[1];
					}
					break;

				case (int)SpecialEffectEnum.AI_BUFF:
					// Reads no config array; the effect carries the skill id with rotationForMain
					// set.
					se.skillId = skill.id;
					se.rotationForMain = true;
					break;

				case (int)SpecialEffectEnum.HIGH_BARUT_BUFF:
					int[] arr12 = skill.spcArg;
					if (arr12.Length > 1)
					{
						se.rate = arr12[0];
						se.intArg1 = arr12[1];
					}
					break;

				case (int)SpecialEffectEnum.FIELD_BUFF:
					// Takes its single argument from data_fixed rather than spcArg.
					se.intArg1 = skill.data_fixed;
					break;
				case (int)SpecialEffectEnum.GM_MP:
					// This value is written directly onto the trump as addMasterMpRecover, and no
					// special effect is registered for it.
					int[] mp = skill.spcArg;
					if (mp.Length > 0)
					{
						trumpVo.addMasterMpRecover = (uint)((float)(mp[0])/10000);
					}
					return;

				default:
					return;
			}
			// Effects are grouped by spcID, so one trump can hold several effects of the same
			// type.
			SetSpecialEffect(trumpVo, se, skill.spcID);
		}

        /// <summary>
        /// 宠物天赋技能是否开启
        /// </summary>
        public static bool TalentSkillIsOpen()
        {
            // With the default TalentSkillOpenLv of 0, any non-negative player level passes.
            return MeVo.instance.Level >= (long)TalentSkillOpenLv;
        }

		/// <summary>
		/// 获取宠物技能学习栏数
		/// </summary>
		/// <param name="title">宠物的进阶次数</param>
		/// <returns></returns>
		public static byte GetPetLearnSkillHoleCount(byte title)
		{
			// For example, title 2 gives 6 slots and title 4 or above gives the cap of 8. The
			// addition is done in int, so a large byte cannot wrap before Math.Min.
			return (byte)Math.Min(LearnSkillMax, title + 4); //宠物在0阶的就有4个技能学习栏
		}

		/// <summary>
		/// 获取宠物的类型描述
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string GetPetTypeDesc(byte type)
		{
			// Types other than the two listed give an empty string.
			switch (type)
			{
				case (byte)PetTypeConst.Ke://神兽
					return LanguageManager.GetWord("TrumpLogic_800");
				case (byte)PetTypeConst.Yao://宠物
					return LanguageManager.GetWord("TrumpLogic_900");
			}
			return string.Empty;
		}

		/// <summary>
		/// 获取宠物的品质描述
		/// </summary>
		/// <param name="title"></param>
		/// <returns></returns>
		public static string GetPetQualityDesc(byte title)
		{
			// Each known title returns its localized word inside an NGUI color tag; other values
			// give an empty string.
			switch ((PetTitleConst)title)
			{
				case PetTitleConst.PuTong:
					return string.Format("[09C600]{0}[-]", LanguageManager.GetWord("TrumpLogic_1000"));
				case PetTitleConst.GaoJi:
					return string.Format("[009CED]{0}[-]", LanguageManager.GetWord("TrumpLogic_1100"));
				case PetTitleConst.XiYou:
					return string.Format("[dc36ff]{0}[-]", LanguageManager.GetWord("TrumpLogic_1200"));
				case PetTitleConst.ChuanShuo:
					return string.Format("[FF6600]{0}[-]", LanguageManager.GetWord("TrumpLogic_1300"));
			}
			return string.Empty;
		}

		/// <summary>
		/// 把特殊效果登记到宠物的对应类型下
		/// </summary>
		private static void SetSpecialEffect(TrumpVo trumpVo, TrumpSpecialEffectVo specEff, int specType)
		{
			List<TrumpSpecialEffectVo> list;
			// The list for a type is created on its first effect, and later effects of the same
			// type are appended, with no de-duplication.
			if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
			{
				list = trumpVo.trumpSpecialEffects[specType];
			}
			else
			{
				list = new List<TrumpSpecialEffectVo>();
				trumpVo.trumpSpecialEffects.Add(specType, list);
			}
			list.Add(specEff);
		}

		public static void AddTrumpPropertyByType(TrumpVo vo, int type, int data_per, int data_fixed)
		{
			vo.AddAttrById(type, data_per, data_fixed);
		}

		/// <summary>
		/// HP and MP are reset after the attributes are added, so they match the new totals.
		/// </summary>
		private static void AddTrumpProperty(TrumpVo result, TrumpVo item)
		{
			result.setAttrByAdd(item);
			result.resetHpMp();
		}

		public static TrumpVo CreateTrumpVo(PTrump trump)
		{
			TrumpVo vo = new TrumpVo();
			SetTrumpVo(trump, vo);
			return vo;
		}

		/// <summary>
		/// An explicit roleId sets the owner; the other overloads pass 0, which SetTrumpVo treats
		/// as the local player.
		/// </summary>
		public static TrumpVo CreateTrumpVo(PTrump trump, ulong roleId)
		{
			TrumpVo vo = new TrumpVo();
			SetTrumpVo(trump, vo, roleId);
			return vo;
		}

		/// <summary>
		/// Builds the protocol record from config first, so the talent and normal skills come from
		/// the table rows.
		/// </summary>
		public static TrumpVo CreateTrumpVo(uint trumpId, byte grade = 1, byte star = 0, byte transLvl = 0)
		{
			return CreateTrumpVo(CreatePTrump(trumpId, grade, star, transLvl));
		}

		public static TrumpVo CreateTrumpVo(PTrumpSnapshot pTrumpShot)
		{
			PTrump trump = CreatePTrump(pTrumpShot);
			return CreateTrumpVo(trump);
		}

		/// <summary>
		/// 根据配置生成宠物的协议数据
		/// </summary>
		public static PTrump CreatePTrump(uint trumpId, byte grade = 1, byte star = 0, byte transLvl = 0)
		{
			PTrump trump = new PTrump();
			trump.trumpId = trumpId;
			trump.grade = grade;
			trump.star = star;
			trump.transLvl = transLvl;

			uint[] normalSkills;
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
			if (sysTrump != null)
			{
				trump.talentSkill = sysTrump.talent_skill;
				normalSkills = sysTrump.normal_skill;
			}
			else
			{
				SysTrumpAdvance advance = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(trumpId);
				trump.talentSkill = advance.talent_skill;
				normalSkills = advance.normal_skill;
			}

			foreach (uint skillId in normalSkills)
			{
				trump.normalSkills.Add(skillId);
			}
			return trump;
		}

		public static PTrump CreatePTrump(PTrumpSnapshot pTrumpShot)
		{
			return null;
		}

		public static void SetTrumpVo(PTrump ptrump, TrumpVo vo, ulong roleId = 0)
		{
			// A roleId of 0 marks the trump as owned by the local player (MeVo).
			if (roleId == 0)
				vo.PlayerRoleId = MeVo.instance.Id;
			else
				vo.PlayerRoleId = roleId;

			vo.Id = ptrump.trumpId;
			vo.pTrump = ptrump;

			// The name comes from SysTrumpVo and falls back to SysTrumpAdvance; when both lookups
			// fail, only a debug log is written and Name is left unchanged.
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetSysTrump(ptrump.trumpId);
			if (sysTrump != null)
			{
				vo.Name = sysTrump.name;
			}
			else
			{
				SysTrumpAdvance advance = BaseDataMgr.instance.GetSysTrumpAdvance(ptrump.trumpId);
				if (advance != null)
					vo.Name = advance.name;
				else
					Debug.Log("宠物id出错");
			}
		}

		/// <summary>
		/// 生成宠物的普通技能列表, 已学会的标记为开启
		/// </summary>
		public static List<TrumpNormalSkillVo> CreateTrumpNormalSkillList(PTrump ptrump)
		{
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
			SysTrumpAdvance advance = BaseDataMgr.instance.GetSysTrumpAdvance(ptrump.trumpId);
			// The base config takes precedence over the advance config when both exist.
			uint[] skillIds = sysTrump != null ? sysTrump.normal_skill : advance.normal_skill;

			List<TrumpNormalSkillVo> list = new List<TrumpNormalSkillVo>();
			// There is one entry per configured skill in config order, marked open when the server
			// record already lists that skill id.
			for (int i = 0; i < skillIds.Length; i++)
			{
				TrumpNormalSkillVo skillVo = new TrumpNormalSkillVo();
				skillVo.id = skillIds[i];
				skillVo.isOpen = ptrump.normalSkills.Contains(skillIds[i]);
				list.Add(skillVo);
			}
			return list;
		}

		/// <summary>
		/// 生成宠物的转生技能列表
		/// </summary>
		public static List<TrumpNormalSkillVo> CreateTrumpTransSkillList(PTrump ptrump)
		{
			List<TrumpNormalSkillVo> list = new List<TrumpNormalSkillVo>();
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
			// A positive first rebirth cost adds two closed placeholder entries with no skill id;
			// otherwise the list is empty.
			if (sysTrump.rebirth_cost[0] > 0)
			{
				TrumpNormalSkillVo skillVo = new TrumpNormalSkillVo();
				skillVo.isOpen = false;
				list.Add(skillVo);

				skillVo = new TrumpNormalSkillVo();
				skillVo.isOpen = false;
				list.Add(skillVo);
			}
			return list;
		}

		private static void DicAddValue(Dictionary<PropertyConst, int> dic, PropertyConst key, int value)
		{
			// Repeated keys are summed instead of overwritten.
			if (dic.ContainsKey(key))
				dic[key] += value;
			else
				dic.Add(key, value);
		}

		/// <summary>
		/// 计算宠物的全部属性并写入宠物
		/// </summary>
		public static Dictionary<PropertyConst, int> calcTrumpAllProperty(TrumpVo trump)
		{
			Dictionary<PropertyConst, int> allDic = new Dictionary<PropertyConst, int>();
			Dictionary<PropertyConst, int> baseDic = getTrumpBasePropertyDic(trump);
			Dictionary<PropertyConst, int> equipDic = getTrumpEquipPropertyDic(trump);

			// The loop walks both dictionaries by position up to the larger count. The order only
			// affects insertion order, not the sums.
			for (int i = 0; i < Math.Max(baseDic.Count, equipDic.Count); i++)
			{
				if (i < baseDic.Count)
				{
					KeyValuePair<PropertyConst, int> pair = baseDic.ElementAt(i);
					DicAddValue(allDic, pair.Key, pair.Value);
				}
				if (i < equipDic.Count)
				{
					KeyValuePair<PropertyConst, int> pair = equipDic.ElementAt(i);
					DicAddValue(allDic, pair.Key, pair.Value);
				}
			}

			trump.setAttrByDict(allDic);
			return allDic;
		}

		public static Dictionary<PropertyConst, int> getTrumpBasePropertyDic(TrumpVo trump)
		{
			return new Dictionary<PropertyConst, int>();
		}

		/// <summary>
		/// 计算阵容(主宠和助战宠)的属性总和
		/// </summary>
		public static Dictionary<PropertyConst, int> GetTrumpSetPropertyDic(PTrumpSet set)
		{
			Dictionary<PropertyConst, int> result = new Dictionary<PropertyConst, int>();

			TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(set.mainId);
			Dictionary<PropertyConst, int> dic = calcTrumpAllProperty(trump);
			List<Dictionary<PropertyConst, int>> dicList = new List<Dictionary<PropertyConst, int>>();
			dicList.Add(dic);
			int maxCount = dic.Count;

			foreach (PKeyValue assist in set.assistList)
			{
				trump = Singleton<TrumpMode>.Instance.GetTrumpById(assist.val);
				dic = calcTrumpAllProperty(trump);
				dicList.Add(dic);
				if (dic.Count > maxCount)
				{
					maxCount = dic.Count;
				}
			}

			// maxCount is the size of the largest dictionary, so every entry of every dictionary
			// is visited once.
			for (int i = 0; i < maxCount; i++)
			{
				foreach (Dictionary<PropertyConst, int> item in dicList)
				{
					if (i < item.Count)
					{
						KeyValuePair<PropertyConst, int> pair = item.ElementAt(i);
						DicAddValue(result, pair.Key, pair.Value);
					}
				}
			}
			return result;
		}

		public static Dictionary<PropertyConst, int> getTrumpMarkPropertyDic(TrumpVo trump)
		{
			return new Dictionary<PropertyConst, int>();
		}

		public static Dictionary<PropertyConst, int> getTrumpSkillPropertyDic(TrumpVo trump, out Dictionary<PropertyConst, int> percentAttrDic)
		{
			percentAttrDic = new Dictionary<PropertyConst, int>();
			return new Dictionary<PropertyConst, int>();
		}

		public static Dictionary<PropertyConst, int> getTrumpEquipPropertyDic(TrumpVo trump)
		{
			return new Dictionary<PropertyConst, int>();
		}

		/// <summary>
		/// 是否已拥有该宠物
		/// </summary>
		public static bool IsOwn(SysTrumpVo trump)
		{
			// Ownership is tested by config id through TrumpMode.
			return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) != null;
		}

		/// <summary>
		/// 魂魄是否足够召唤该宠物
		/// </summary>
		public static bool CanOwn(SysTrumpVo trump)
		{
			if (IsOwn(trump))
				return false;

			// The required amount is the config's compound_soul, because GetNeedStone returns that
			// value for a SysTrumpVo argument.
			int hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(trump.soul_id);
			int needNum = GetNeedStone(trump, 0, false);
			return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) == null && hasNum >= needNum;
		}

		/// <summary>
		/// Currently gives the same answer as CanOwn.
		/// </summary>
		public static bool CanOwn2(SysTrumpVo trump)
		{
			if (!CanOwn(trump))
				return false;

			return true;
		}

		/// <summary>
		/// 宠物是否可以进化
		/// </summary>
		public static bool CanEvolve(PTrump trump)
		{
			// Requires the trump to be owned and the evolve feature to be open.
			if (Singleton<TrumpMode>.Instance.IsOwnTrumpById(trump.trumpId) && OpenLevelLimitManager.CheckOpenState(TrumpEvolveOpenId))
			{
				SysTrumpStar trumpStar = GetSysTrumpStarByID((int)trump.trumpId, trump.star);
				// The star row for the current star supplies goods as an item id followed by the
				// required count.
				if (trumpStar == null || trumpStar.goods.Length <= 0)
					return false;

				// A star row whose grade is 2 or higher blocks evolving.
				if (GetTrumpGroupByIDStar(trump.trumpId, trump.star) >= 2)
					return false;

				int hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)trumpStar.goods[0]);
				int needNum = trumpStar.goods[1];
				// For example, goods {item, 30} with 30 of that item in the bag returns true.
				return hasNum >= needNum;
			}
			return false;
		}

		/// <summary>
		/// 宠物是否有培养属性未达上限
		/// </summary>
		public static bool IsNoTrainMax(PTrump trump)
		{
			if (Singleton<TrumpMode>.Instance.IsOwnTrumpById(trump.trumpId) && OpenLevelLimitManager.CheckOpenState(TrumpTrainOpenId))
			{
				SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
				int index = 0;
				foreach (PKeyValue train in trump.train)
				{
					if (train.val < getTrainAttMax(trump, sysTrump, (int)train.key, index))
						return true;
					index++;
				}
			}
			return false;
		}

		/// <summary>
		/// 宠物是否可以培养
		/// </summary>
		public static bool CanTrain(PTrump trump)
		{
			if (Singleton<TrumpMode>.Instance.IsOwnTrumpById(trump.trumpId) && OpenLevelLimitManager.CheckOpenState(TrumpTrainOpenId))
			{
				SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
				if (sysTrump != null && Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysTrump.soul_id) >= 1)
				{
					int index = 0;
					foreach (PKeyValue train in trump.train)
					{
						if (train.val < getTrainAttMax(trump, sysTrump, (int)train.key, index))
							return true;
						index++;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 宠物是否可以转生
		/// </summary>
		public static bool CanReborn(PTrump trump)
		{
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
			List<TrumpVo> allTrumps = Singleton<TrumpMode>.Instance.AllTrumps;
			if (sysTrump == null || allTrumps == null)
				return false;

			byte transLvl = trump.transLvl;
			uint[][] nextAtt = Singleton<TrumpMode>.Instance.GetAtt(trump.trumpId, (byte)(transLvl + 1));
			int hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysTrump.soul_id);
			uint needNum = nextAtt != null ? sysTrump.rebirth_cost[transLvl] : 0;
			return !CanTrain(trump) && nextAtt != null && hasNum >= needNum;
		}

		/// <summary>
		/// 获取培养属性的上限
		/// </summary>
		private static uint getTrainAttMax(PTrump trump, SysTrumpVo vo, int attr, int index)
		{
			if (trump.transLvl > 0)
				return vo.rebirth_limit[trump.transLvl - 1][index];

			uint max = 1000;
			if (vo != null)
			{
				foreach (uint[] att in vo.att)
				{
					if (att[0] == attr)
						max = att[2];
				}
			}
			return max;
		}

		/// <summary>
		/// The red dot for upgrade or topo currently follows CanTrain alone.
		/// </summary>
		public static bool CanUpgradeOrTopoTips(PTrump trump)
		{
			return CanTrain(trump);
		}

		/// <summary>
		/// 根据宠物id获取带颜色的宠物名称
		/// </summary>
		public static string GetPetName(uint trumpID)
		{
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpID);
			SysTrumpAdvance advance = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>(trumpID);
			if (sysTrump != null)
				return Singleton<TrumpMode>.Instance.GetTrumpColorName(trumpID, sysTrump.name);
			if (advance != null)
				return advance.name;
			return string.Empty;
		}

		/// <summary>
		/// 根据名字, 品级获取带品级的宠物名称
		/// </summary>
		/// <param name="quality"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string GetPetName(int quality, string name, bool showNum = true)
		{
			if (quality >= 12)
			{
				return string.Format("[fffc01]{0}[-]", name + (quality > 12 ? "+" + (quality - 12) : string.Empty));
			}
			if (quality >= 8)
			{
				return string.Format("[FF6600]{0}[-]", name + (quality > 8 ? "+" + (quality - 8) : string.Empty));
			}
			if (quality >= 5)
			{
				return string.Format("[dc36ff]{0}[-]", name + (quality > 5 ? "+" + (quality - 5) : string.Empty));
			}
			if (quality >= 2)
			{
				return string.Format("[009CED]{0}[-]", name + (quality > 2 ? "+" + (quality - 2) : string.Empty));
			}
			if (quality >= 0)
			{
				return string.Format("[00d124]{0}[-]", name + (quality > 0 ? "+" + (quality) : string.Empty));
			}
			return name;
		}

		/// <summary>
		/// index is 1-based and must stay within NormalSkillOpenQuality. For example, index 2 reads
		/// quality 1, and "10" plus the localized suffix is inserted into the format word.
		/// </summary>
		public static string GetNormalSkillOpenCondition(int index)
		{
			string word = LanguageManager.GetWord("TrumpLogic_1400"); 
			byte quality = NormalSkillOpenQuality[index - 1];
            return string.Format(word, quality * 10 + LanguageManager.GetWord("TrumpLogic_1500"));
		}

		/// <summary>
		/// 宠物颜色的边框
		/// </summary>
		/// <param name="quality"></param>
		/// <returns></returns>
		public static string GetTrumpColorBorder(int quality)
		{
			if (quality >= 12)
			{
				return "frame_item_Y";
			}
			if (quality >= 8)
			{
				return "frame_item_O";
			}

			if (quality >= 5)
			{
				return "frame_item_P";
			}

			if (quality >= 2)
			{
				return "frame_item_B";
			}
			if (quality >= 0)
			{
				return "frame_item_G";
			}
			return "frame_item_G";
		}

		/// <summary>
		/// Expects child widgets named icon, pzk and optional lock. A null skill clears both
		/// sprites and shows the lock according to isLock; a real skill hides the lock and sets the
		/// icon from the SkillIcon atlas and the frame from the skill color.
		/// </summary>
		public static void setSkillItem(SysSkillBaseVo skill, GameObject go, bool isGray = false, bool isLock = false)
		{
			UISprite skillIconSprite = NGUITools.FindInChild<UISprite>(go, "icon");
			UISprite bgSprite = NGUITools.FindInChild<UISprite>(go, "pzk");
			UISprite lockSpr = NGUITools.FindInChild<UISprite>(go, "lock");
			if (null == skill)
			{
				bgSprite.spriteName = null;
				skillIconSprite.spriteName = null;
				if (lockSpr != null)
					NGUITools.SetActive(lockSpr, isLock);
			}
			else
			{
				if (lockSpr != null)
					NGUITools.SetActive(lockSpr, false);
				skillIconSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
				skillIconSprite.IsGray = isGray;
				skillIconSprite.spriteName = skill.icon.ToString();
				bgSprite.spriteName = UIUtils.getItemFrameNameByColor(skill.color);
			}
		}

		/// <summary>
		/// Returns the required item id when the item equipped at position num matches it, and 0
		/// otherwise.
		/// </summary>
		public static int CheckEquip(PTrump pet, int num)
		{
			int needItem = GetNeedEquip(pet, num);
			if (Singleton<TrumpMode>.Instance.GetPetEquipByPos(pet, (uint)num) == needItem)
			{
				return needItem;
			}

			return 0;
		}

		public static int GetNeedEquip(PTrump trump, int num)
		{
            return 0;
		}

		public static int[] GetPetNeedEquips(uint type, uint grade)
		{
			return null;
		}

		/// <summary>
		/// Counts how many of equipId can be made from bag items, recursing through the recipes. A
		/// recipe string of "[]" means no recipe and gives 0.
		/// </summary>
		public static int CanCombine(uint equipId, bool exist = false, int neednum = 0)
		{
			SysItemVo equip = BaseDataMgr.instance.getGoodsVo(equipId);
			// In the recursive call, the count is (bag count + craftable count) / neednum, using
			// integer division.
			if (exist)
			{
				int c1 = Singleton<GoodsMode>.Instance.getGoodsCountInBag(equipId);
				int c2 = CanCombine(equipId);
				return (c1 + c2) / neednum;
			}
			if (equip.formula != "[]")
			{
				// The formula is parsed as pairs of material id and amount, and the result is the
				// smallest count across materials. For example, [A,2,B,1] with 5 A and 1 B in the
				// bag and no sub-recipes gives min(2, 1) = 1.
				int[] uds = StringUtils.GetArrayStringToInt(equip.formula);
				int c = -1;
				for (int i = 0; i < uds.Count(); i += 2)
				{
					int ccc = CanCombine((uint)uds[i], true, uds[i + 1]);
					if (ccc < c || c == -1)
					{
						c = ccc;
					}
				}
				return c;
			}
			return 0;
		}

		/// <summary>
		/// Accepts either a SysTrumpVo or a boxed uint config id and returns that config's
		/// compound_soul.
		/// </summary>
		public static int GetNeedStone(object trump, uint curEvlove, bool evolve)
		{
			SysTrumpVo _trump = null;
			if (trump is SysTrumpVo)
			{
				_trump = trump as SysTrumpVo;
			}
			if (trump is uint)
			{
				_trump = BaseDataMgr.instance.GetSysTrump((uint)trump);
			}


            return _trump.compound_soul;
		}

		#region 宠物排序

		/// <summary>
		/// 参考战斗力排序
		/// </summary>
		public static int SortTrump(TrumpVo a, TrumpVo b)
		{
			PTrump trumpA = a.pTrump;
			PTrump trumpB = b.pTrump;
			return (int)trumpA.fightPoint - (int)trumpB.fightPoint;
		}

		#endregion

		/// <summary>
		/// 根据attID和value取出宠物属性格式化后的属性字符
		/// </summary>
		/// <param name="attrbuteType"></param>
		/// <param name="attrbuteValue"></param>
		/// <returns></returns>
		public static string GetPropertyDes(int attrbuteType, int attrbuteValue)
		{
			// Produces the attribute name from VoUtils followed by "+" and the value.
			return VoUtils.GetRoleAttr(attrbuteType) + "+" + attrbuteValue;
		}

		/// <summary>
		/// 显示哪儿可以获得指定物品
		/// </summary>
		/// <param name="fbList">用于展示物品获得地的图标的控件容器</param>
		/// <param name="goodsId">物品ID</param>
		/// <param name="noneTips">不存在可获得地时的提示控件</param>
		/// <param name="onClickFunc">点击展示图标时的函数</param>
		/// <param name="showCopySubType">需要过滤的副本类型(多层传承版本增加)</param>
		/// <returns></returns>
		public static int[] SetFBInfo(List<GameObject> fbList, int goodsId, UILabel noneTips = null, UIWidgetContainer.VoidDelegate onClickFunc = null, int showCopySubType = 0)
		{
			foreach (GameObject go in fbList)
			{
				go.SetActive(false);
			}
			int[] sourceArr = CopyMode.GetGoodsCopySource((uint)goodsId, int.MaxValue, showCopySubType);

			if (sourceArr == null || sourceArr.Length == 0)
			{
				// When there is no source, the goods' use_tips text is shown in noneTips if it was
				// provided.
				if (noneTips != null)
				{
					noneTips.text = BaseDataMgr.instance.getGoodsVo((uint)goodsId).use_tips;
					noneTips.gameObject.SetActive(true);
				}
				return sourceArr;
			}
			else
			{
				if (noneTips != null)
					noneTips.gameObject.SetActive(false);
			}

			//==========未解锁层的提示特殊处理
			int cDn = 0;
			for (int i = 0; i < sourceArr.Length; i++) //有则创建,无则旧的隐藏
			{
				if (i >= fbList.Count)
				{
					fbList.Add(NGUITools.AddChild(fbList[0].transform.parent.gameObject, fbList[0].gameObject));
					fbList[i].transform.localScale = fbList[0].transform.localScale;
					fbList[i].name = (i + 1).ToString();

					// Only cloned slots get onClickFunc assigned here.
					fbList[i].GetComponent<Button>().onClick = onClickFunc;
				}
				fbList[i].SetActive(true);

				fbList[i].name = sourceArr[i].ToString();
				SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)sourceArr[i]);
				SysDungeonTreeVo _dTree = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)sourceArr[i]);
				// The dungeon tree node is replaced by its parent, so the num label shows the
				// parent's name.
				_dTree = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)_dTree.parentId);

				NGUITools.FindInChild<UILabel>(fbList[i], "num").text = _dTree.name;
				NGUITools.FindInChild<UILabel>(fbList[i], "name").text = mapVo.name.removeMiddleString(']', '·');
				//设置Icon
				UISprite iconSp = NGUITools.FindInChild<UISprite>(fbList[i], "fbicn");
				iconSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
				// The dungeon tree icon field is parsed as a monster id, and that monster's head
				// icon is shown.
				iconSp.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)sourceArr[i]).icon)).icon.ToString();


				//===============================================
				//未解锁增加提示
				UILabel tipsLabel = NGUITools.FindInChild<UILabel>(fbList[i], "tips");
				
				// Sources whose copy is not opened get the red locked tip and add to cDn.
				if (!Singleton<CopyControl>.Instance.IsCopyOpened((uint)sourceArr[i]))
				{
					tipsLabel.text = LanguageManager.GetWord("TrumpLogic_700");
					tipsLabel.color = ColorConst.RED_COLOR;
					tipsLabel.transform.gameObject.SetActive(true);
					++cDn;
				}
				else
				{
					tipsLabel.text = string.Empty;
				}
				//=================================================

				if (cDn > 0 && i >= 3)
				{
					break;
				}
			}
			return sourceArr;

		}

        #region 精怪红点

        /// <summary>
		/// 是否需要红点
		/// </summary>
        public static bool checkNeedTips()
        {
            if (Singleton<TrumpMode>.Instance.AllTrumps == null || !OpenLevelLimitManager.CheckOpenState((ushort)OpenLevelLimitEnums.OpenLevelLimit.Trump))
                return false;
            foreach (TrumpVo trumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if( CanUpgradeOrTopoTips(trumpVo.pTrump) || CanEvolve(trumpVo.pTrump) || CanReborn(trumpVo.pTrump))
                {
                    return true;
                }
            }
            if (checkTrumpCanSummon(TitleType.All))
            {
                return true;
            }
            return false; 
        }

		/// <summary>
		/// Same as checkNeedTips, but without the rebirth and summon checks.
		/// </summary>
		public static bool ShowPointAdd()
        {
            if (Singleton<TrumpMode>.Instance.AllTrumps == null || !OpenLevelLimitManager.CheckOpenState((ushort)OpenLevelLimitEnums.OpenLevelLimit.Trump))
                return false;
            foreach (TrumpVo trumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (CanUpgradeOrTopoTips(trumpVo.pTrump) || CanEvolve(trumpVo.pTrump))
                {
                    return true;
                }
            }
            return false; 
        }
		/// <summary>
		/// Has no guard on AllTrumps or on the trump feature; CanEvolve itself checks the evolve
		/// open id.
		/// </summary>
		public static bool CanEvolvePoint()
		{
			foreach (TrumpVo trumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
			{
				if (CanEvolve(trumpVo.pTrump))
				{
					return true;
				}
			}
			return false;
		}

        #region 可召唤宠物检查

        public enum TitleType
        {
            Normal, // 神兽
            GodPet, // 宠物
            All, // 全部
        }

        /// <summary>
        /// 是否需要显示红点
        /// </summary>
        public static bool checkTrumpCanSummon(TitleType type = TitleType.All)
        {
            if (SysTrumps == null)
                return false;
            foreach (SysTrumpVo vo in SysTrumps)
            {
                if (CanOwn2(vo))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 可强化进化宠物检查

        /// <summary>
        /// 妖仙是否可以强化
        /// </summary>
        public static bool checkUpgradeOrTopoTipsOrEvolveSummon(TitleType type = TitleType.All)
        {
            foreach (TrumpVo trumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (CanUpgradeOrTopoTips(trumpVo.pTrump) || CanEvolve(trumpVo.pTrump))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
		#endregion

	}
}
