/*
 * Decodes an unsigned short code followed by a list of PZifuPos entries.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class ZifuUnlockPosMsg_60_7
	{
		public ushort code;
		public List<PCustomDataType.PZifuPos> posList;

		public ZifuUnlockPosMsg_60_7()
		{
			// Allocated in the constructor so readLoop fills a non-null list.
			posList = new List<PCustomDataType.PZifuPos>();
		}

		public static int getCode()
                {
                    return 0x3C07;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
			// Read after code, taking its entries from the rest of the stream.
			PCustomDataType.PZifuPos.readLoop(msdata, posList);
		}
	}
}
