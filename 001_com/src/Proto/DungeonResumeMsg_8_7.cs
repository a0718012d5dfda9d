/*
 * Decodes message 2055 by reading two ushorts, first into code and then into remainTime.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_7
	public class DungeonResumeMsg_8_7:BaseProto{
		public ushort code;
		public ushort remainTime;
		public static int getCode(){
			return 2055;
		}

		public DungeonResumeMsg_8_7():base(){
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			remainTime = proto_util.readUShort(msdata);
		}

	}

}
