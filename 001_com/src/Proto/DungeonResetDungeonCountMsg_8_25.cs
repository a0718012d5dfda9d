/*
 * Decodes message 2073, which carries one ushort that read stores in code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_25
	public class DungeonResetDungeonCountMsg_8_25:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2073;
		}

		public DungeonResetDungeonCountMsg_8_25():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
