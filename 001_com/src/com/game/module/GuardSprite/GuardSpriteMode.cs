/*
 * Holds the client state for the guard feature. Server replies are stored through the UpdateX
 * methods, and each one calls DataUpdate with its own code so views can tell what changed. Level,
 * talent and growth come from guardinfo and are checked against SysGuardAdvance config rows in
 * guardDic to decide whether a tip is shown. That result is cached and only recomputed after
 * NeedReCheckTips is set. The class also keeps the guard equipment list and a local flag for
 * showing the guard.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game.Public.LocalVar;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;


namespace com.game.module.GuardSprite
{
	//守护精灵模块数据管理
	internal class GuardSpriteMode : BaseMode<GuardSpriteMode>
	{
		/// <summary>
		/// Filled once when the object is built. The tip checks use the guard's level as the key,
		/// so a level missing from this dictionary makes them throw.
		/// </summary>
		public Dictionary<uint, object> guardDic = BaseDataMgr.instance.GetDicByType<SysGuardAdvance>();
		public Proto.GuardInfoMsg_63_1 guardinfo = null;
		public Proto.GuardAdvanceMsg_63_2 jinjiemsg = null;
		public Proto.GuardBlessExpireMsg_63_7 zfvtime = null;
		private bool isShowTips = false;
		private bool mNeedReCheckTips = false;

		public override bool ShowTips
		{
			get
			{
				// The cached value is returned until something sets NeedReCheckTips. After that,
				// the next read runs CheckShowTips once and clears the flag.
				if (mNeedReCheckTips)
				{
					isShowTips = CheckShowTips();
					mNeedReCheckTips = false;
				}
				return isShowTips;
			}
		}

		public bool NeedReCheckTips
		{
			get => mNeedReCheckTips;
			set => mNeedReCheckTips = value;
		}

		public bool CheckShowTips()
		{
			var info = guardinfo;
			if (info == null)
				return false;
			var guardAdvance = BaseDataMgr.instance.GetDataById<SysGuardAdvance>((uint)info.lvl);
			if (guardAdvance == null)
				return false;
			// Talent and growth are checked before the next-level lookup, so they still raise a
			// tip at the top level.
			if (CheckAptitudeTips() || CheckGrowupTips())
				return true;
			var nextGuard = BaseDataMgr.instance.GetDataById<SysGuardAdvance>((uint)(info.lvl + 1));
			if (nextGuard == null)
				return false;
			var goods = guardAdvance.goods;
			var item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goods[0]);
			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)item.id, -1);
			// For example, goods = {item, 5} gives true with 5 or more of that item in the bag and
			// false with 4.
			return goods[1] <= count;
		}

		public bool CheckAptitudeTips()
		{
			var guard =
			   (SysGuardAdvance)Singleton<GuardSpriteMode>.Instance.guardDic[
				  (uint)guardinfo.lvl];
			// aptitude_max[0] is the item id and aptitude_max[1] the talent cap. The tip shows
			// only while talent is below the cap and the bag holds at least one of that item.
			if (guard != null && guardinfo.talent < guard.aptitude_max[1])
			{
				uint id = (uint)guard.aptitude_max[0];
				int _count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, -1);
				if (_count > 0)
				{
					return true;
				}
			}
			return false;
		}

		public bool CheckGrowupTips()
		{
			var guard =
				Singleton<GuardSpriteMode>.Instance.guardDic[(uint)guardinfo.lvl] as
					SysGuardAdvance;
			// This uses the same rule as CheckAptitudeTips, applied to grow and grow_max.
			if (guard != null && guardinfo.grow < guard.grow_max[1])
			{
				uint id = (uint)guard.grow_max[0];
				int _count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, -1);
				if (_count > 0)
				{
					return true;
				}
			}
			return false;
		}


		public List<uint> GuardAdvancedIdList
		{
			get;
			private set;
		}


		/// <summary>
		/// Rebuilds the list of model ids from every config row up to one level past the current
		/// one. At level 3 that means rows with level 4 or below. At level 0 the list stays empty.
		/// The order follows the dictionary's enumeration.
		/// </summary>
		public void InitConfig()
		{
			GuardAdvancedIdList = new List<uint>();
			foreach (SysGuardAdvance item in guardDic.Values)
			{
				if (guardinfo.lvl == 0 || item.level > guardinfo.lvl + 1)
					continue;
				GuardAdvancedIdList.Add((uint)item.model);
			}
		}

		public void UpdateGuardinfoMsg(GuardInfoMsg_63_1 msg)
		{
			// A level change is only announced when earlier info exists and the new level is above
			// 1. The tips view gets the old info, because guardinfo is replaced afterwards.
			if (guardinfo != null && guardinfo.lvl != msg.lvl && msg.lvl > 1)
			{
				Singleton<AdvancetipsView>.Instance.OpenView(new GuardAdvancetipsMode(guardinfo));
				DataUpdate(UPDATE_GUARD_STOPAUTO);
			}
			// guardinfo is assigned before InitConfig, because InitConfig reads the new level.
			guardinfo = msg;
			InitConfig();
			DataUpdate(UPDATE_CODE_1);
		}

		public List<PKeyValue> GetGuardGrowAttrs(uint lv = 0)
		{
			// Takes the second column of the first six att rows and pairs each one with a fixed
			// attribute key: 33, 8, 9, 1, 12, 14. The lv parameter defaults to 0, which looks up
			// the config row with id 0.
			var guardData = BaseDataMgr.instance.GetDataById<SysGuardAdvance>(lv);
			var key1 = new PKeyValue();
			key1.key = 33u;
			key1.val = (uint)guardData.att[0][1];
			var key2 = new PKeyValue();
			key2.key = 8u;
			key2.val = (uint)guardData.att[1][1];
			var key3 = new PKeyValue();
			key3.key = 9u;
			key3.val = (uint)guardData.att[2][1];
			var key4 = new PKeyValue();
			key4.key = 1u;
			key4.val = (uint)guardData.att[3][1];
			var key5 = new PKeyValue();
			key5.key = 12u;
			key5.val = (uint)guardData.att[4][1];
			var key6 = new PKeyValue();
			key6.key = 14u;
			key6.val = (uint)guardData.att[5][1];
			return new List<PKeyValue>
			{
				key1,
				key2,
				key3,
				key4,
				key5,
				key6
			};
		}

		public void UpdateJinjieMsg(GuardAdvanceMsg_63_2 msg)
		{
			// When the level in an advance reply differs from the previous reply, a full info
			// request is sent so that UpdateGuardinfoMsg runs with the new level. The first reply
			// is only stored.
			if (jinjiemsg != null && jinjiemsg.lvl != msg.lvl)
			{
				Singleton<GuardSpriteControl>.Instance.request1();
			}
			jinjiemsg = msg;
			DataUpdate(UPDATE_CODE_2);
		}

		public void UpdateZiZhiMsg(GuardTalentUpMsg_63_3 zz)
		{
			zizhi = zz;
			DataUpdate(UPDATE_CODE_3);
		}

		public void UpdateGrowUpMsg(GuardGrowUpMsg_63_4 g)
		{
			grow = g;
			DataUpdate(UPDATE_CODE_4);
		}

		public void UpdateSkillMsg()
		{
			DataUpdate(UPDATE_CODE_5);
		}
		public void UpdateSkillUpMsg(GuardSkillUpdateMsg_63_6 msg)
		{
			skillupdata = msg;
			// guardinfo must already be set. The shared skill list is what later reads of
			// guardinfo see.
			guardinfo.skillList = msg.skillList;
			DataUpdate(UPDATE_CODE_6);
		}

		public void UpdateZFvMsg()
		{
			DataUpdate(UPDATE_CODE_7);
		}

		public void UpdatelqjlMsg()
		{
			DataUpdate(UPDATE_CODE_8);
		}
		public void UpdateImage()
		{
			DataUpdate(UPDATE_CODE_9);
		}


		public List<SysGuardAdvance> Skillwing()
		{
			List<SysGuardAdvance> List1 = new List<SysGuardAdvance>();
			foreach (object item in guardDic.Values)
			{
				var t = (SysGuardAdvance)item;
				if (t.skill.Length > 0 && t.skill[1] != 0)
				{
					List1.Add(t);
				}
			}
			return List1;
		}
		/// <summary>
		/// These codes go to DataUpdate. UpdateWingEquip is a const, so it can be used in case
		/// labels, and UPDATE_CODE_12 has the same value.
		/// </summary>
		public readonly int UPDATE_CODE_1 = 1;
		public readonly int UPDATE_CODE_2 = 2;
		public readonly int UPDATE_CODE_3 = 3;
		public readonly int UPDATE_CODE_4 = 4;
		public readonly int UPDATE_CODE_5 = 5;
		public readonly int UPDATE_CODE_6 = 6;
		public readonly int UPDATE_CODE_7 = 7;
		public readonly int UPDATE_CODE_8 = 8;
		public readonly int UPDATE_CODE_9 = 9;
		public readonly int UPDATE_CODE_10 = 10;
		public const int UpdateWingEquip = 12;
		public readonly int UPDATE_CODE_12 = UpdateWingEquip;
		public readonly int UPDATE_GUARD_STOPAUTO = 13;

		public Proto.GuardTalentUpMsg_63_3 zizhi;
		public Proto.GuardGrowUpMsg_63_4 grow;
		public Proto.GuardSkillUpdateMsg_63_6 skillupdata;


		public List<PGoods> GuardEquipList = new List<PGoods>();
		//自动接收翅膀装备
		public void UpdataWingEquip(List<PGoods> goodsInfo)
		{
			// An empty list takes the incoming list itself. Otherwise only goodsInfo[0] is merged:
			// it replaces any entry with the same pos, or is appended when none matches. For
			// example, with items at pos 1 and 2, an incoming pos 2 replaces the second item, and
			// an incoming pos 3 is added.
			if (GuardEquipList.Count == 0)
			{
				GuardEquipList = goodsInfo;
			}
			else
			{
				bool IsAdd = true;
				for (int i = 0; i < GuardEquipList.Count; i++)
				{
					if (goodsInfo[0].pos == GuardEquipList[i].pos)
					{
						GuardEquipList[i] = goodsInfo[0];
						IsAdd = false;
					}
				}
				if (IsAdd)
				{
					GuardEquipList.Add(goodsInfo[0]);
				}
			}

			DataUpdate(UPDATE_CODE_12);
		}

		//刷新翅膀装备
		public void RemoveEquipInfo(List<uint> goodsId)
		{
			// Only goodsId[0] is used, and only the first entry with that id is removed.
			var itemInfo = GuardEquipList.Find(o => o.id == goodsId[0]);
			if (itemInfo != null)
			{
				GuardEquipList.Remove(itemInfo);
			}

			DataUpdate(UPDATE_CODE_12);
		}

		//获取装备
		public void UpdataGuardEquip2()
		{
			DataUpdate(UPDATE_CODE_10);
		}
		private string IsShowGuardKey = "IsShowGuardKey";

		public bool isShowGuard
		{
			// The stored value is the inverse of the property, so a stored false reads as the
			// guard being shown.
			get => !LocalVarManager.GetBool(IsShowGuardKey);
			set => LocalVarManager.SetBool(IsShowGuardKey, !value); //用户开启翅膀显示
		}
	}
}
