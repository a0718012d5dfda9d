/*
 * Holds the last house list and house info received from the server and announces each change
 * through DataUpdate with one of the UPDATE_CODE values.
 */
using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.Camp
{
	internal class CampBackyardMode : BaseMode<CampBackyardMode>
	{
		/// <summary>
		/// List, info and reward updates raise codes 1, 2 and 4; no method here raises code 3.
		/// </summary>
		public readonly int UPDATE_CODE_1;

		public readonly int UPDATE_CODE_2;

		public readonly int UPDATE_CODE_3;

		public readonly int UPDATE_CODE_4;

		public List<PKeyValue> elfCampHouseListMsg;

		public ElfCampHouseInfoMsg_110_21 ElfCampHouseInfoMsg;

		public CampBackyardMode()
		{
			UPDATE_CODE_1 = 1;
			UPDATE_CODE_2 = 2;
			UPDATE_CODE_3 = 3;
			UPDATE_CODE_4 = 4;
			elfCampHouseListMsg = new List<PKeyValue>();
			ElfCampHouseInfoMsg = new ElfCampHouseInfoMsg_110_21();
		}

		public void UpdateElfCampHouseListMsg(ElfCampHouseListMsg_110_20 msg)
		{
			// The list is replaced by reference and can become null, which IsElfCampHouseListById
			// treats as empty.
			elfCampHouseListMsg = msg.list;
			DataUpdate(UPDATE_CODE_1);
		}

		public void UpdateElfCampHouseInfoMsg(ElfCampHouseInfoMsg_110_21 msg)
		{
			ElfCampHouseInfoMsg = msg;
			DataUpdate(UPDATE_CODE_2);
		}

		public bool IsElfCampHouseListById(int id)
		{
			if (elfCampHouseListMsg != null && elfCampHouseListMsg.Count > 0)
			{
				foreach (PKeyValue item in elfCampHouseListMsg)
				{
					// Returns true at the first key equal to id, for example key 5 and id 5.
					if ((long)(ulong)item.key == id)
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}

		public void UpdateElfCampHouseRewardMsg()
		{
			DataUpdate(UPDATE_CODE_4);
		}
	}
}
