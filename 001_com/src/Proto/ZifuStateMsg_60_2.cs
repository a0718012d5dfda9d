/*
 * Decodes a byte state and then an unsigned short remainTime from a stream, with the same field
 * layout as MarryCruiseStateMsg_61_40.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class ZifuStateMsg_60_2
	{
		public byte state;
		public ushort remainTime;

		public ZifuStateMsg_60_2()
		{
		}

		public static int getCode()
                {
                    return 0x3C02;
                }

		public void read(MemoryStream msdata)
		{
			
			state = proto_util.readUByte(msdata);
			remainTime = proto_util.readUShort(msdata);
		}
	}
}
