/*
 * Keeps the goddess light activity state the server reports and derives the client-side values
 * from it. These are the activity type and end time, bless state and remaining bless seconds, and
 * the accumulated experience. UpdateState and UpdateInfo store packet data and raise DataUpdate
 * codes. UpdateInfo also starts or stops two vp_Timer loops: one counts blessLeftTime down, the
 * other adds bonus experience. The bonus comes from price-table rows chosen by the last active
 * type, scaled through RoleMode. Predicates such as NeedShowEffectId and IsInArea pair map ids
 * with the type.
 */
using System;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game;
using com.game.autoroad;
using com.game.vo;
using com.u3d.bases.display.controler;
using System.Diagnostics;
using Com.Game.Module.Role;
using Proto;
using UnityEngine;
using Debug = UnityEngine.Debug;
using com.game.module.effect;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.SystemData;
using SystemData = com.game.module.SystemData;
using com.game.Public.Hud;

using Assets.Scripts.com.game.module.GodnessLight;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightMode : BaseMode<GoddessLightMode>
    {
        public enum Type : byte
        {
            Over = 0,
            Normal = 1,
            Special = 2,
            MainCity = 3
        }

		public enum AddType : byte
		{
			Godness = 0,
			Mount = 1,
			LegendPet = 2,
			Couple = 3,
            Lv = 4
            
        }


		public const int UPDATE_INFO = 0;
		public const int UPDATE_EXP = 1;
        public const int UPDATE_BLESS_STATE = 2;
        public const int UPDATE_STATE = 3;

        private byte couple = 0;

		/// <summary>
		/// Last non-Over type seen, so bonus lookups still find a price row after the activity
		/// ends.
		/// </summary>
		private Type godnessType = Type.Over;
		private Type _type = Type.Over;
		public Type type
		{
			get
			{
				return _type;
			}
            // Setting Over leaves godnessType unchanged; any other value also updates godnessType.
            private set 
            {
				_type = value ;
				if (_type != Type.Over)
				{
                    godnessType = _type;
				}
            }
		}

        public uint exp { get; private set; }
        public uint endTime { get; private set; }
        public uint blessLeftTime { get; private set; }

        private byte blessState = 0;

        private SysPriceVo priceVo;

        private SysPriceVo priceVoSpecial ;

        public const int AREA_X_1 = 0;
        public const int AREA_X_2 = 0;

        public const int AREA_Z_1 = 0;
        public const int AREA_Z_2 = 0;
        public const uint MAP_ID_AREA = 40003;

        public const string EFFECT_ID = "20060";
        public const string GODDESS_EFFECT_ID = "20059";

        
        internal void UpdateState(byte type, uint leftTime)
        {      
            this.type = (Type)type;
			// Converts a relative remaining time into an absolute server timestamp, e.g. 600 left
			// at timestamp 1000 gives endTime 1600.
			this.endTime = (uint)(leftTime + SystemData.ServerTime.Instance.Timestamp);

            this.DataUpdate(UPDATE_STATE);
        }

        internal void UpdateInfo(byte type, uint leftTime, uint exp, byte blessState, byte couple)
        {
            this.type = (Type)type;
            this.blessLeftTime = leftTime;
            this.exp = exp;
            
            this.blessState = blessState;
            this.couple = couple;

            // Raises UPDATE_INFO then UPDATE_BLESS_STATE, before the timers are adjusted.
            this.DataUpdate(UPDATE_INFO);
            this.DataUpdate(UPDATE_BLESS_STATE);

            // The countdown runs only while blessing in the Normal type; any other combination
            // stops it.
            if(IsBlessBegin() && this.type == Type.Normal)
            {
                beginTimeR(); 
            }
            else
            {
                endTimeR();
            }
            
            updateExpAdd(IsBlessBegin());
        }
        

        /// <summary>
        /// Cancels any earlier experience timer before scheduling a new one, so repeated UpdateInfo
        /// calls never stack timers.
        /// </summary>
        private void updateExpAdd(bool isBlessBegin)
        {
            if (isBlessBegin)
            {
                vp_Timer.CancelAll("godessExpAdd");
                vp_Timer.In(0.5f, godessExpAdd, 999999999);
            }
            else
            {
                vp_Timer.CancelAll("godessExpAdd");
            }
        }
        
        private void godessExpAdd()
        {
            // Godness and Lv terms are always included because their Has methods return true; the
            // others depend on mount, legend pet and couple state.
            uint expAddValue = (HasGodnessAdd() ? GetAdd(AddType.Godness) : 0) +
                                (HasMountAdd() ? GetAdd(AddType.Mount) : 0) +
                                (HasLegendPetAdd() ? GetAdd(AddType.LegendPet) : 0) +
                                (HasCoupleAdd() ? GetAdd(AddType.Couple) : 0) +
                                (HasLvAdd() ? GetAdd(AddType.Lv) : 0);

            updateExp(expAddValue);
        }

        private void beginTimeR()
        {
            // Cancelling first keeps at most one countdown timer running however often
            // UpdateInfo arrives in the Normal state.
            vp_Timer.CancelAll("godnessLightTimeReduce");
            vp_Timer.In(1, godnessLightTimeReduce, 100000000);
        }

        private void endTimeR()
        {
            vp_Timer.CancelAll("godnessLightTimeReduce"); 
        }

        /// <summary>
        /// Runs once per timer tick and stops the timer at zero, so the unsigned counter never
        /// wraps below zero.
        /// </summary>
        private void godnessLightTimeReduce()
        {
            if(blessLeftTime == 0)
            {
                endTimeR();
                
            }
            else
            {
                blessLeftTime --;
            }
        }


        /// <summary>
        /// Shows "+value" over the local player only when that player and its controller exist. The
        /// exp total is added and UPDATE_EXP raised either way.
        /// </summary>
        private void updateExp(uint addValue)
        {
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                HeadInfoItemManager.Instance.ShowDropTextByTarget(AppMap.Instance.me, HeadInfoItemType.Exp, "+" + addValue, true);
            }
            exp += addValue;

            DataUpdate(UPDATE_EXP); 
        }

        public bool HasCoupleAdd()
        {
            return couple == 1;
        }
        public bool HasLvAdd()
        {
            return true;
        }

        public bool HasGodnessAdd()
        {
            return true;
        }

        public bool HasMountAdd()
        {
            return MeVo.instance.MountId != 0;
        }

        public bool HasLegendPetAdd()
        {
            return MeVo.instance.HasLegendPet();
        }

        public bool IsBlessBegin()
        {
            return blessState == 1;
        }

        public bool IsEnoughLv()
        {
            // Compares the player's level with the lvl field of guide-limit row 161.
            int noviceLevel = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(161u).lvl;
            return MeVo.instance.Level >= noviceLevel;
        }

        public bool NeedShowEffectId()
        {
            // True only on map 40003 for non-MainCity types or map 10000 for MainCity, while the
            // activity is running and the player's level suffices.
            return ((MapParser.Instance.MapId == MAP_ID_AREA && type != Type.MainCity) || (MapParser.Instance.MapId == 10000u && type == Type.MainCity)) && IsBegin() && IsEnoughLv();
        }  

        public bool HasLeftBlessTime()
        {
            return blessLeftTime != 0;
        }
        
        /// <summary>
        /// Picks the price row by godnessType, caching each row after its first lookup; Normal and
        /// MainCity share row 4705 and Special uses 4708. With no row, for example before any
        /// active type was seen, the result is 0.
        /// </summary>
        public uint GetAdd(AddType at)
        {
            SysPriceVo vo = null;
            if (godnessType == Type.Normal)
            {
                priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4705u);
                vo = priceVo;
            }
            else if (godnessType == Type.Special)
            {
                priceVoSpecial = priceVoSpecial ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4708u);
                vo = priceVoSpecial;
            }else if(godnessType == Type.MainCity)
            {
                priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4705u);
                vo = priceVo;
            }
            
            if (vo == null)
            {
                return 0;
            }

            uint baseExp = 0;

            if (at == AddType.Lv)
            {
                // The level bonus is one tenth of the level rounded up, e.g. level 35 gives 3.5,
                // so 4.
                float temp = MeVo.instance.Level * 0.1f;
                baseExp = (uint)Math.Ceiling(temp);
            }
            else
            {
                // Other add types index the row's gold array by their enum value.
                baseExp = vo.gold[(byte)at];
            }

            return Singleton<RoleMode>.Instance.GetWorldExpAdd(baseExp);
        }

        internal bool IsBegin()
        {
            return type != Type.Over;
        }

        public bool IsShowMainViewIcon()
        { 
            // The icon needs MainCity type, enough level and an end time still after the current
            // server timestamp.
            return type == Type.MainCity && IsEnoughLv() && Singleton<GoddessLightMode>.Instance.endTime > SystemData.ServerTime.Instance.Timestamp;
        }
        
        internal void GoArea()
        {
            // Picks integer coordinates from the area ranges, scales them, and auto-paths to map
            // MAP_ID_AREA.
            int x = UnityEngine.Random.Range(AREA_X_1, AREA_X_2);
            int z = UnityEngine.Random.Range(AREA_Z_1, AREA_Z_2);
            AutoRoad.intance.moveTo(new RunPathVo(MAP_ID_AREA, x * 1.6070609f, z * 1.6070609f, "", "", 1), null);
        }


        public bool IsInArea(Vector3 v)
        {
            // The result depends only on the current map id and type pairing, as in
            // NeedShowEffectId.
            return (MapParser.Instance.MapId == MAP_ID_AREA && type!=Type.MainCity) ||  (MapParser.Instance.MapId == 10000u && type == Type.MainCity);
        }

        /// <summary>
        /// Returns false when the local player or its controller does not exist.
        /// </summary>
        public bool IsInArea()
        {
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                var pos = AppMap.Instance.me.Controller.transform.position;
                return IsInArea(pos);
            }
            return false;
        }

      
    }
}
