/*
 * Decodes message 2102, which carries a single ushort that read stores in code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_54
	public class DungeonHangEnterMsg_8_54:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2102;
		}

		public DungeonHangEnterMsg_8_54():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
