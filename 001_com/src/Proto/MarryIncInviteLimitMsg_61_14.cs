/*
 * Decodes an unsigned short code followed by a byte, inviteLimit.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryIncInviteLimitMsg_61_14 : BaseProto
	{
		public ushort code;
		public byte inviteLimit;

		public MarryIncInviteLimitMsg_61_14()
		{
		}

		public static int getCode()
                {
                    return 0x3D0E;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
			// inviteLimit is a single byte, so limits above 255 cannot be carried.
			inviteLimit = proto_util.readUByte(msdata);
		}
	}
}
