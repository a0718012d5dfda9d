/*
 * Decodes message 2084 as two ushorts, wave then waveSum, each read in that order.
 */
using System.IO;

namespace Proto{
public class DungeonWaveMsg_8_36: BaseProto{
	public ushort wave;
	public ushort waveSum;
	public static int getCode(){
		return 2084;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		wave = proto_util.readUShort(msdata);
		waveSum = proto_util.readUShort(msdata);
		}
	}
}
