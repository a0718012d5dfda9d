/*
 * Holds the treasure activity state that LordTreasureControl fills from server replies: the
 * id-sorted activity list, the latest expiry, the winner ids and a queue of draw results. The
 * integer constants are the event ids passed to DataUpdateWithParam. Readers pick random winner
 * ids, take draw results oldest first and read a trimmed log for the selected activity.
 */
using com.game;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.net.interfaces;

using UnityEngine;

using Proto;
using com.game.vo;
using com.game.module.test;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using PCustomDataType;

namespace Com.Game.Module.LordTreasure
{
	public class LordTreasureMode : BaseMode<LordTreasureMode>
	{

		//---------------------------------------------------------
		//---------------LogicServerToClient-----------------------
		//---------------------------------------------------------
		public const int INFO_LIST_UPDATE = 1;
		public const int TREASURE_OPEN = 2;
		public const byte UPDATE_TREASURE_GET = 3;
		public const int STORAGE_LIST_UPDATE = 4;
		public int timeExpire;
		public bool isJumpAnima = false;

		public const int Iiamond= 1;
		public const int BindIiamond =2;


		public PGamble currGambleVO;
		public List<PGamble> infoList;

		private int index;

		/// <summary>
		/// 中奖名单
		/// </summary>
		public List<uint> StorageList;

		public GiftDoGambleMsg_29_94 currGamble;
		public List<GiftDoGambleMsg_29_94> GambleList;

		public const int LOG_NUM_MAX = 3;

		public LordTreasureMode()
		{
			this.infoList = new List<PGamble> ();
			this.StorageList = new List<uint> ();
			this.GambleList = new List<GiftDoGambleMsg_29_94> ();
		}

		public bool IsOpen
		{
			get
			{
			// Open only when the level gate passes, at least one activity is known and the latest
			// expiry is not before the server's current timestamp.
			return OpenLevelLimitManager.CheckOpenState(331, false) && infoList !=null && infoList.Count > 0 && timeExpire >= ServerTime.Instance.Timestamp;
			}
		}

		public int ActivityNum
		{
			get
			{
			if(infoList != null)
				return infoList.Count;
				return 0;
			}
		}

		public uint RandomStorageDataId()
		{
			if (this.StorageList.Count > 0) {
				// The integer Random.Range excludes its upper bound, so with three ids the index
				// is 0, 1 or 2; an empty list returns 0 instead.
				index = UnityEngine.Random.Range (0, StorageList.Count);
				return StorageList [index];
			} 
			return 0;

		}

		public uint DefaultID()
		{
			// Requires a non-empty infoList; once sorted, this is the lowest id.
			return infoList[0].id;
		}

		public GiftDoGambleMsg_29_94 GetNextReward()
		{
			if (GambleList.Count > 0) {
				// currGamble keeps the last result taken, and an empty queue returns null without
				// clearing it.
				currGamble = GambleList [0];
				GambleList.RemoveAt (0);
				return currGamble;
			}
			return null;
		}

		public List<PGambleLog> Curlog()
		{
			// Requires currGambleVO to be set, and returns null when no activity has its id.
			for (int i = 0; i < infoList.Count; i++) {
				if (infoList [i].id == currGambleVO.id) {
					if (infoList [i].log.Count > LOG_NUM_MAX) {
						// Trims the stored log in place to its first LOG_NUM_MAX entries, so five
						// entries become entries 0 to 2.
						infoList [i].log.RemoveRange (LOG_NUM_MAX, infoList [i].log.Count - LOG_NUM_MAX);
					}
					return infoList [i].log;
				}
			}
			return null;
		}
	}

	public class GambleLogVO
	{
		public string playerName;
		public uint goodsID;
		public uint num;
	}
}
