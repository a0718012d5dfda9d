/*
 * Decodes one uint, hot, from a stream; it stays zero until read is called.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryHotUpdateMsg_61_50 : BaseProto
	{
		public uint hot;

		public MarryHotUpdateMsg_61_50()
		{
		}

		public static int getCode()
                {
                    return 0x3D32;
                }

		public void read(MemoryStream msdata)
		{
			
			hot = proto_util.readUInt(msdata);
		}
	}
}
