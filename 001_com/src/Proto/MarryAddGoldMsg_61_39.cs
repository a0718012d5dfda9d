/*
 * Holds one unsigned gold amount taken from a message stream; read fills it, and getCode returns a
 * fixed integer constant.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryAddGoldMsg_61_39 : BaseProto
	{
		public uint gold;

		public MarryAddGoldMsg_61_39()
		{
		}

		public static int getCode()
                {
                    return 0x3D27;
                }

		public void read(MemoryStream msdata)
		{
			
			gold = proto_util.readUInt(msdata);
		}
	}
}
