/*
 * Decodes message 2054, which carries one ushort that read stores in code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_6
	public class DungeonPauseMsg_8_6:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2054;
		}

		public DungeonPauseMsg_8_6():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
