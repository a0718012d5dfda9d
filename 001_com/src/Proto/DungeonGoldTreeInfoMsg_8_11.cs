/*
 * Decodes message 2059 by reading a byte, a uint and a ushort from the stream, in that order, into
 * times, remainTime and diam.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_11
	public class DungeonGoldTreeInfoMsg_8_11:BaseProto{
		public byte times;
		public uint remainTime;
		
		public ushort diam;
		public static int getCode(){
			return 2059;
		}

		public DungeonGoldTreeInfoMsg_8_11():base(){
		}


		public void read(MemoryStream msdata){
			times = proto_util.readUByte(msdata);
			remainTime = proto_util.readUInt(msdata);
			diam = proto_util.readUShort(msdata);
		}

	}

}
