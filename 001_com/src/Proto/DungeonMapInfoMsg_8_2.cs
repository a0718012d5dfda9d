/*
 * Decodes message 2050 by handing the stream to one PDungeonMapInfo object.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_2
	public class DungeonMapInfoMsg_8_2:BaseProto{
		public PCustomDataType.PDungeonMapInfo info;
		public static int getCode(){
			return 2050;
		}

		public DungeonMapInfoMsg_8_2():base(){
			info=new PCustomDataType.PDungeonMapInfo();
		}


		public void read(MemoryStream msdata){
			// Uses the object made by the constructor, so info is never null when read runs.
			info.read(msdata);
		}

	}

}
