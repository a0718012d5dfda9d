/*
 * Decodes an unsigned short code followed by an unsigned long roleId.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInvitePlayerMsg_61_15 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public MarryInvitePlayerMsg_61_15()
		{
		}

		public static int getCode()
                {
                    return 0x3D0F;
                }

		public void read(MemoryStream msdata)
		{
			
			// code must be read first, because the stream is consumed strictly in order.
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
		}
	}
}
