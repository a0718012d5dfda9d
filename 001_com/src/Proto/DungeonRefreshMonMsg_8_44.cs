/*
 * Decodes message 2092, which has no body, so read takes nothing from the stream.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_44
	public class DungeonRefreshMonMsg_8_44:BaseProto{
		public static int getCode(){
			return 2092;
		}

		public DungeonRefreshMonMsg_8_44():base(){
		}


		public void read(MemoryStream msdata){
		}

	}

}
