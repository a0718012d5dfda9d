/*
 * Decodes a single unsigned short code from a stream through read; getCode returns a fixed integer
 * for this message type.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryAnswerCruiseMsg_61_43 : BaseProto
	{
		public ushort code;

		public MarryAnswerCruiseMsg_61_43()
		{
		}

		public static int getCode()
                {
                    return 0x3D2B;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
		}
	}
}
