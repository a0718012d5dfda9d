/*
 * Keeps the player's holy-item list from the server and answers queries about it. Each Update
 * method stores its data and calls DataUpdate with one of the constants so listeners refresh. Only
 * Updateholylist changes holylist. The lookups iterate holylist, so they need a prior info reply
 * to have set it.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Halidom
{
	class HalidomMode:BaseMode<HalidomMode>
	{
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_PUTON = 2;
		public const byte UPDATE_TAKEOFF = 3;
		public const byte UPDATE_ACTIVE=4;
		public const byte UPDATE_CAST = 6;
        
		public List<PHoly> holylist;
        public bool canPuton = true;
        public bool isPuton = true;
		private bool isShowActive;
		/// <summary>
		/// True only when the list has been received and is empty and the player's level reaches
		/// the level of trailer entry 10; a null list or a missing entry gives false.
		/// </summary>
		public bool ActiveHalidom{
			get{
				isShowActive = false;
				if (holylist != null && holylist.Count==0)
                {
                    SysFunctionTrailerVo sysfunction = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(10);
                    if (sysfunction == null)
                    {
                        return false;
                    }
                    if (MeVo.instance.Level >= sysfunction.lvl)
                    {
                        isShowActive = true;
                    }
				}

				return isShowActive;
			}
		}

		/// <summary>
		/// Looks up each item's next cast record by id*10000+lvl+1, so id 3 at level 5 checks
		/// record 30006. The result is true once any such record exists while the player has at
		/// least 2000000 gold, level 150 and the record's level.
		/// </summary>
		public bool ShowHalidomHhhd(){
			foreach (PHoly item in holylist) {
				int i=item.id*10000+item.lvl+1;
				SysHolyCastVo vo=BaseDataMgr.instance.GetDataById<SysHolyCastVo>((uint)i);
				if (vo != null && MeVo.instance.gold >= 2000000&&MeVo.instance.Level>=150 && MeVo.instance.Level >= vo.lvl) {
					return true;
				}
			}
			return false;
		}

        public void Updateholylist(List<PHoly> list){
			holylist=list;
			this.DataUpdate(UPDATE_INFO);
        }


        public void UpdatePuton(HolyPutonMsg_121_2 msg){
            DataUpdate (UPDATE_PUTON);
		}

		public void UpdateTakeoff(HolyTakeoffMsg_121_3 msg){
			DataUpdate (UPDATE_TAKEOFF);
		}

		//是否穿戴了圣器
		public bool IsPuton(int id){
			foreach(PHoly item in holylist){
				if(item.id==id&&item.isOn==1){
					return true;
				}
			}
			return false;
		}

		public bool Ishave(int id){
			foreach (PHoly item in holylist) {
				if (item.id == id) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The cast record key is id*10000+lvl. Its bonus is added by index, so cast att rows must
		/// match base att rows in order. For example, a base value of 100 with a cast bonus of 20
		/// gives 120, and without a cast record the base value is returned.
		/// </summary>
		public PKeyValue[]  GetAttrs(uint id,ushort lvl){
			SysHolyVo vo=BaseDataMgr.instance.GetDataById<SysHolyVo> (id);
			uint resid = id * 10000 + lvl;
			SysHolyCastVo holyvo=BaseDataMgr.instance.GetDataById<SysHolyCastVo> (resid);
			// Each row is a key and value pair.
			uint[][] att=vo.att;
			PKeyValue[] atts=new PKeyValue[att.Length];
			for (int i = 0; i < att.Length; i++) {
				PKeyValue pkv=new PKeyValue ();
				if (holyvo != null) {
					pkv.key=att [i] [0];
					pkv.val=att [i] [1]+(uint)holyvo.att[i][1];
				} else {
					pkv.key=att [i] [0];
					pkv.val=att [i] [1];
				}
				atts [i] = pkv;
			}
			return atts;
		}
		public uint GetModelId(uint id){
			return BaseDataMgr.instance.GetDataById<SysHolyVo> (id).model;
		}
		public uint GetModelPrint(uint id){
			return BaseDataMgr.instance.GetDataById<SysHolyVo> (id).print;
		}

		public uint HolyActiveTime;
        public void UpdateHolyActiveTime(uint time)
        {
			HolyActiveTime = time;
        }
        public ushort lvl;

        public void UpdateCast(ushort lvl)
        {
			this.lvl = lvl;
			DataUpdate (UPDATE_CAST);
        }

		public void UpdateHolyActive(){
			DataUpdate (UPDATE_ACTIVE);
		}
    }
}
