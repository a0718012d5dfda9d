/*
 * Decodes message 2071, which carries one uint that read stores in spiritSoul.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_23
	public class DungeonSpiritSoulMsg_8_23:BaseProto{
		public uint spiritSoul;
		public static int getCode(){
			return 2071;
		}

		public DungeonSpiritSoulMsg_8_23():base(){
		}


		public void read(MemoryStream msdata){
			spiritSoul = proto_util.readUInt(msdata);
		}

	}

}
