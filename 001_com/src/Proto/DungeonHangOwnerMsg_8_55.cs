/*
 * Decodes message 2103, which carries one unsigned byte that read stores in isSelf.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_55
	public class DungeonHangOwnerMsg_8_55:BaseProto{
		public byte isSelf;
		public static int getCode(){
			return 2103;
		}

		public DungeonHangOwnerMsg_8_55():base(){
		}


		public void read(MemoryStream msdata){
			isSelf = proto_util.readUByte(msdata);
		}

	}

}
