/*
 * Decodes message 2056, which carries one uint that read stores in expire.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_8
	public class DungeonInfoMsg_8_8:BaseProto{
		public uint expire;
		public static int getCode(){
			return 2056;
		}

		public DungeonInfoMsg_8_8():base(){
		}


		public void read(MemoryStream msdata){
			expire = proto_util.readUInt(msdata);
		}

	}

}
