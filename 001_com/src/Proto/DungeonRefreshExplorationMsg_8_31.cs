/*
 * Decodes message 2079: a ushort code, a uint price, and then a run of bytes into id.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_31
	public class DungeonRefreshExplorationMsg_8_31:BaseProto{
		public ushort code;
		
		public uint price;
		public List<byte> id;
		public static int getCode(){
			return 2079;
		}

		public DungeonRefreshExplorationMsg_8_31():base(){
			id=new List<byte>();
		}


		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			price = proto_util.readUInt(msdata);
			// The byte run comes last, and its values are added to the list that the constructor
			// created.
			proto_util.readLoopUByte(msdata, id);
		}

	}

}
