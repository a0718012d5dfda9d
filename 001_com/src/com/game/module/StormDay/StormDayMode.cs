/*
 * Holds the latest storm day list from the server. From the first entry it derives the open state,
 * the guide target and an end time, then raises DataUpdate so that views redraw.
 */
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.module.SystemData;
using com.game.module.test;

namespace com.game.module.StormDay
{
	public class StormDayMode: BaseMode<StormDayMode>
	{
        public readonly int UPDATE_STORM_DAY_INFO = 1;

		public const uint MountID = 10001;
		public const uint PetID = 10002;
		public const uint WindID = 10003;
		public const uint MagicID = 10004;
		public const uint GodWaitsID = 10005;
		public const uint MagicBookID = 10006;
		public const uint AppearanceID = 10007;
		public const uint BackActID = 10008;
		public const uint SpectralID = 10009;

		public int GuideId;

		public int StormDayTime;
		public List<PStormDay> StormDayList;

		private bool isStormDayOpen;

		public bool IsStormDayOpen
		{
			get
			{
				// The feature counts as open only when the last reply had entries and the level
				// check for 356 passes; the view also uses 356 as its panel ID.
				return isStormDayOpen && OpenLevelLimitManager.CheckOpenState(356, false);
			}
		}

		public void UpdateStormDayInfo(GiftStormDayMsg_29_103 msg)
		{
			StormDayList = msg.list;
			// A null or empty list closes the feature, but GuideId and StormDayTime keep their
			// earlier values.
			isStormDayOpen = msg.list != null && msg.list.Count > 0;
			if (isStormDayOpen)
			{
				GuideId = (int)msg.list[0].skipId;
				// Adds the entry's time to the server timestamp; for example, time 3600 with
				// timestamp 1000 gives 4600.
				StormDayTime = (int) msg.list[0].time + ServerTime.Instance.Timestamp;
			}
			DataUpdate(UPDATE_STORM_DAY_INFO);
		}

		public bool IsOpenById(uint id)
		{
			// Before any reply arrives the list is null, so every id reads as not open.
			if (StormDayList == null)
			{
				return false;
			}
			foreach (var temp in StormDayList)
			{
				if (temp.id == id)
				{
					return true;
				}
			}
			return false;
		}
	}
}
