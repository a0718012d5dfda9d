/*
 * Decodes one unsigned short code from a stream in read; getCode returns a fixed integer for this
 * type.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInviteCruiseMsg_61_41 : BaseProto
	{
		public ushort code;

		public MarryInviteCruiseMsg_61_41()
		{
		}

		public static int getCode()
                {
                    return 0x3D29;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
		}
	}
}
