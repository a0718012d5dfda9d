/*
 * Decodes message 2058, which carries one uint that read stores in mapid.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_10
	public class DungeonNoticeNewMsg_8_10:BaseProto{
		public uint mapid;
		public static int getCode(){
			return 2058;
		}

		public DungeonNoticeNewMsg_8_10():base(){
		}


		public void read(MemoryStream msdata){
			mapid = proto_util.readUInt(msdata);
		}

	}

}
