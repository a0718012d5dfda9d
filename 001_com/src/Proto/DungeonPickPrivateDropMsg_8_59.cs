/*
 * Decodes message 2107: a ushort code, and then a run of uint values read into list.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_59
	public class DungeonPickPrivateDropMsg_8_59:BaseProto{
		public ushort code;
		public List<uint> list;
		public static int getCode(){
			return 2107;
		}

		public DungeonPickPrivateDropMsg_8_59():base(){
			list=new List<uint>();
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			// proto_util.readLoopUInt adds the values to the list that the constructor created.
			proto_util.readLoopUInt(msdata, list);
		}

	}

}
