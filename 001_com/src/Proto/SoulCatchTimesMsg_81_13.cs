/*
 * Decodes message 20749 as two ushorts, times then maxTimes, each ranging 0 to 65535.
 */
using System.IO;

namespace Proto{
public class SoulCatchTimesMsg_81_13: BaseProto{
	public ushort times;
	public ushort maxTimes;
	public static int getCode(){
		return 20749;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		times = proto_util.readUShort(msdata);
		maxTimes = proto_util.readUShort(msdata);
		}
	}
}
