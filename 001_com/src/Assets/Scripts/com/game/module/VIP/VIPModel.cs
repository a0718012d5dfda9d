/*
 * Holds the player's VIP level, VIP experience and the list of levels whose rewards have been
 * claimed, and works out which level rewards are still unclaimed from those. That unclaimed list
 * also decides whether ShowTips is on. UpdateVipInfo and UpdateVipSupInfo each raise DataUpdate
 * with their own code, so listeners can tell which update happened. CanBuy checks the limited
 * goods that MallMode returns for argument 3, looking for any item the player's VIP level allows
 * that is not sold out.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.Role;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using com.game.module.effect;
using com.game;
using com.game.module.Mall;
namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPModel : BaseMode<VIPModel>
    {
        #region Variables
        public bool IsOpenVipView = false;

        public const int VIP_LVEVLCAP = 22;
        /// <summary>
        /// These codes are passed to DataUpdate, so each must stay distinct from the other.
        /// </summary>
        public const int UPDATE_VIP_INFO = 1;
        public const int UPDATE_VIPSUP_INFO = 2;
        private uint _vipLevel;
        /// <summary>
        /// Levels whose rewards are already taken, one byte per level.
        /// </summary>
        public List<byte> awardState;
        /// <summary>
        /// A reused buffer that is rebuilt on every canGet read. Callers get this same instance, so
        /// its contents change on the next read.
        /// </summary>
        private List<byte> _canGet;
        private uint _exp;
        private uint _enjoyVipRemainTime;
        public uint enjoyVipRemainTime;
        private uint _enjoyVipOverTime;
        public bool isShowSup = false;

        #endregion
        #region Properties
        public override bool ShowTips
        {
			get {
				return canGet.Count > 0;
			}
        }
        public uint vipLevel
        {
        	get {
        		return _vipLevel;
        	}
        	set {
        		_vipLevel = value;
        	}
        }

        public List<byte> canGet
        {
        	get {
				// Every level from 1 to vipLevel is added, then each claimed one is removed. For
				// example, vipLevel 3 with awardState {1,3} leaves {2}, and vipLevel 0 leaves an
				// empty list.
				_canGet.Clear();
				for (int i = 1; i  <= vipLevel; i++)
				{
					_canGet.Add((byte)i);
				}
				foreach(var i in awardState)
				{
					_canGet.Remove(i);
				}
        		return _canGet;
        	}
        }

        public uint exp
        {
        	get {
        		return _exp;
        	}
        	set {
        		_exp = value;
        	}
        }

        private uint enjoyVipOverTime  
        {
        	get {
        		return _enjoyVipOverTime;
        	}
        	set {
        		_enjoyVipOverTime = value;
        	}
        }
        #endregion
        #region Methods
        public VIPModel():base()
        {
            awardState = new List<byte>();
            _canGet = new List<byte>();
        }
        public void UpdateVipAwardl(List<byte> list)
        {
			// Keeps the caller's list itself rather than a copy, so later changes to it show up in
			// canGet.
			awardState = list;
        }
		public void UpdateVipInfo()
		{
            DataUpdate(UPDATE_VIP_INFO);
		}
		public void UpdateVipSupInfo()
		{
			DataUpdate(UPDATE_VIPSUP_INFO);
		}

        public bool CanBuy()
        {
            var gifts = Singleton<MallMode>.Instance.getPlimitgoods(3);
            foreach (var item in gifts)
            {
                var vipIsEnough = MeVo.instance.vip >= item.vipLimit;
                // Sold out means count is 0 while sum is nonzero. An item with count 0 and sum 5
                // is skipped, but one with count 0 and sum 0 still counts as buyable.
                var boughtOver = (item.count == 0 && item.sum != 0);
                if (vipIsEnough && !boughtOver)
                {
                    return true;
                }
            }
            // Also the result when MallMode returns no items.
            return false;
        }
        #endregion
    }
}
