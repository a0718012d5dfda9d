/*
 * Decodes message 2075, which carries one ushort that read stores in code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_27
	public class DungeonTowerMopupMsg_8_27:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2075;
		}

		public DungeonTowerMopupMsg_8_27():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
