/*
 * Decodes message 2098 as six fixed-width fields read in declaration order: a byte, two ushorts,
 * and three uints.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_50
	public class DungeonProgressDailyMsg_8_50:BaseProto{
		public byte type;
		public ushort wave;
		public ushort waveSum;
		public uint rewardN;
		public uint rewardData;
		public uint extraParam;
		public static int getCode(){
			return 2098;
		}

		public DungeonProgressDailyMsg_8_50():base(){
		}


		/// <summary>
		/// Each read moves the stream forward, so putting any of these lines in a different order
		/// would shift every later value.
		/// </summary>
		public void read(MemoryStream msdata){
			type = proto_util.readUByte(msdata);
			wave = proto_util.readUShort(msdata);
			waveSum = proto_util.readUShort(msdata);
			rewardN = proto_util.readUInt(msdata);
			rewardData = proto_util.readUInt(msdata);
			extraParam = proto_util.readUInt(msdata);
		}

	}

}
