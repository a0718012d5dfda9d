using com.game.data;
using com.game.manager;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.login;

namespace Assets.Scripts.com.game.module.Love
{
	/// <summary>
	/// Client wrapper for one partner skill: pairs the static config row (vo) with the server state
	/// (p); p stays null until the skill is unlocked.
	/// </summary>
	public class PartnerSkillVO {

		private SysPartnerSkillVo vo;
		private SysSkillBaseVo _skill;
		private PLoveSkill p;
		public PartnerSkillVO(SysPartnerSkillVo vo)
		{
			this.vo = vo;
		}

		/// <summary>
		/// Loaded lazily from the config skill id; updatePSkill replaces it with the server's skill
		/// id, so after unlock the level and icon follow the server.
		/// </summary>
		private SysSkillBaseVo skill
		{
			get{
				if (_skill == null) {
					_skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.skill);
				}
				return _skill;
			}
		}

		/// <summary>
		/// 更新技能进度
		/// </summary>
		/// <param name="sum">Sum.</param>
		public void updateProgress(uint sum)
		{
			// Progress updates before unlock are dropped, since there is no server record to hold
			// them.
			if (p != null) {
				p.sum = sum;
			}
		}

		public void updatePSkill(PLoveSkill p)
		{
			this.p = p;
			this._skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(p.skillid);
		}

		/// <summary>
		/// 技能图标
		/// </summary>
		/// <value>The skill icon.</value>
		public int skillIcon
		{
			get{
				return skill.icon;
			}
		}
		/// <summary>
		/// 未解锁
		/// </summary>
		/// <value><c>true</c> if is locked; otherwise, <c>false</c>.</value>
		public bool isLocked
		{
			get{
				return p == null;
			}
		}
		/// <summary>
		/// 当前进度
		/// </summary>
		/// <value>The cur progress.</value>
		public float curProgress
		{
			get{
				// Ratio of fed items to the current level's requirement, for example 30 fed of 120
				// needed gives 0.25; it can exceed 1 once enough is fed. Locked, max level, or no
				// requirement all give 0.
				if (isMaxLevel || p == null) {
					return 0;
				}
				uint needNum = needConsumeItemNum;
				if (needNum == 0) {
					return 0;
				}
				return p.sum * 1f / needNum;
			}
		}
		/// <summary>
		/// 可升级
		/// </summary>
		/// <value><c>true</c> if can upgrade; otherwise, <c>false</c>.</value>
		public bool canUpgrade
		{
			get{
				if (isMaxLevel || p==null) {
					return false;
				} else{
					return p.sum >= needConsumeItemNum;
				}
			}
		}
		/// <summary>
		/// 是否满级
		/// </summary>
		/// <value><c>true</c> if is max level; otherwise, <c>false</c>.</value>
		public bool isMaxLevel
		{
			get{
				// A next-skill id of 0 marks the last level.
				return skill.next == 0;
			}
		}

		/// <summary>
		/// 可投喂
		/// </summary>
		/// <value><c>true</c> if can feed; otherwise, <c>false</c>.</value>
		public bool canFeed
		{
			get{
				if (isMaxLevel || p==null) {
					return false;
				}
				// Feeding only needs at least one of the current level's item in the bag, not the
				// full amount.
				int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(consumeItemId);
				return count>0;
			}
		}

		/// <summary>
		/// 技能名称
		/// </summary>
		/// <value>The name of the skill.</value>
		public string skillName
		{
			get{
				return skill.name;
			}
		}

		/// <summary>
		/// 技能等级
		/// </summary>
		/// <value>The skill level.</value>
		public int skillLevel
		{
			get{
				return skill.skill_lvl;
			}
		}

		/// <summary>
		/// 解锁需要的亲密度
		/// </summary>
		/// <value>The need lover value.</value>
		public int unLockLoveValue
		{
			get{
				return vo.qinmi;
			}
		}
		/// <summary>
		/// 技能描述
		/// </summary>
		/// <value>The skill desc.</value>
		public string skillDesc
		{
			get{
				return skill.desc;
			}
		}

		public string nextSkillDesc
		{
			get{
				int nextLevelSkill = skill.next;
				if(nextLevelSkill!=0){
				SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)nextLevelSkill);
				return vo.desc;
				}
				return null;
			}
		}

		/// <summary>
		/// 升级需要消耗的道具数量
		/// </summary>
		/// <value>The need consume item number.</value>
		public uint needConsumeItemNum
		{
			get{
				// goods is indexed by level minus 1, so level 1 reads goods[0] as [itemId, count];
				// a level beyond the table gives 0.
				int index = skillLevel - 1;
				if (vo.goods.Length>index) {
					uint itemCount = vo.goods[index][1];
					return itemCount;
				}
				return 0;
			}
		}
		/// <summary>
		/// 升级需要的消耗道具ID
		/// </summary>
		/// <value>The consume item identifier.</value>
		public uint consumeItemId
		{
			get{
				int index = skillLevel - 1;
				if (vo.goods.Length>index) {
					uint itemId = vo.goods[index][0];
					return itemId;
				}
				return 0;
			}
		}

		public int id
		{
			get{
				return vo.id;
			}
		}

	}

}
