/*
 * Decodes message 2077, whose only content is a ushort read into code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_29
	public class DungeonTowerOpenBoxMsg_8_29:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2077;
		}

		public DungeonTowerOpenBoxMsg_8_29():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
