/*
 * Decodes a ushort roomId, a uint countdown and a byte isOrder, in that order.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryMyBookRoomMsg_61_8 : BaseProto
	{
		public ushort roomId;
		public uint countdown;
		public byte isOrder;

		public MarryMyBookRoomMsg_61_8()
		{
		}

		public static int getCode()
                {
                    return 0x3D08;
                }

		public void read(MemoryStream msdata)
		{
			
			roomId = proto_util.readUShort(msdata);
			countdown = proto_util.readUInt(msdata);
			// isOrder is a byte rather than a bool, so it can carry values other than 0 and 1.
			isOrder = proto_util.readUByte(msdata);
		}
	}
}
