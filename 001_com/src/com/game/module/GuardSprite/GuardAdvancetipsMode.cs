/*
 * Supplies the data for the guard advance tips: the advance table row, its rewards, a colored
 * title, the preview model and the reward request. Instance methods look up SysGuardAdvance by the
 * level in the guard info given to the constructor. Title and model both use that row's level + 1.
 * AllAttr is static and reads GuardSpriteMode's current guard info, not the instance field. It
 * sums growth, talent, growth-scaled talent, skill and equipment attributes, and GetZhanli turns
 * that sum into a fight point for the player's job and level.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuardSprite
{

	internal class GuardAdvancetipsMode : AdvancetipsMode
	{
		private GuardInfoMsg_63_1 guardinfo;

		public GuardAdvancetipsMode(GuardInfoMsg_63_1 guardinfo)
		{
			this.guardinfo = guardinfo;
		}

		/// <summary>
		/// Each call reads the table again, keyed by the guard level cast to uint.
		/// </summary>
		public SysGuardAdvance GetDataVo()
		{
			return BaseDataMgr.instance.GetDataById<SysGuardAdvance>((uint)this.guardinfo.lvl);
		}

		public int[][] Rewards()
		{
			SysGuardAdvance dataVo = this.GetDataVo();
			return dataVo.rewards;
		}

		public string AdvanceName()
		{
			SysGuardAdvance dataVo = this.GetDataVo();
			string format = GoodsConst.ConvertColorFormat(dataVo.color, true);
			// The shown level is one above the row's level, so level 2 displays as 3. That text is
			// then inserted into the color format.
			string arg = string.Format(LanguageManager.GetWord("AdvancetipsView_200"), dataVo.level + 1);
			return string.Format(format, arg);
		}

		public void LoadMode(Action<BaseDisplay> modelLoadCallBack)
		{
			SysGuardAdvance dataVo = this.GetDataVo();
			GuardVo guardVo = new GuardVo();
			guardVo.guardID = dataVo.level + 1;
			Action<BaseDisplay> callback = null;
			// The delegate is declared first so that it can remove itself. It therefore runs only
			// once, calls the caller's callback, and then places, scales, shows and turns the
			// loaded model.
			callback = delegate(BaseDisplay display)
			{
				guardVo.ModelLoadCallBack -= callback;
				modelLoadCallBack(display);
				if (display.GoBase)
				{
					display.GoBase.transform.localPosition = new Vector3(0f, 60f, 0f);
					display.GoBase.transform.localScale = new Vector3(200f, 200f, 200f);
					(display as GuardDisplay).effectControler.SetVisible(true);
					display.GoBase.SetActive(true);
					display.ChangeDire(3);
				}
			};
			guardVo.ModelLoadCallBack += callback;
			DisplayCreater.CreateGuard(guardVo, false);
		}

		public void GetReward()
		{
			SysGuardAdvance dataVo = this.GetDataVo();
			// The request carries the row's level narrowed to a byte.
			Singleton<GuardSpriteControl>.Instance.request8((byte)dataVo.level);
		}

		/// <summary>
		/// Each source is merged by adding a new key or adding to an existing one. Talent gives
		/// talent × aptitude value, so talent 5 and value 20 give 100. Growth gives grow ×
		/// rate/10000 × talent × value, so 3 × 0.5 × 5 × 20 = 150, truncated to an int. Only the
		/// first ids of aptitude_max and grow_max and the first growth rate are used.
		/// </summary>
		public static Dictionary<PropertyConst, int> AllAttr()
		{
			GuardInfoMsg_63_1 guardinfo = Singleton<GuardSpriteMode>.Instance.guardinfo;
			SysGuardAdvance advanceVo = BaseDataMgr.instance.GetDataById<SysGuardAdvance>((uint)guardinfo.lvl);
			SysItemVo aptitudeItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)advanceVo.aptitude_max[0]);
			int[][] aptitudeAttrs = StringUtils.GetArrayStringToInt2(aptitudeItem.attr);
			SysItemVo growItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)advanceVo.grow_max[0]);
			int[] growRates = StringUtils.GetArrayStringToInt(growItem.attr);
			List<PKeyValue> guardGrowAttrs = Singleton<GuardSpriteMode>.Instance.GetGuardGrowAttrs(guardinfo.lvl);
			Dictionary<PropertyConst, int> attrs = new Dictionary<PropertyConst, int>();
			for (int i = 0; i < guardGrowAttrs.Count; i++)
			{
				PropertyConst growKey = (PropertyConst)((int)guardGrowAttrs[i].key);
				if (!attrs.ContainsKey(growKey))
				{
					attrs.Add(growKey, (int)guardGrowAttrs[i].val);
				}
				else
				{
					attrs[growKey] += (int)guardGrowAttrs[i].val;
				}
			}
			for (int i = 0; i < aptitudeAttrs.Length; i++)
			{
				PropertyConst talentKey = (PropertyConst)aptitudeAttrs[i][0];
				int talentValue = (int)guardinfo.talent * aptitudeAttrs[i][1];
				if (!attrs.ContainsKey(talentKey))
				{
					attrs.Add(talentKey, talentValue);
				}
				else
				{
					attrs[talentKey] += talentValue;
				}
			}
			for (int i = 0; i < aptitudeAttrs.Length; i++)
			{
				PropertyConst growthKey = (PropertyConst)aptitudeAttrs[i][0];
				int growthValue = (int)((float)guardinfo.grow * (growRates[0] / 10000f) * (float)guardinfo.talent * aptitudeAttrs[i][1]);
				if (!attrs.ContainsKey(growthKey))
				{
					attrs.Add(growthKey, growthValue);
				}
				else
				{
					attrs[growthKey] += growthValue;
				}
			}
			for (int i = 0; i < guardinfo.skillList.Count; i++)
			{
				// Each learned skill adds its table key and value. Repeated keys add up.
				PropertyConst skillKey = (PropertyConst)BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(guardinfo.skillList[i].val).key;
				int value = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(guardinfo.skillList[i].val).value;
				if (!attrs.ContainsKey(skillKey))
				{
					attrs.Add(skillKey, value);
				}
				else
				{
					attrs[skillKey] += value;
				}
			}
			for (int i = 0; i < Singleton<GuardSpriteMode>.Instance.GuardEquipList.Count; i++)
			{
				PropertyConst equipKey = (PropertyConst)0;
				int equipValue = 0;
				PGoods goods = Singleton<GuardSpriteMode>.Instance.GuardEquipList[i];
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
				// An item with extra attributes counts as att_max of base × (1 + 0.2 × star), so
				// base 100 at star 2 gives 140. Otherwise the first nonzero property in the
				// dictionary's enumeration order is used. Either way, each item adds one
				// attribute.
				if (equipVo.extra_attr.Length > 0)
				{
					equipKey = PropertyConst.att_max;
					equipValue = (int)
						(equipVo.extra_attr[0][2] + goods.star * (equipVo.extra_attr[0][2] * 0.2));
				}
				else
				{
					Dictionary<PropertyConst, int> equipProperty = new Dictionary<PropertyConst, int>();
					equipProperty = GoodsConst.GetEquipProperty(goods);
					foreach (PropertyConst propertyConst in equipProperty.Keys)
					{
						if (equipProperty[propertyConst] == 0)
						{
							continue;
						}
						equipKey = propertyConst;
						break;
					}
					equipValue = equipProperty[equipKey];
				}
				if (!attrs.ContainsKey(equipKey))
				{
					attrs.Add(equipKey, equipValue);
				}
				else
				{
					attrs[equipKey] += equipValue;
				}
			}
			return attrs;
		}

		public uint GetZhanli()
		{
			Dictionary<PropertyConst, int> dictionary = GuardAdvancetipsMode.AllAttr();
			// Combines the summed attributes with the player's attack type, taken from job, and
			// level.
			return 
				GoodsConst.CalcFightPoint(dictionary, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
		}
	}
}
