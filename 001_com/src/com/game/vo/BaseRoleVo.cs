/*
 * Holds a role's combat data (stats, level, skills, buffs and state bit flags) and keeps the
 * role's display in step with it. Most stats live in one dictionary keyed by PropertyConst, which
 * most typed properties and all bulk setters read and write through GetAttrValueById and
 * SetAttrById. AddBuff and removeBuff keep one buff per id. When a Controller is attached, they
 * also switch that buff's effect and any model scale on or off. Assigning StateFlag runs
 * CheckFlagLimit, which notifies DataUpdate listeners and then updates hiding, walking, the
 * collecting label, the meditation effect and the sit animation.
 */
using Com.Game.Module.Buff;
using System;
using System.Collections.Generic;
using com.game.data;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.manager;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.u3d.bases.display;
using com.game.module.fight.arpg;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.module.map;
using com.game.Public.core;
using com.game.utils;
using PCustomDataType;

namespace com.game.vo
{
	public class BaseRoleVo : DisplayVo
	{
        /// <summary>
        /// Code that CheckFlagLimit passes to DataUpdate on the controller's role data whenever the
        /// state flags are assigned.
        /// </summary>
        public static readonly int DATA_HP_UPDATE = 1;
        public uint mapId;
        public float attackTime;
        public float attackDistance;
        public bool isDie;
        public ulong lastHp;
        public uint guildId;
        public uint servId;
        public float damage_per = 1;
        bool _isVertigo;
        bool _isSilent;
        #region 属性数据
        /// <summary>
        /// Backing store for every stat that goes through SetAttrById. A key appears on its first
        /// write, and GetAttrValueById reads a missing key as 0, so an unset stat and a zero stat
        /// look the same.
        /// </summary>
        Dictionary<PropertyConst, UlongMixer> _allAtts = new Dictionary<PropertyConst, UlongMixer>();
        /// <summary>
        /// Level, rebirth level, attack type and fight point sit in their own holders outside
        /// _allAtts. The methods that walk the dictionary (setAttr, setAttrByAdd, setAttrWithDiv)
        /// therefore never reach them, except where they name FightPoint explicitly.
        /// </summary>
        IntMixer _level = new IntMixer();
        IntMixer _rebirthlevel = new IntMixer();
        UintMixer _attType = new UintMixer(0);	// 攻击方式（物理OR魔法）
        UlongMixer _fightPoint = new UlongMixer(0);	//战力矫正  这个是后端返回的
        #endregion

        int _interferenceNumber1 = 0;
        int _interferenceNumber2 = 0;
        int _interferenceNumber3 = 0;

        /// <summary>
        /// Backs HurtResist. It is kept apart from _allAtts, so setAttr, setAttrByAdd and
        /// setAttrWithDiv neither copy nor scale it.
        /// </summary>
        uint _hurtResist;

        /// <summary>
        /// 受到的伤害降低比例 10000为基数
        /// </summary>
        public uint HurtDownResist = 0;         // 伤害降低系数

        /// <summary>
        /// Written through IsUnbeatable. The getter also reports true when the eNoBeAttack state
        /// bit is set, so clearing this field alone doesn't end invulnerability.
        /// </summary>
        bool _isUnbeatable;

        /// <summary>
        /// 是否保持至下一张地图
        /// </summary>
        public bool NeedKeep = false;

        public float MoveRatio = 1f;

        public uint stiffOpp = 6000;                   //霸体

        public ulong CharmTargetID = 0;              //魅惑目标玩家ID
        public int CharmTargetType = -1;             //魅惑目标类型

        //	状态管理
        uint stateFlag = 0;                             //角色状态
        /// <summary>
        /// HUD label that CheckFlagLimit creates while another player is collecting. It is
        /// destroyed at the start of every CheckFlagLimit call.
        /// </summary>
        GameObject goCollectTxt;

        //扩散 20151015
        public float BuffSpreadEndTime = 0;
        public uint BuffSpreadId = 0;
        public uint BuffSpreadLvl;
        public int BuffSpreadPercent;

        //反射 20151015
        public float BuffReflectEndTime = 0f;
        public int BuffReflectHurtValue = 0;
        public bool BuffReflectHurtPercent = false;

        //吸收 20151015
        public float BuffAbsorbEndTime = 0f;
        public int BuffAbsorbValue = 0;
        public uint buffAbsortId = 0;

        //吸血 20151015
        public float BuffSuckBloodEndTime = 0f;
        public float BuffSuckBloodRate = 0f;
        public int BuffSuckBloodBuffLevel = 1;

        //伤害分摊 20151119
        public float BuffDamageShareEndTime = 0f;
        public BaseRoleVo BuffDamageShareRole = null;
        public float BuffDamageShareRate = 0f;

        //伤害反弹 20151119
        public float buffHurtMonEndTime = 0f;
        public float buffHurtMon = 0;
        public uint buffHurtMonId = 0;

        CacheDamageVo _cacheDamageVo;

        ActionControler _controller;

        /// <summary>
        /// Backing list for skills. The skills setter keeps it in ascending id order, which
        /// skillNormalVO relies on.
        /// </summary>
        List<uint> _skills =new List<uint>();

		/// <summary>
		/// Signature for DataUpdatedHandler listeners; the int is the code passed to DataUpdate,
		/// such as DATA_HP_UPDATE.
		/// </summary>
		public delegate	void	 MeMonsterDataUpateHandler(int code);                  //数据更新，会通知该handler，请使用DataUpdate()方法

		public List<uint>	 InitBuffList;
		/// <summary>
		/// Current buffs. AddBuff keeps at most one entry per buff id by dropping any entry with
		/// the same id before appending.
		/// </summary>
		List<BuffData> buffer = new List<BuffData>();		//Buff列表

        public MeMonsterDataUpateHandler DataUpdatedHandler;

        /// <summary>
        /// Looks up the first entry of skills, which is the lowest id once the setter has sorted
        /// the list; with no skills it returns null. Example: skills assigned [30, 10, 20] is
        /// stored as [10, 20, 30], so the table entry for 10 is returned.
        /// </summary>
        public SysSkillBaseVo skillNormalVO
        {
            get
            {
                if (skills.Count > 0)
                {
                    return BaseDataMgr.instance.GetSysSkillBaseVo(skills[0]);
                }
                return null;
            }
        }

        /// <summary>
        /// 服务器
        /// </summary>
        public CacheDamageVo CacheDamageVo
        {
            get
            {
                return _cacheDamageVo;
            }
            set
            {
                _cacheDamageVo = value;
            }
        }

        public virtual ActionControler Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
            }
        }

        private float modeScale = 1f;
        private Vector3 modeOriginScale = Vector3.zero;

        /// <summary>
        /// 技能,没有技能是0
        /// </summary>
        public List<uint> skills
        {
            get
            {
                return _skills;
            }
            // Sorts the assigned list in place and stores that same object rather than a copy, so
            // the caller's own list is reordered too.
            set
            {
                _skills = value;
                _skills.Sort();
            }
        }

        /// <summary>
        /// Filled by SetSkillList with the type 6 skills it separates out of the full list.
        /// </summary>
        public List<uint> equipSkillList = new List<uint>();

        public List<uint> m_ElfNSkillList = new List<uint>();

        /// <summary>
        /// Splits the given ids by the type of their skill table entry: type 6 goes to
        /// equipSkillList and the rest go to skills, whose setter sorts them. Ids with no table
        /// entry are dropped. Both lists are replaced, not merged. Example: [5, 9, 7] with 9 of
        /// type 6 gives skills [5, 7] and equipSkillList [9].
        /// </summary>
        public void SetSkillList(List<uint> list)
        {
            List<uint> skillList = new List<uint>();
            List<uint> xianSkillList = new List<uint>();
            for (int i = 0; i < list.Count; i++)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(list[i]);
                if (skillVo != null)
                {
                    if (skillVo.type == 6)
                    {
                        xianSkillList.Add(list[i]);
                    }
                    else
                    {
                        skillList.Add(list[i]);
                    }
                }
            }
            skills = skillList;
            equipSkillList = xianSkillList;
        }

        /// <summary>
        /// Assigning a list syncs the buffs to it instead of storing it, so the getter keeps
        /// returning the internal list.
        /// </summary>
        public List<BuffData> Buffer
		{
			get { return buffer; }
            set
            {
               

                // Walks backward so that removing an entry doesn't shift the entries not yet
                // visited. A buff is removed when the new list is null or holds no buff with its
                // id, and removeBuff also turns its effect off.
                for (int i = buffer.Count - 1; i >= 0; --i)
                {
                    BuffData buff = buffer[i];
                    if (value == null || value.Find(o => { return buff.id == o.id; }) == null)
                    {
                        removeBuff(buff.id);
                    }
                }

                if (value != null)
                {
                    // Every incoming buff goes through AddBuff. For an id already present, AddBuff
                    // replaces the entry without replaying its effect, so only ids new to the list
                    // start one.
                    foreach (BuffData buff in value)
                    {
                        AddBuff(buff);
                    }
                }

                // After the sync, a player that passes the change-card check gets its body
                // rebuilt, but only while the map camera is running and a controller is attached.
                if (this is PlayerVo && DisplayCreater.CheckChangeCard(this as PlayerVo) && MapControl.Instance.MyCamera != null && MapControl.Instance.MyCamera.IsRuning && Controller != null)
                {
                    (Controller.Me as PlayerDisplay).ChangeBody(this as PlayerVo, ChangedBody);
                }
            }
		}

		public int	 BufferCount
		{
			get { return buffer.Count; }
		}

		public List<BuffData> FindtBuffAll(Predicate<BuffData> match)
		{
			return buffer.FindAll(match);
		}

		/// <summary>
		/// Returns null for an index at or past the end of the buff list.
		/// </summary>
		public BuffData GetBuff(int index)
		{
			if (index < buffer.Count)
			{
				return buffer[index];
			}
			return null;
		}

		/// <summary>
		/// Returns the first buff with this id, or null; AddBuff keeps ids unique, so at most one
		/// normally matches.
		/// </summary>
		public BuffData GetBuffForBuffId(uint buffId)	//根据类型找
		{
			return buffer.Find(o => { return o.id == buffId; });
		}

		/// <summary>
		/// Calls each listener in the delegate's invocation list, in order, with the same code;
		/// with no listeners it does nothing. An exception thrown by one listener stops the rest
		/// from running.
		/// </summary>
		public  	void	 DataUpdate(int code = 0)
		{
			if (DataUpdatedHandler != null)
			{
				foreach (MeMonsterDataUpateHandler meMonsterDataUpateHandler in DataUpdatedHandler.GetInvocationList())
				{
					meMonsterDataUpateHandler(code);
				}
			}
		}

		//血和蓝需要把具体状态表示出来-----

		/// <summary>
		/// 当前血量
		/// </summary>
		public virtual ulong CurHp
		{
			get { return GetAttrValueById(PropertyConst.hp_cur); }
			set { SetAttrById(PropertyConst.hp_cur, value); }
		}

		/// <summary>
		/// 当前蓝量
		/// </summary>
		public virtual uint CurMp
		{
			// The stored ulong is cast to uint, so only its low 32 bits are returned.
			get { return (uint)GetAttrValueById(PropertyConst.mp_cur); }
			set { SetAttrById(PropertyConst.mp_cur, value); }
		}

		/// <summary>
		/// 等级
		/// </summary>
		public virtual int Level
		{
			get { return _level.Value; }
			set { _level.Value = value; }
		}

        /// <summary>
        /// 转生等级
        /// </summary>
        public virtual int RebirthLevel
        {
            get { return _rebirthlevel.Value; }
            set { _rebirthlevel.Value = value; }
        }

        /// <summary>
        /// 血量槽
        /// </summary>
        public virtual ulong Hp
        {
            get
            {
                // While ChangedBody is true, the stored maximum is multiplied by ChangeAttackRadio
                // on every read. The stored value itself is not changed, and the setter always
                // writes the unscaled value.
                ulong hp = GetAttrValueById(PropertyConst.hp);
                if (ChangedBody)
                    return hp *= ChangeAttackRadio;
                return hp;
            }
            set
            {
                SetAttrById(PropertyConst.hp, value);
            }
        }

		/// <summary>
		/// 蓝量槽
		/// </summary>
		public uint Mp
		{
			get { return (uint)GetAttrValueById(PropertyConst.mp); }
			set { SetAttrById(PropertyConst.mp, value); }
		}

		/// <summary>
		/// 攻击方式，魔法或者物理
		/// </summary>
		public AttType AttType
        {
			get { return (AttType)_attType.Value; }
			set { _attType.Value = (uint)value; }
		}

        /// <summary>
        /// 随机范围内的攻击力
        /// </summary>
        public uint Att
        {
            // Draws a random attack value whose lower bound is raised toward the maximum by luck,
            // capped at 100, using the bounds of the current attack type. Example: physical min
            // 100, max 200, luck 30 gives round(100 + 100 * 30 / 100) = 130, so the draw is
            // between 130 and 200. Luck 100 or more makes the lower bound equal the maximum. While
            // ChangedBody is true, the result is multiplied by ChangeAttackRadio.
            get
            {
                uint i_attvalue = 0;

                uint luck = Luck <= 100 ? Luck : 100;
                if (AttType == AttType.phy)
                {
                    i_attvalue = MathUtils.Random((uint)Math.Round(AttPMin + (AttPMax - AttPMin) * luck / 100f), AttPMax);
                }else
                {
                    i_attvalue = MathUtils.Random((uint)Math.Round(AttMMin + (AttMMax - AttMMin) * luck / 100f), AttMMax);
                }
                if (ChangedBody)
                    i_attvalue = i_attvalue * ChangeAttackRadio;
                return i_attvalue;
            }
        }

		/// <summary>
		/// 攻击上限
		/// </summary>
		public uint AttMax
		{
			get
			{
				// Any attack type other than phy selects the magic bounds; AttMin below follows
				// the same rule.
				if (AttType == AttType.phy)
				{
					return AttPMax;
				}
				return AttMMax;
			}
		}

		/// <summary>
		/// 攻击下限
		/// </summary>
		public uint AttMin
		{
			get
			{
				if (AttType == AttType.phy)
				{
					return AttPMin;
				}
				return AttMMin;
			}
		}

		/// <summary>
		/// 物理攻击力上限
		/// </summary>
		public uint AttPMax
		{
			get { return (uint)GetAttrValueById(PropertyConst.att_p_max); }
			set { SetAttrById(PropertyConst.att_p_max, value); }
		}

		/// <summary>
		/// 物理攻击力下限
		/// </summary>
		public uint AttPMin
		{
			get { return (uint)GetAttrValueById(PropertyConst.att_p_min); }
            set { SetAttrById(PropertyConst.att_p_min, value); }
		}

		/// <summary>
		/// 魔法攻击上限
		/// </summary>
		public uint AttMMax
		{
            get { return (uint)GetAttrValueById(PropertyConst.att_m_max); }
			set { SetAttrById(PropertyConst.att_m_max, value); }
		}

		/// <summary>
		/// 魔法攻击下限
		/// </summary>
		public uint AttMMin
		{
            get { return (uint)GetAttrValueById(PropertyConst.att_m_min); }
            set { SetAttrById(PropertyConst.att_m_min, value); }
		}

		/// <summary>
		/// 幸运值
		/// </summary>
		public uint Luck
		{
			get { return (uint)GetAttrValueById(PropertyConst.luck); }
            set { SetAttrById(PropertyConst.luck, value); }
		}

		/// <summary>
		/// 物理防御
		/// </summary>
		public uint DefP
		{
			get { return (uint)GetAttrValueById(PropertyConst.def_p); }
            set { SetAttrById(PropertyConst.def_p, value); }
		}

		/// <summary>
		/// 魔法防御
		/// </summary>
		public uint DefM
		{
			get { return (uint)GetAttrValueById(PropertyConst.def_m); }
            set { SetAttrById(PropertyConst.def_m, value); }
		}

		/// <summary>
		/// 忽略防御
		/// </summary>
		public uint DefRe
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_re); }
            set { SetAttrById(PropertyConst.def_re, value); }
		}

		/// <summary>
		/// 命中
		/// </summary>
		public uint Hit
		{
			get { return (uint)GetAttrValueById(PropertyConst.hit); }
            set { SetAttrById(PropertyConst.hit, value); }
		}

		/// <summary>
		/// 闪避
		/// </summary>
		public uint Dodge
		{
			get { return (uint)GetAttrValueById(PropertyConst.dodge); }
            set { SetAttrById(PropertyConst.dodge, value); }
		}

		/// <summary>
		/// 暴击
		/// </summary>
		public uint Crit
		{
			get { return (uint)GetAttrValueById(PropertyConst.crit); }
            set { SetAttrById(PropertyConst.crit, value); }
		}

		/// <summary>
		/// 韧性
		/// </summary>
		public uint Flex
		{
			get { return (uint)GetAttrValueById(PropertyConst.flex); }
            set { SetAttrById(PropertyConst.flex, value); }
		}

		/// <summary>
		/// 减少收到的物理伤害，减少伤害的公式为 敌方攻击力*（1-减少受到的物理伤害百分比）
		/// </summary>
		public uint HurtReP
		{
            get { return (uint)GetAttrValueById(PropertyConst.hurt_re_p); }
            set { SetAttrById(PropertyConst.hurt_re_p, value); }
		}

		/// <summary>
		/// 减少收到的魔法伤害
		/// </summary>
		public uint HurtReM
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_re_m); }
			set { SetAttrById(PropertyConst.hurt_re_m, value); }
		}

		/// <summary>
		/// 减少收到伤害，减少伤害的公式为 敌方攻击力*（1-减少受到的伤害百分比）
		/// </summary>
		public uint HurtRe
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_re); }
            set { SetAttrById(PropertyConst.hurt_re, value); }
		}

		/// <summary>
		/// 增加伤害物理（英雄专属）
		/// </summary>
		public uint HurtAddPer
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_add); }
			set { SetAttrById(PropertyConst.hurt_add, value); }
		}




        /// <summary>
        /// 增加物理伤害(万分比)
        /// </summary>
        public uint HurtAddPerP
		{
            get { return (uint)GetAttrValueById(PropertyConst.hurt_add_p); }
            set { SetAttrById(PropertyConst.hurt_add_p, value); }
		}

        /// <summary>
        /// 增加魔法伤害(万分比)
        /// </summary>
        public uint HurtAddPerM
		{
            get { return (uint)GetAttrValueById(PropertyConst.hurt_add_m); }
            set { SetAttrById(PropertyConst.hurt_add_m, value); }
		}

		/// <summary>
		/// Casts the int to AttType. Only phy picks the physical value; any other number, including
		/// one outside the enum, picks the magic one. GetHurtReByType and GetHurtByType choose the
		/// same way.
		/// </summary>
		public uint GetHurtAddPerByType(int attType)
		{
			AttType temp = (AttType)attType;
			if (temp == AttType.phy)
			{
				return HurtAddPerP;
			}
			return HurtAddPerM;
		}

		public uint GetHurtReByType(int attType)
		{
			AttType temp = (AttType)attType;
			if (temp == AttType.phy)
			{
				return HurtReP;
			}
			return HurtReM;
		}

        /// <summary>
        /// 物理技能伤害(万分比)
        /// </summary>
        public uint HurtP
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_p); }
            set { SetAttrById(PropertyConst.hurt_p, value); }
        }

        /// <summary>
        /// 魔法技能伤害(万分比)
        /// </summary>
        public uint HurtM
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_m); }
            set { SetAttrById(PropertyConst.hurt_m, value); }
        }

        public uint GetHurtByType(int attType)
        {
            if (attType == (int)AttType.phy)
            {
                return HurtP;
            }
            return HurtM;
        }

        /// <summary>
        /// 技能伤害(万分比) 不管物理魔法
        /// </summary>
        public uint Hurt
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt); }
            set { SetAttrById(PropertyConst.hurt, value); }
        }

		/// <summary>
		/// 最终伤害：速度快于和慢于，会增加伤害系数，用于显示，前端仅显示，伤害计算是服务器算
		/// </summary>
		public uint HurtFinal
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_final); }
            set { SetAttrById(PropertyConst.hurt_final, value); }
		}

		/// <summary>
		/// 移动速度
		/// </summary>
		public uint Speed
		{
			get { return (uint)GetAttrValueById(PropertyConst.speed); }
            set { SetAttrById(PropertyConst.speed, value); }
		}

		/// <summary>
		/// 攻击速度
		/// </summary>
		public uint AttSpeed
		{
			get { return (uint)GetAttrValueById(PropertyConst.att_speed); }
            set { SetAttrById(PropertyConst.att_speed, value); }
		}

		/// <summary>
		/// 火墙抗性
		/// </summary>
		public uint RatioFireWall
		{
			get { return (uint)GetAttrValueById(PropertyConst.ratio_fire_wall); }
            set { SetAttrById(PropertyConst.ratio_fire_wall, value); }
		}

		/// <summary>
		/// 雷霆抗性
		/// </summary>
		public uint RatioThunder
		{
            get { return (uint)GetAttrValueById(PropertyConst.ratio_thunder); }
            set { SetAttrById(PropertyConst.ratio_thunder, value); }
		}

		/// <summary>
		/// 冰霜抗性
		/// </summary>
		public uint RatioIceFrost
		{
			get { return (uint)GetAttrValueById(PropertyConst.ratio_ice_frost); }
            set { SetAttrById(PropertyConst.ratio_ice_frost, value); }
		}

        #region 火雷冰的万分比

        /// <summary>
        /// 火墙增加伤害(万分比)
        /// </summary>
        public uint HurtFireWall
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_fire_wall); }
            set { SetAttrById(PropertyConst.hurt_fire_wall, value); }
		}

        /// <summary>
        /// 雷霆增加伤害(万分比)
        /// </summary>
        public uint HurtThunder
		{
            get { return (uint)GetAttrValueById(PropertyConst.hurt_thunder); }
            set { SetAttrById(PropertyConst.hurt_thunder, value); }
		}

        /// <summary>
        /// 冰霜增加伤害(万分比)
        /// </summary>
        public uint HurtIceFrost
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurt_ice_frost); }
            set { SetAttrById(PropertyConst.hurt_ice_frost, value); }
		}
	
		/// <summary>
		/// 暴击伤害
		/// </summary>
		public uint CritHurt
		{
			get { return (uint)GetAttrValueById(PropertyConst.crit_hurt); }
            set { SetAttrById(PropertyConst.crit_hurt, value); }
		}

        #endregion

        #region 控制免疫

        /// <summary>
        /// 眩晕
        /// </summary>
        public uint DefVertigo
		{
			get { return (uint)GetAttrValueById(PropertyConst.def_vertigo); }
            set { SetAttrById(PropertyConst.def_vertigo, value); }
		}		

		/// <summary>
		/// 眩晕效果
		/// </summary>
		public uint Vertigo
		{
			get { return (uint)GetAttrValueById(PropertyConst.vertigo); }
            set { SetAttrById(PropertyConst.vertigo, value); }
		}

		/// <summary>
		/// 沉默效果, 不可释放技能, 平A有效。 控制类效果
		/// </summary>
		public uint Silence
		{
            get { return (uint)GetAttrValueById(PropertyConst.silence_attr); }
            set { SetAttrById(PropertyConst.silence_attr, value); }
		}

        /// <summary>
        /// 沉默免疫
        /// </summary>
        public uint DefSilence
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_silence); }
            set { SetAttrById(PropertyConst.def_silence, value); }
		}

        /// <summary>
        /// 魅惑
        /// </summary>
        public uint Charm
		{
            get { return (uint)GetAttrValueById(PropertyConst.charm); }
            set { SetAttrById(PropertyConst.charm, value); }
        }

        /// <summary>
        /// 魅惑免疫
        /// </summary>
        public uint DefCharm
		{
			get { return (uint)GetAttrValueById(PropertyConst.def_charm); }
            set { SetAttrById(PropertyConst.def_charm, value); }
		}

        /// <summary>
        /// 冰冻
        /// </summary>
        public uint Freeze
		{
            get { return (uint)GetAttrValueById(PropertyConst.freeze); }
            set { SetAttrById(PropertyConst.freeze, value); }
		}

        /// <summary>
        /// 冰冻免疫
        /// </summary>
        public uint DefFreeze
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_freeze); }
            set { SetAttrById(PropertyConst.def_freeze, value); }
		}

        /// <summary>
        /// 火墙免疫
        /// </summary>
        public uint DefFireWall
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_fire_wall); }
            set { SetAttrById(PropertyConst.def_fire_wall, value); }
		}

        /// <summary>
        /// 雷霆免疫
        /// </summary>
        public uint DefThunder
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_thunder); }
            set { SetAttrById(PropertyConst.def_thunder, value); }
		}

        /// <summary>
        /// 冰霜免疫
        /// </summary>
        public uint DefIceFrost
		{
            get { return (uint)GetAttrValueById(PropertyConst.def_ice_frost); }
            set { SetAttrById(PropertyConst.def_ice_frost, value); }
        }

        #endregion

        #region 元素伤害抗性万分比

        /// <summary>
        /// 火墙伤害抗性
        /// </summary>
        public uint HurtReFireWall
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurtReFireWall); }
            set { SetAttrById(PropertyConst.hurtReFireWall, value); }
		}

        /// <summary>
        /// 雷霆伤害抗性
        /// </summary>
        public uint HurtReThunder
		{
			get { return (uint)GetAttrValueById(PropertyConst.hurtReThunder); }
            set { SetAttrById(PropertyConst.hurtReThunder, value); }
		}

        /// <summary>
        /// 冰霜伤害抗性
        /// </summary>
        public uint HurtReIceFrost
		{
            get { return (uint)GetAttrValueById(PropertyConst.hurtReIceFrost); }
            set { SetAttrById(PropertyConst.hurtReIceFrost, value); }
        }

        #endregion

        /// <summary>
        /// 战斗力
        /// </summary>
        public ulong FightPoint
		{
			get { return _fightPoint.Value; }
            set { _fightPoint.Value = value; }
		}

        /// <summary>
        /// 1技能cd减少模糊系数
        /// </summary>
        public uint Skill1CdRe
		{
			get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_1); }
            set { SetAttrById(PropertyConst.cd_reduce_1, value); }
		}

        /// <summary>
        /// 2技能cd减少模糊系数
        /// </summary>
        public uint Skill2CdRe
		{
			get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_2); }
            set { SetAttrById(PropertyConst.cd_reduce_2, value); }
		}

        /// <summary>
        /// 3技能cd减少
        /// </summary>
        public uint Skill3CdRe
		{
			get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_3); }
            set { SetAttrById(PropertyConst.cd_reduce_3, value); }
		}

        /// <summary>
        /// 4技能cd减少
        /// </summary>
        public uint Skill4CdRe
		{
			get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_4); }
            set { SetAttrById(PropertyConst.cd_reduce_4, value); }
		}

        /// <summary>
        /// 技能cd减少百分比
        /// </summary>
        public uint[] SkillCdRes
		{
			// Builds a new array on each read with slot 0 fixed at 0, so a skill number from 1 to
			// 4 indexes its own reduction directly: SkillCdRes[2] is Skill2CdRe.
			get
			{
				return new uint[] { 0, Skill1CdRe, Skill2CdRe, Skill3CdRe, Skill4CdRe };
			}

		}

		/// <summary>
		/// 忽视防御
		/// </summary>
		public uint DefIgnore
		{
			get { return (uint)GetAttrValueById(PropertyConst.def_ignore); }
            set { SetAttrById(PropertyConst.def_ignore, value); }
		}

		/// <summary>
		/// 攻击回蓝
		/// </summary>
		public uint MpRecover
		{
			get { return (uint)GetAttrValueById(PropertyConst.mp_feedback); }
            set { SetAttrById(PropertyConst.mp_feedback, value); }
		}

		/// <summary>
		/// 攻击降低敌人蓝量
		/// </summary>
		public uint MpBurn
		{
			get { return (uint)GetAttrValueById(PropertyConst.mp_burning); }
            set { SetAttrById(PropertyConst.mp_burning, value); }
		}

		/// <summary>
		/// 反击
		/// </summary>
		public uint Revenge
		{
			get { return (uint)GetAttrValueById(PropertyConst.revenge); }
            set { SetAttrById(PropertyConst.revenge, value); }
		}

		/// <summary>
		/// 连击
		/// </summary>
		public uint Combo
		{
			get { return (uint)GetAttrValueById(PropertyConst.combo); }
            set { SetAttrById(PropertyConst.combo, value); }
		}

		/// <summary>
		/// 技能伤害率
		/// </summary>
		public uint SkillHurtRate
		{
			get { return (uint)GetAttrValueById(PropertyConst.skill_hurt_rate); }
            set { SetAttrById(PropertyConst.skill_hurt_rate, value); }
		}

		/// <summary>
		/// 免疫伤害百分比，1~10000为 0.01%~100% 
		/// </summary>
		public uint HurtResist
		{
			// Reads and writes the separate _hurtResist field, not the attribute dictionary.
			get { return _hurtResist; }
            set { _hurtResist = value; }
		}

		/// <summary>
		/// 致命一击, 高值时优先计算致命一击伤害
		/// </summary>
		public uint Fatal
		{
			get { return (uint)GetAttrValueById(PropertyConst.fatal); }
            set { SetAttrById(PropertyConst.fatal, value); }
		}

        /// <summary>
        /// 致命防御
        /// </summary>
        public uint DefFatal
        {
            get { return (uint)GetAttrValueById(PropertyConst.defFatal); }
            set { SetAttrById(PropertyConst.defFatal, value); }
        }

        /// <summary>
        /// 设置无敌buff
        /// </summary>
        public bool IsUnbeatable
        {
            get
            {
                // True if the field was set or if the eNoBeAttack state bit is on, for example
                // after SetUnbeatFlag.
                return _isUnbeatable || isNoBeAttack();
            }
            set
            {
                _isUnbeatable = value;
            }
        }

        public bool IsVertigo
        {
            get
            {
                return _isVertigo;
            }
            set
            {
                if (value != _isVertigo)
                {
                    _isVertigo = value;
                }
            }
        }

        #region 状态接口

        public bool IsCharm()
        {
            // Each state check tests one PlayerState mask against stateFlag and is true when any
            // of its bits is set.
            return (stateFlag & (uint)PlayerState.eCharm) > 0;//魅惑
        }

        public bool IsNoMove()
        {
            // For the local player while map input is disabled, this reports movable regardless of
            // the eNoMove bit, so CheckFlagLimit won't stop its walk in that case.
            if (Id == MeVo.instance.Id && MapMode.DisableInput)
            {
                return false;
            }

            return (stateFlag & (uint)PlayerState.eNoMove) > 0;
        }

        public bool isNoUseSkill()
        {
            return (stateFlag & (uint)PlayerState.eNoUseSkill) > 0;
        }

        public bool isNormalAttack()
        {
            return (stateFlag & (uint)PlayerState.eNormalAttack) > 0;
        }

        public bool isNousepotion()
        {
            return (stateFlag & (uint)PlayerState.eNousepotion) > 0;
        }

        public bool isNouseHp()
        {
            return (stateFlag & (uint)PlayerState.eNouseHp) > 0;
        }

        public bool isNouseMp()
        {
            return (stateFlag & (uint)PlayerState.eNouseMp) > 0;
        }

        public bool isPetCanAttack()
        {
            return (stateFlag & (uint)PlayerState.ePetCanAttack) > 0;
        }

        public bool isOnlineHook()
        {
            return (stateFlag & (uint)PlayerState.eOnlineHook) > 0;
        }

        public bool isOther(int state)
        {
            // Unlike the checks around it, state here is a bit position, not a mask: isOther(3)
            // tests the value 8.
            return (stateFlag & (1 << state)) != 0;
        }

        public bool isSleep()
        {
            return (stateFlag & (uint)PlayerState.eSleep) > 0;
        }

        public bool IsCollecting()
        {
            return (stateFlag & (uint)PlayerState.eCollecting) > 0;
        }

        public bool IsMeditation()
        {
            return (stateFlag & (uint)PlayerState.eMeditation) > 0;
        }

        public bool isHide()
        {
            return (stateFlag & (uint)PlayerState.eHide) > 0;
        }

        public bool IsImmunity()
        {
            return (stateFlag & (uint)PlayerState.eImmunity) > 0;
        }

        public bool isNoBeAttack()
        {
            return (stateFlag & (uint)PlayerState.eNoBeAttack) > 0;
        }

        /// <summary>
        /// 妖一阶特性无敌标记
        /// </summary>
        public void SetUnbeatFlag()
        {
            // Sets the bit on the field directly instead of through StateFlag, so CheckFlagLimit
            // is not run and the display isn't refreshed by this call. IsUnbeatable reports true
            // until stateFlag is rewritten.
            stateFlag |= (uint)PlayerState.eNoBeAttack;
        }

        #endregion

        /// <summary>
        /// 角色状态
        /// </summary>
        public uint StateFlag
        {
            get
            {
                return stateFlag;
            }
            set
            {
                // Every assignment, even of an unchanged value, runs CheckFlagLimit so the display
                // follows the flags.
                stateFlag = value;
                CheckFlagLimit();
            }
        }

        /// <summary>
        /// Shows or hides the effect of each current buff through the controller, passing false as
        /// the third argument; without a controller it does nothing.
        /// </summary>
        public void SetBuffEffect(bool bVisible, bool clear = true)
        {
            if (Controller == null)
            {
                return;
            }
            foreach (var item in buffer)
            {
                Controller.SetBuffEffect(item.id, bVisible, false);
            }
        }

        public void CheckFlagLimit()
        {
            // Needs both a controller and its display object and returns without any change
            // otherwise.
            if (Controller == null || Controller.Me == null)
                return;

            Controller.Me.CheckHide();

            // Notifies the role data held by the controller with DATA_HP_UPDATE, so its listeners
            // can redraw.
            Controller.GetMeVo().DataUpdate(DATA_HP_UPDATE);

            // A no-move state stops any walk in progress.
            if (IsNoMove())
            {
                if (Controller != null)
                {
                    Controller.StopWalk(true);
                }
            }
            // The collecting label is destroyed on every call and rebuilt below only if still
            // needed, so repeated calls never stack labels.
            if (goCollectTxt != null)
            {
                UnityEngine.Object.Destroy(goCollectTxt);
                goCollectTxt = null;
            }
            if (Controller != null && Controller.Me != null && Controller.Me is PlayerDisplay)
            {
                // Only a PlayerDisplay that is not the local player gets the label, placed 30
                // units above its name object at size 18.
                if (IsCollecting() && Id != MeVo.instance.Id)
                {
                    goCollectTxt = HudView.Instance.AddItem(LanguageManager.GetWord("BaseRoleVo_200"), (Controller.Me as PlayerDisplay).InitNameObj().transform, HudView.Type.Text, 18, new Vector3(0f, 30f));
                }
                (Controller.Me as PlayerDisplay).SetMeditationEffect();
            }
            // Runs last, after hiding, walking and HUD state have been updated.
            OnLineHook(Controller);
        }

        /// <summary>
        /// With the hook flag set and the role idle, the action switches to sit. Otherwise, a role
        /// in the sit state is switched to the action named idel, as written. A role in any other
        /// state is left alone.
        /// </summary>
        private void OnLineHook(ActionControler controller)
        {
            if (controller.GetMeVo().isOnlineHook() && controller.ACTControler.State == ACTState.idle)
            {
                controller.ACTControler.SetImmediately("sit");
            }
            else if (controller.ACTControler.State == ACTState.sit)
            {
                controller.ACTControler.SetImmediately("idel");
            }
        }

		/// <summary>
		/// 添加buff
		/// </summary>
        public void AddBuff(BuffData buff)
		{
            // An overlap of 0 is stored as 1 on the buff's own data object before the buff is
            // kept.
            if (buff.pBuff.overlap == 0)
                buff.pBuff.overlap = 1;
            // Dropping same-id entries first keeps one entry per id and moves a re-added buff to
            // the end of the list.
            int removeCount = buffer.RemoveAll(o => { return o.id == buff.id; });
			buffer.Add(buff);
            // Only an id that wasn't already present starts its effect; re-adding an existing id
            // keeps the running effect.
            if (removeCount <= 0 && Controller != null)
            {
                SysBuffVo sysBuffVo = Controller.SetBuffEffect(buff.id, true);
                // A model scale is applied only when the buff's first value is 1015 and no scale
                // is active yet, so a second such buff can't compound it. The third value is in
                // ten-thousandths: 15000 gives modeScale 1.5 and multiplies localScale by 1.5.
                if (modeScale == 1f && sysBuffVo.valueArray.Length > 2 && sysBuffVo.valueArray[0] == 1015)
                {
                    modeScale = sysBuffVo.valueArray[2] * 0.0001f;
                    // The original scale is recorded only the first time and is reused by every
                    // later scaling buff.
                    if (modeOriginScale == Vector3.zero)
                        modeOriginScale = Controller.transform.localScale;
                    Controller.transform.localScale *= modeScale;
                }
            }
		}

		/// <summary>
		/// 删除buff
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool removeBuff(uint id)
		{
			// Turns the effect off through the controller even when no entry had this id; the
			// return value tells whether any entry was removed.
			int count = buffer.RemoveAll(o => { return o.id == id; });
            if (Controller != null)
            {
                SysBuffVo sysBuffVo = Controller.SetBuffEffect(id, false);
                // Undoes an active model scale by dividing it back out. If the division doesn't
                // land exactly on the recorded original, the scale is set to that original. Then
                // no scale is marked active. Example: (1.5, 1.5, 1.5) divided by 1.5 returns to
                // (1, 1, 1).
                if (modeScale != 1f && sysBuffVo.valueArray.Length > 1 && sysBuffVo.valueArray[0] == 1015)
                {
                    Controller.transform.localScale /= modeScale;
                    if (modeOriginScale != Vector3.zero && Controller.transform.localScale != modeOriginScale)
                        Controller.transform.localScale = modeOriginScale;
                    modeScale = 1f;
                }
            }
            return count > 0;
		}

        /// <summary>
        /// 设置属性值---仅仅抽取防御的
        /// </summary>
        /// <param name="attr"></param>
        public void setAttrByPOtherDefAttr(POtherDefAttr attr, bool setCurHpMp = true)
        {
            // Copies the defensive subset, plus full hp and mp, attack type and fight point, from
            // the message. Attack bounds, hit, crit and other offensive stats keep their earlier
            // values. Current hp and mp come from attr.hp and attr.mp only when setCurHpMp is
            // true.
            Hp = attr.hpFull;
            Mp = attr.mpFull;
            if(setCurHpMp)
            {
                CurHp = attr.hp;
                CurMp = attr.mp;
            }
            
          
            AttType = (AttType)attr.attType;
         
            DefP = attr.defP;
            DefM = attr.defM;
            Dodge = attr.dodge;
            Flex = attr.flex;
            Fatal = attr.fatal;
            DefFatal = attr.defFatal;
            HurtReP = attr.hurtReP;
            HurtReM = attr.hurtReM;
            HurtRe = attr.hurtRe;
            Speed = attr.speed;
            DefVertigo = attr.defVertigo;
            DefSilence = attr.defSilence;
            DefCharm = attr.defCharm;
            DefFreeze = attr.defFreeze;
            DefFireWall = attr.defFireWall;
            DefThunder = attr.defThunder;
            DefIceFrost = attr.defIceFrost;
            FightPoint = attr.fightPoint;
            HurtReFireWall = attr.hurtReFireWall;
            HurtReThunder = attr.hurtReThunder;
            HurtReIceFrost = attr.hurtReIceFrost;

            // These control-effect resistances have no typed property and are written straight by
            // their PropertyConst key.
            SetAttrById(PropertyConst.slow_def, attr.defSlow);
            SetAttrById(PropertyConst.weak_def, attr.defWeak);
            SetAttrById(PropertyConst.armorBreak_def, attr.defArmorBreak);
            SetAttrById(PropertyConst.restrain_def, attr.defRestrain);
            SetAttrById(PropertyConst.blind_def, attr.defBlind);
            SetAttrById(PropertyConst.chain_def, attr.defChain);
            SetAttrById(PropertyConst.distube_def, attr.defDistube);
            SetAttrById(PropertyConst.pierce_def, attr.defPierce);
            SetAttrById(PropertyConst.paralyze_def, attr.defParalyze);
            SetAttrById(PropertyConst.sleep_def, attr.defSleep);
            SetAttrById(PropertyConst.immobilize_def, attr.defImmobilize);
            SetAttrById(PropertyConst.disarm_def, attr.defDisarm);
            SetAttrById(PropertyConst.suppress_def, attr.defSuppress);
            SetAttrById(PropertyConst.curse_def, attr.defCurse);
            SetAttrById(PropertyConst.noHeal_def, attr.defNoHeal);
            SetAttrById(PropertyConst.wound_def, attr.defWound);
            SetAttrById(PropertyConst.spellBreak_def, attr.defSpellBreak);
            SetAttrById(PropertyConst.seal_def, attr.defSeal);
            SetAttrById(PropertyConst.cut_def, attr.defCut);
            SetAttrById(PropertyConst.burn_def, attr.defBurn);
            SetAttrById(PropertyConst.poison_def, attr.defPoison);
        }

        /// <summary>
        /// 设置属性值---仅仅抽取基本的
        /// </summary>
        /// <param name="attr"></param>
        public void setAttrByPBase(PBaseAttr attr, bool setCurHpMp = true)
        {
            // Overwrites nearly every stat from the base-attribute message, taking current hp and
            // mp from hpCur and mpCur only when setCurHpMp is true. Stats the message doesn't
            // name, such as HurtAddPer and HurtResist, keep their old values.
            Hp = attr.hpFull;
            Mp = attr.mpFull;
            if (setCurHpMp)
            {
                CurHp = attr.hpCur;
                CurMp = attr.mpCur;
            }
          
            AttPMin = attr.attPMin;
            AttPMax = attr.attPMax;
            AttMMin = attr.attMMin;
            AttMMax = attr.attMMax;
            AttType = (AttType)attr.attType;
            Luck = attr.luck;
            DefP = attr.defP;
            DefM = attr.defM;
            DefRe = attr.defRe;
            Hit = attr.hit;
            Dodge = attr.dodge;
            Crit = attr.crit;
            Flex = attr.flex;
            Fatal = attr.fatal;
            HurtReP = attr.hurtReP;
            HurtReM = attr.hurtReM;
            HurtRe = attr.hurtRe;
            Skill1CdRe = attr.skill1CdRe;
            Skill2CdRe = attr.skill2CdRe;
            Skill3CdRe = attr.skill3CdRe;
            Skill4CdRe = attr.skill4CdRe;
            DefIgnore = attr.defIgnore;
            MpRecover = attr.mpRecover;
            MpBurn = attr.mpRecover;
            Revenge = attr.revenge;
            Combo = attr.combo;
            HurtP = attr.hurtP;
            HurtM = attr.hurtM;
            Hurt = attr.hurt;
            HurtFinal = attr.hurtFinal;
            Speed = attr.speed;
            AttSpeed = attr.attSpeed;
            RatioFireWall = attr.ratioFireWall;
            RatioThunder = attr.ratioThunder;
            RatioIceFrost = attr.ratioIceFrost;
            HurtFireWall = attr.hurtFireWall;
            HurtThunder = attr.hurtThunder;
            HurtIceFrost = attr.hurtIceFrost;
            CritHurt = attr.critHurt;
            DefVertigo = attr.defVertigo;
            DefFatal = attr.defFatal;
            Vertigo = attr.vertigo;
            Silence = attr.silence;
            DefSilence = attr.defSilence;
            Charm = attr.charm;
            DefCharm = attr.defCharm;
            Freeze = attr.freeze;
            DefFreeze = attr.defFreeze;
            DefFireWall = attr.defFireWall;
            DefThunder = attr.defThunder;
            DefIceFrost = attr.defIceFrost;
            FightPoint = attr.fightPoint;
            SkillHurtRate = attr.skillHurtRate;
            HurtAddPerP = attr.hurtAddP;
            HurtAddPerM = attr.hurtAddM;
            HurtReFireWall = attr.hurtReFireWall;
            HurtReThunder = attr.hurtReThunder;
            HurtReIceFrost = attr.hurtReIceFrost;
           
            
            // Each control effect is written as a pair, its value and then its resistance, by
            // PropertyConst key.
            SetAttrById(PropertyConst.slow, attr.slow);
            SetAttrById(PropertyConst.slow_def, attr.defSlow);
            SetAttrById(PropertyConst.weak, attr.weak);
            SetAttrById(PropertyConst.weak_def, attr.defWeak);
            SetAttrById(PropertyConst.armorBreak, attr.armorBreak);
            SetAttrById(PropertyConst.armorBreak_def, attr.defArmorBreak);
            SetAttrById(PropertyConst.restrain, attr.restrain);
            SetAttrById(PropertyConst.restrain_def, attr.defRestrain);
            SetAttrById(PropertyConst.blind, attr.blind);
            SetAttrById(PropertyConst.blind_def, attr.defBlind);
            SetAttrById(PropertyConst.chain, attr.chain);
            SetAttrById(PropertyConst.chain_def, attr.defChain);
            SetAttrById(PropertyConst.distube, attr.distube);
            SetAttrById(PropertyConst.distube_def, attr.defDistube);
            SetAttrById(PropertyConst.pierce, attr.pierce);
            SetAttrById(PropertyConst.pierce_def, attr.defPierce);
            SetAttrById(PropertyConst.paralyze, attr.paralyze);
            SetAttrById(PropertyConst.paralyze_def, attr.defParalyze);
            SetAttrById(PropertyConst.sleep, attr.sleep);
            SetAttrById(PropertyConst.sleep_def, attr.defSleep);
            SetAttrById(PropertyConst.immobilize, attr.immobilize);
            SetAttrById(PropertyConst.immobilize_def, attr.defImmobilize);
            SetAttrById(PropertyConst.disarm, attr.disarm);
            SetAttrById(PropertyConst.disarm_def, attr.defDisarm);
            SetAttrById(PropertyConst.suppress, attr.suppress);
            SetAttrById(PropertyConst.suppress_def, attr.defSuppress);
            SetAttrById(PropertyConst.curse, attr.curse);
            SetAttrById(PropertyConst.curse_def, attr.defCurse);
            SetAttrById(PropertyConst.noHeal, attr.noHeal);
            SetAttrById(PropertyConst.noHeal_def, attr.defNoHeal);
            SetAttrById(PropertyConst.wound, attr.wound);
            SetAttrById(PropertyConst.wound_def, attr.defWound);
            SetAttrById(PropertyConst.spellBreak, attr.spellBreak);
            SetAttrById(PropertyConst.spellBreak_def, attr.defSpellBreak);
            SetAttrById(PropertyConst.seal, attr.seal);
            SetAttrById(PropertyConst.seal_def, attr.defSeal);
            SetAttrById(PropertyConst.cut, attr.cut);
            SetAttrById(PropertyConst.cut_def, attr.defCut);
            SetAttrById(PropertyConst.burn, attr.burn);
            SetAttrById(PropertyConst.burn_def, attr.defBurn);
            SetAttrById(PropertyConst.poison, attr.poison);
            SetAttrById(PropertyConst.poison_def, attr.defPoison);
        }

        /// <summary>
        /// Writes each entry, casting the int to uint, so -1 is stored as 4294967295. Keys not in
        /// the dictionary keep their values.
        /// </summary>
        public void setAttrByDict(Dictionary<PropertyConst, int> dic)
        {
            foreach (var key in dic.Keys)
            {
                SetAttrById(key, (uint)dic[key]);
            }
        }

		/// <summary>
		/// 设置属性值
		/// </summary>
        public void setAttr(BaseRoleVo attr, bool setCurHpMp = false)
        {
            // Copies each stat stored on attr; stats that attr never set keep this role's values
            // instead of being zeroed. Current hp and mp are skipped unless setCurHpMp is true.
            // Passing this role as attr is harmless, because SetAttrById only changes the Value of
            // an existing key, so the dictionary being walked isn't restructured.
            foreach (var key in attr._allAtts.Keys)
            {
                if (setCurHpMp == false && (key == PropertyConst.hp_cur || key == PropertyConst.mp_cur))
                    continue;
                SetAttrById(key, attr._allAtts[key].Value);
            }
            // FightPoint lives outside the dictionary, so it is copied separately.
            FightPoint = attr.FightPoint;
        }

        public void setAttrByAdd(BaseRoleVo attr)
        {
            //属性相加
            foreach (var key in attr._allAtts.Keys)
            {
                // Adds attr's stored stats onto this role's, with a key missing on this side
                // counting as 0; current hp and mp are left untouched. Example: Hit 50 plus attr's
                // Hit 20 gives 70.
                if (key == PropertyConst.hp_cur || key == PropertyConst.mp_cur)
                    continue;
                ulong val = GetAttrValueById(key) + attr._allAtts[key].Value;
                SetAttrById(key, val);
            }
            FightPoint += attr.FightPoint;
        }

        /// <summary>
        /// 所有的属性， 除以一个比例
        /// </summary>
        /// <param name="ratio"></param>
        public void setAttrWithDiv(float ratio, bool notHp = false)
        {
            // Divides this role's own stats in place.
            setAttrWithDiv(this, ratio, notHp);
        }

        /// <summary>
        /// notHp 不缩放血量
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="ratio"></param>
        /// <param name="notHp"></param>
        public void setAttrWithDiv(BaseRoleVo attr, float ratio, bool notHp = false)
        {
            // Reads each stat from attr, divides it by ratio and writes the result to this role,
            // truncating to uint: 1000 with ratio 2.5 gives 400, and 999 with ratio 2 gives 499.
            // With notHp, hp_cur and hp are skipped, but mp is still divided. FightPoint, level
            // and HurtResist are not touched.
            foreach (var key in attr._allAtts.Keys)
            {
                if (notHp && (key == PropertyConst.hp_cur || key == PropertyConst.hp))
                    continue;
                uint val = (uint)(attr._allAtts[key].Value / ratio);
                SetAttrById(key, val);
            }
        }

		/// <summary>
		/// 恢复血和蓝
		/// </summary>
	 	public void	resetHpMp()
		{
			// Hp is read through its getter, so while ChangedBody is true the current hp is filled
			// to the scaled maximum.
			CurHp = Hp;
			CurMp = Mp;
		}

		static ulong AddAndMul(ulong val, int add, int percent)
		{
			// The fixed part is added before the percentage, which is in ten-thousandths. Example:
			// val 1000, add 200, percent 500 gives 1200 * 1.05 = 1260. A negative add is
			// subtracted, stopping at 0.
			if (add >= 0)
				val += (uint)add;
			else
				val = val > (ulong)(-(long)add) ? val - (ulong)(-(long)add) : 0;
			if (percent != 0)
			{
				val = (ulong)(val * (1 + percent / 10000f));
			}
			return val;
		}

		/// <summary>
		/// Applies a fixed bonus and then a ten-thousandths percentage to one stored stat. The
		/// arguments come percent first, while AddAndMul takes fixed first. Example: a stat of 1000
		/// with data_per 500 and data_fixed 200 becomes 1260.
		/// </summary>
		public void AddAttrById(int type, int data_per, int data_fixed)
		{
			ulong val = GetAttrValueById(type);
			SetAttrById(type, AddAndMul(val, data_fixed, data_per));
		}

        public void SetAttrById(int type, ulong value)
        {
            // The int is cast straight to PropertyConst, so a number with no named member still
            // works as its own key.
            PropertyConst proType = (PropertyConst)type;
            SetAttrById(proType, value);
        }

		public void SetAttrById(PropertyConst type, ulong value)
		{
			// Creates the holder on a key's first write and afterwards only updates its Value, so
			// the holder object for a key stays the same once created.
			if (_allAtts.ContainsKey(type))
			{
				_allAtts[type].Value = value;
			}
			else
			{
				_allAtts[type] = new UlongMixer(value);
			}
		}

        public ulong GetAttrValueById(int type)
        {
            PropertyConst proType = (PropertyConst)type;
            return GetAttrValueById(proType);
        }

        public ulong GetAttrValueById(PropertyConst type)
        {
            // Returns 0 for a key that has never been written.
            if (_allAtts.ContainsKey(type))
            {
                return _allAtts[type].Value;
            }
            return 0;
        }

        /// <summary>
        /// Exposes the live dictionary and its holders; changes made through it bypass SetAttrById.
        /// </summary>
        public Dictionary<PropertyConst, UlongMixer> AllAtts
        {
            get
            {
                return _allAtts;
            }
        }
        

        List<uint> _refineSkills = new List<uint>();
        public List<uint> refineSkills
        {
            get
            {
                return _refineSkills;
            }
            set
            {
                // Stores the list as given and rebuilds refineDic from it, keyed by each refine
                // entry's skill_group; when two ids share a group, the later one wins.
                _refineSkills = value;
                _refineDic.Clear();
                for (int i = 0; i < _refineSkills.Count; i++)
                {
                    SysSkillRefineVo curVo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(_refineSkills[i]);
                    _refineDic[(uint)curVo.skill_group] = curVo;
                }
            }
        }

        /// <summary>
        /// Refine data by skill group; it is rebuilt only when refineSkills is assigned.
        /// </summary>
        Dictionary<uint, SysSkillRefineVo> _refineDic = new Dictionary<uint, SysSkillRefineVo>();

        /// <summary>
        /// Last computed PointPos, starting at zero; it is returned unchanged when it can't be
        /// recomputed.
        /// </summary>
        Vector3 pos;

        public Vector3 PointPos
        {
            get
            {
                return GetPointPos();
            }
        }

        Vector3 GetPointPos()
        {
            // Recomputes only when a controller is attached and the local player's map, not this
            // role's mapId, is of type 1 or SCENE. In that case x and z are multiplied by the
            // fixed factor and y is set to 0; otherwise the value from the last successful call is
            // returned.
            if (Controller != null)
            {
                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == 1 || BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).type == MapType.SCENE)
                {
                    float x = Controller.transform.position.x * 1.6070609f;
                    float z = Controller.transform.position.z * 1.6070609f;
                    pos = new Vector3(x, 0, z);
                }
            }
            return pos;
        }

        public Dictionary<uint, SysSkillRefineVo> refineDic
        {
            get
            {
                return _refineDic;
            }
        }
    }
}
