/*
 * Decodes a byte state and an unsigned short remainTime, in that order, from a stream.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryCruiseStateMsg_61_40 : BaseProto
	{
		public byte state;
		public ushort remainTime;

		public MarryCruiseStateMsg_61_40()
		{
		}

		public static int getCode()
                {
                    return 0x3D28;
                }

		public void read(MemoryStream msdata)
		{
			
			state = proto_util.readUByte(msdata);
			// remainTime is a ushort, so it spans 0 to 65535.
			remainTime = proto_util.readUShort(msdata);
		}
	}
}
