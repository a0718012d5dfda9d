/*
 * Decodes message 2061 by reading two ushorts, first superRemain and then hardRemain. This class
 * declares no base type.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_13
	public class DungeonSuperHardCountMsg_8_13{
		public ushort superRemain;
		public ushort hardRemain;
		public static int getCode(){
			return 2061;
		}

		public DungeonSuperHardCountMsg_8_13():base(){
		}


		public void read(MemoryStream msdata){
			superRemain = proto_util.readUShort(msdata);
			hardRemain = proto_util.readUShort(msdata);
		}

	}

}
