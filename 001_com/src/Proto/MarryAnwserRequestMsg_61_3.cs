/*
 * Decodes a result code followed by a role id from a stream.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryAnwserRequestMsg_61_3 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public MarryAnwserRequestMsg_61_3()
		{
		}

		public static int getCode()
                {
                    return 0x3D03;
                }

		public void read(MemoryStream msdata)
		{
			
			// The code is read before roleId because the stream is consumed in sequence, so
			// swapping these reads would put the wrong bytes in each field.
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}
}
