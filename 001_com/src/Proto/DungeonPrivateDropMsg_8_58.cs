/*
 * Decodes message 2106, whose whole body is a run of private-drop entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_58
	public class DungeonPrivateDropMsg_8_58:BaseProto{
		public List<PCustomDataType.PPrivateDrop> list;
		public static int getCode(){
			return 2106;
		}

		public DungeonPrivateDropMsg_8_58():base(){
			list=new List<PCustomDataType.PPrivateDrop>();
		}


		public void read(MemoryStream msdata){
			// PPrivateDrop.readLoop adds entries to the list that the constructor created.
			PCustomDataType.PPrivateDrop.readLoop(msdata, list);
		}

	}

}
