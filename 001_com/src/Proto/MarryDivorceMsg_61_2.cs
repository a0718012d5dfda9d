/*
 * Decodes one unsigned short code from a stream in read; getCode returns this type's fixed integer
 * constant.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryDivorceMsg_61_2 : BaseProto
	{
		public ushort code;

		public MarryDivorceMsg_61_2()
		{
		}

		public static int getCode()
                {
                    return 0x3D02;
                }

		public void read(MemoryStream msdata)
		{
			
			code = proto_util.readUShort(msdata);
		}
	}
}
