/*
 * Decodes one unsigned short code from a stream; code keeps its default of zero until read is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryCancelOrderMsg_61_16 : BaseProto
	{
		public ushort code;

		public MarryCancelOrderMsg_61_16()
		{
		}

		public static int getCode()
                {
                    return 0x3D10;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
		}
	}
}
