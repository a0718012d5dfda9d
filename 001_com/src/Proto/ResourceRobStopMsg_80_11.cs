/*
 * Decodes message 20491 as two bytes, id then type, read in that order.
 */
using System.IO;

namespace Proto{
public class ResourceRobStopMsg_80_11: BaseProto{
	public byte id;
	public byte type;
	public static int getCode(){
		return 20491;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		id = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		}
	}
}
