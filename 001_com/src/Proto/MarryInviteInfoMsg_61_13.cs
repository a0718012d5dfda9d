/*
 * Decodes two unsigned bytes, inviteNum then inviteLimit, from a stream; each stays zero until
 * read runs, and getCode returns a fixed integer.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInviteInfoMsg_61_13
	{
		public byte inviteNum;
		public byte inviteLimit;

		public MarryInviteInfoMsg_61_13()
		{
		}

		public static int getCode()
                {
                    return 0x3D0D;
                }

		public void read(MemoryStream msdata)
		{
			
			inviteNum = proto_util.readUByte(msdata);
			inviteLimit = proto_util.readUByte(msdata);
		}
	}
}
