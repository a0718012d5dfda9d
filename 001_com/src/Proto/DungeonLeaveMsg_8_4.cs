/*
 * Decodes message 2052, which has no body, so read takes nothing from the stream.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_4
	public class DungeonLeaveMsg_8_4:BaseProto{
		public static int getCode(){
			return 2052;
		}

		public DungeonLeaveMsg_8_4():base(){
		}


		public void read(MemoryStream msdata){
		}

	}

}
