/*
 * Decodes a list of PFireworksInfo entries from a stream via PFireworksInfo.readLoop.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryFireworksInfoMsg_61_37 : BaseProto
	{
		public List<PCustomDataType.PFireworksInfo> list;

		public MarryFireworksInfoMsg_61_37()
		{
			// The list is non-null from construction, so callers can touch list even before read
			// runs.
			list = new List<PCustomDataType.PFireworksInfo>();
		}

		public static int getCode()
                {
                    return 0x3D25;
                }

		public void read(MemoryStream msdata)
		{
			
			PCustomDataType.PFireworksInfo.readLoop(msdata, list);
		}
	}
}
