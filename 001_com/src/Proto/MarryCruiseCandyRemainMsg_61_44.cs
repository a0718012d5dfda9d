/*
 * Decodes one unsigned byte, remainTimes, from a stream; because it is a byte, it can only hold 0
 * to 255.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryCruiseCandyRemainMsg_61_44 : BaseProto
	{
		public byte remainTimes;

		public MarryCruiseCandyRemainMsg_61_44()
		{
		}

		public static int getCode()
                {
                    return 0x3D2C;
                }

		public void read(MemoryStream msdata)
		{
			
			remainTimes = proto_util.readUByte(msdata);
		}
	}
}
