/*
 * Decodes a code, then refreshCost, then a list of PZifuPos entries.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class ZifuRefreshPosMsg_60_6
	{
		public ushort code;
		public ushort refreshCost;
		public List<PCustomDataType.PZifuPos> posList;

		public ZifuRefreshPosMsg_60_6()
		{
			// Allocated up front so readLoop gets a non-null list.
			posList = new List<PCustomDataType.PZifuPos>();
		}

		public static int getCode()
                {
                    return 0x3C06;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
			// Both ushort values come before the list; reordering these reads would misread every
			// position entry.
			refreshCost = proto_util.readUShort(msdata);
			PCustomDataType.PZifuPos.readLoop(msdata, posList);
		}
	}
}
