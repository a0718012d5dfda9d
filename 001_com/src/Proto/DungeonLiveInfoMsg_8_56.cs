/*
 * Decodes message 2104 by reading a uint into enterCount and then a ushort into record.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_56
	public class DungeonLiveInfoMsg_8_56:BaseProto{
		public uint enterCount;
		public ushort record;
		public static int getCode(){
			return 2104;
		}

		public DungeonLiveInfoMsg_8_56():base(){
		}


		public void read(MemoryStream msdata){
			enterCount = proto_util.readUInt(msdata);
			record = proto_util.readUShort(msdata);
		}

	}

}
