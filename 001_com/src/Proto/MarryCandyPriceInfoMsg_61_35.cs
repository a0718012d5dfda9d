/*
 * Decodes two byte counters, totalTimes and useTimes, then a uint price from a stream.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryCandyPriceInfoMsg_61_35 : BaseProto
	{
		public byte totalTimes;
		public byte useTimes;
		public uint price;

		public MarryCandyPriceInfoMsg_61_35()
		{
		}

		public static int getCode()
                {
                    return 0x3D23;
                }

		public void read(MemoryStream msdata)
		{
			
			// Order matters here: both single bytes come before the price, and the stream is read
			// in sequence.
			totalTimes = proto_util.readUByte(msdata);
			useTimes = proto_util.readUByte(msdata);
			price = proto_util.readUInt(msdata);
		}
	}
}
