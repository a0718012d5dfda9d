/*
 * Decodes message 2100, whose only content is a ushort read into code.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_52
	public class DungeonHangDungeonMsg_8_52:BaseProto{
		public ushort code;
		public static int getCode(){
			return 2100;
		}

		public DungeonHangDungeonMsg_8_52():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}

	}

}
