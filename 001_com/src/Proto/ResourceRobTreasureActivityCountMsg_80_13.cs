/*
 * Decodes message 20493, whose body is a single byte stored in count.
 */
using System.IO;

namespace Proto{
public class ResourceRobTreasureActivityCountMsg_80_13: BaseProto{
	public byte count;
	public static int getCode(){
		return 20493;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		count = proto_util.readUByte(msdata);
		}
	}
}
