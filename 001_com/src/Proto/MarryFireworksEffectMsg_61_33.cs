/*
 * Decodes a byte type followed by two unsigned short values, x then y.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryFireworksEffectMsg_61_33 : BaseProto
	{
		public byte type;
		public ushort x;
		public ushort y;

		public MarryFireworksEffectMsg_61_33()
		{
		}

		public static int getCode()
                {
                    return 0x3D21;
                }

		public void read(MemoryStream msdata)
		{
			
			type = proto_util.readUByte(msdata);
			// x and y are ushort, so negative values cannot be carried; each ranges from 0 to
			// 65535.
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
		}
	}
}
