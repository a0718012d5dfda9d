/*
 * Decodes message 2093, which carries one ushort that read stores in wave.
 */
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_45
	public class DungeonPassMonWaveMsg_8_45:BaseProto{
		public ushort wave;
		public static int getCode(){
			return 2093;
		}

		public DungeonPassMonWaveMsg_8_45():base(){
		}


		public void read(MemoryStream msdata){
			wave = proto_util.readUShort(msdata);
		}

	}

}
