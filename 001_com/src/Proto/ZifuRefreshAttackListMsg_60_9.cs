/*
 * Decodes an unsigned short code followed by a list of PZifuAttack entries.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class ZifuRefreshAttackListMsg_60_9
	{
		public ushort code;
		public List<PCustomDataType.PZifuAttack> list;

		public ZifuRefreshAttackListMsg_60_9()
		{
			// Created here so readLoop has a non-null list to fill.
			list = new List<PCustomDataType.PZifuAttack>();
		}

		public static int getCode()
                {
                    return 0x3C09;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
			// The list is read after code, from the remaining bytes of the stream.
			PCustomDataType.PZifuAttack.readLoop(msdata, list);
		}
	}
}
