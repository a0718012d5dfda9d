/*
 * Decodes inviteNum and then inviteLimit, one byte each, from a stream.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInviteLimitInfoMsg_61_13 : BaseProto
	{
		public byte inviteNum;
		public byte inviteLimit;

		public MarryInviteLimitInfoMsg_61_13()
		{
		}

		public static int getCode()
                {
                    return 0x3D0D;
                }

		public void read(MemoryStream msdata)
		{
			
			// Reads follow field order: the first byte becomes inviteNum and the second becomes
			// inviteLimit.
			inviteNum = proto_util.readUByte(msdata);
			inviteLimit = proto_util.readUByte(msdata);
		}
	}
}
