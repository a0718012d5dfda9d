/*
 * Keeps the player's state level, its per-type entries and the reward state sent by the server,
 * and signals each change through DataUpdate with one of the MSG_ ids. It also builds DevilMeVo
 * from MeVo. Each devilMeHpChange call turns that copy's HP into bar rates and a remaining count.
 * When its HP reaches zero, it calls requestDujieSucced on StateLevelControl for the player's
 * current map. createDevilMeVo must run before devilMeHpChange, because the HP code reads
 * _devilMeVo.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

using PCustomDataType;
using com.game.vo;
using com.game.data;
using com.game.manager;

namespace Assets.Scripts.com.game.module.StateLevel
{
    public class StateLevelModel : BaseMode<StateLevelModel>
    {
		private bool _ShowTips;
		public override bool ShowTips
		{
			get { return _ShowTips; }
		}

		public readonly int MSG_GET_LEVEL_INFO = 1;     //获取状态等级信息
        public readonly int MSG_UPDATE_LEVEL_INFO = 2;     //直接请求等级信息 更新etc: MSG
        public readonly int MSG_GET_LEVEL_REWARD = 3;     //领取奖励
        public readonly int MSG_DEVILME_CHANGE = 4;     //心魔血量变化

        /// <summary>
        /// Highest level id seen so far; 0 means nothing has been recorded yet.
        /// </summary>
        private uint _oldLevelId;
        public uint stateLevelId;
        /// <summary>
        /// Replaced wholesale by updateLevelInfo(id, list); the UpdateTips overloads change its
        /// entries in place.
        /// </summary>
        public List<PLevelType> typeInfoList = new List<PLevelType>();
        public byte currentRewardState;
        
		public byte currentRewardType;
        public PLevelType currentLevelTypeInfo = null;
        public bool needOpenUpView = false;

		private PlayerVo _devilMeVo;
		public PlayerVo DevilMeVo
		{
			get { return _devilMeVo; }
			set { _devilMeVo = value; }
		}

		private PlayerVo _devilMeBaseAttrVo;
		public PlayerVo DevilMeBaseAttrVo
		{
			get { return _devilMeBaseAttrVo; }
		}

		public ulong previousHp;

		public float CurrentHpRate;
		public string HpString;
		public float PreviousHpRate;
		public int LeftCount;

		/// <summary>
		/// Divisor for the attributes copied from MeVo in createDevilMeVo (1f/0.9f ≈ 1.11 is passed
		/// to setAttrWithDiv).
		/// </summary>
		public float testAttrRatio = 0.9f;

        public void updateLevelInfo(uint id, List<PLevelType> list)
        {
            stateLevelId = id;
            typeInfoList = list;

            // The first call only seeds _oldLevelId, so it never sets needOpenUpView. For example,
            // id 5 stores 5, and a later id 6 then sets the flag.
            if (_oldLevelId == 0)
            {
                _oldLevelId = id;
            }
            

            // Only a strictly higher id counts; a repeated or lower id leaves the flag as it was.
            if (id > _oldLevelId)
            {
                this._oldLevelId = id;
                this.needOpenUpView = true;
            }

            UpdateTips();
            DataUpdate(MSG_GET_LEVEL_INFO);
            
        }

        public void updateLevelInfo(PLevelType typeInfo)
        {
            this.currentLevelTypeInfo = typeInfo;
			UpdateTips(typeInfo);
            DataUpdate(this.MSG_UPDATE_LEVEL_INFO);

        }

       

        /// <summary>
        /// Stores the reward result and marks the matching type in typeInfoList before listeners
        /// are told.
        /// </summary>
        public void updateLevelReward(byte state, byte type)
        {
            currentRewardState = state;

            currentRewardType = type;

			UpdateTips(state, type);
            DataUpdate(MSG_GET_LEVEL_REWARD);
        }

        public string getLevelName()
        {
            return string.Empty;
        }

		private void UpdateTips(byte state, byte type)
		{
			// Only the first entry with this type gets the state; if no entry matches, the list is
			// unchanged.
			foreach (var item in typeInfoList)
			{
				if(item.type == type)
				{
					item.state = state;
					break;
				}
			}
			UpdateTips();
		}

		private void UpdateTips(PLevelType typeInfo)
		{
			// Copies the new value into the first entry of the same type; an unknown type is not
			// added to the list.
			foreach (var item in typeInfoList)
			{
				if(item.type == typeInfo.type)
				{
					item.type = typeInfo.type;
					item.value = typeInfo.value;
					break;
				}
			}
			UpdateTips();
		}

		private void UpdateTips()
		{
			_ShowTips = false;
			foreach (var item in typeInfoList)
			{
			}
		}

		/// <summary>
		/// Returns true only when the map record exists, has type 2 and has subtype 17 or 18; a
		/// missing record gives false.
		/// </summary>
		public bool isDujieCopy(uint mapId)
		{
			var mapInfo = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
			if (mapInfo == null)
			{
				return false;
			}
			if(mapInfo.type == 2)
			{
                //渡劫 和 镇妖塔特殊副本特殊处理
                if (mapInfo.subtype == 18 || mapInfo.subtype == 17)
				{
					return true;
				}
			}
			return false;
		}

        //是否所有奖励均已领取（本层不产生红点、小红点）
        public bool isAwardAllGet()
        {

            // A null list counts as not all collected. An empty list returns true.
            if (typeInfoList == null)
            {
                return false;
            }

            foreach (var typeInfo in typeInfoList)
            {
                if (typeInfo.state == 0)
                {
                    return false;
                }
            }
            return true;
        }

		public PlayerVo createDevilMeVo()
		{
			_devilMeVo = new PlayerVo();
			_devilMeBaseAttrVo = new PlayerVo();

			var _ratio = this.testAttrRatio;
			// The copy is given MeVo's id plus one and a fixed camp of 2. The list fields share
			// the same List instances as MeVo.
			ulong _id = _devilMeBaseAttrVo.Id = _devilMeVo.Id = MeVo.instance.Id + 1;
			string _name = _devilMeBaseAttrVo.Name = _devilMeVo.Name = LanguageManager.GetWord("StateLevelModel_100");
			byte _job = _devilMeBaseAttrVo.job = _devilMeVo.job = MeVo.instance.job;
			byte _sex = (byte)(_devilMeBaseAttrVo.sex = _devilMeVo.sex = MeVo.instance.sex);
			int _level = _devilMeBaseAttrVo.Level = _devilMeVo.Level = MeVo.instance.Level;

			uint _weapon_id = _devilMeBaseAttrVo.WeaponId = _devilMeVo.WeaponId = MeVo.instance.WeaponId;
			uint _fashion_id = _devilMeBaseAttrVo.fashionId = _devilMeVo.fashionId = MeVo.instance.fashionId;
			uint _wing_id = _devilMeBaseAttrVo.WingId = _devilMeVo.WingId = MeVo.instance.WingId;

			byte _weapon_star = _devilMeBaseAttrVo.WeaponStar = _devilMeVo.WeaponStar = MeVo.instance.WeaponStar;
			byte _fashion_star = _devilMeBaseAttrVo.FashionStar = _devilMeVo.FashionStar = MeVo.instance.FashionStar;
			byte _wing_star = _devilMeBaseAttrVo.WingStar = _devilMeVo.WingStar = MeVo.instance.WingStar;
			byte _camp = _devilMeBaseAttrVo.fightCamp = _devilMeVo.fightCamp = 2;

			List<uint> _titles = _devilMeBaseAttrVo.titleList = _devilMeVo.titleList = MeVo.instance.titleList;
			List<uint> _skills = _devilMeBaseAttrVo.skills = _devilMeVo.skills = MeVo.instance.skills;
			List<uint>_equipSkillList =  _devilMeBaseAttrVo.equipSkillList = _devilMeVo.equipSkillList = MeVo.instance.equipSkillList;
			List<uint>_refineSkills = _devilMeBaseAttrVo.refineSkills = _devilMeVo.refineSkills = MeVo.instance.refineSkills;
			ulong _hp = _devilMeBaseAttrVo.CurHp = previousHp = _devilMeVo.CurHp;

			_devilMeVo.setAttrWithDiv(MeVo.instance, 1f/_ratio, false);
			_devilMeBaseAttrVo.setAttrWithDiv(MeVo.instance, 1f/_ratio, false);

			// After the attributes are set, both copies start at full HP and MP.
			ulong _hp_base = _devilMeBaseAttrVo.CurHp = _devilMeVo.CurHp = _devilMeVo.Hp;
			uint _mp_base = _devilMeBaseAttrVo.CurMp = _devilMeVo.CurMp = _devilMeVo.Mp;
			return _devilMeVo;
		}

		public void devilMeHpChange(ulong _previousHp)
		{
			// Stores the caller's earlier HP so the bar can show the drop from it.
			previousHp = _previousHp;
			ulong _maxHp = _devilMeVo.Hp;
			ulong _curHp = _devilMeVo.CurHp;

			// One bar, so _div equals max HP. For example, with max 1000 and current 400, _left is
			// 0 and the remainder is 400. _left becomes 1, and CurrentHpRate is 0.4.
			int _div_value = 1;

			// 每条血量计算
			ulong _div = (ulong)Mathf.CeilToInt((float)_maxHp / _div_value);


			// 剩余计算
			int _left = (int)(_curHp / _div);
			ulong _left_r = _curHp % _div;


			// 之前计算
			ulong _pre_left_r = previousHp % _div;
			if(_left_r != 0)
			{
				_left++;
			}
			
			var _val_string = _curHp + "/" + _maxHp;
			float _curValue = (float)_left_r / _div;
			float _preValue = (float)_pre_left_r / _div;

			// A full bar leaves a remainder of 0, which would give rate 0, so it is forced to 1.
			// The same applies to the previous rate.
			if(_curHp == _maxHp)
			{
				_curValue = 1;
			}
			
			if(previousHp == _maxHp)
			{
				_preValue = 1;
			}

			this.HpString = _val_string;
			this.PreviousHpRate = _preValue;
			this.CurrentHpRate = _curValue;
			this.LeftCount = _left;

			DataUpdate(MSG_DEVILME_CHANGE);

			// The value is unsigned, so this fires only at exactly 0. The success request goes out
			// after listeners have received the final HP values.
			if(_curHp <= 0)
			{
				Singleton<StateLevelControl>.Instance.requestDujieSucced(MeVo.instance.mapId);
			}
		}

    }
}
