/*
 * Decodes message 20490 as a byte id, a byte type and a ushort remainTime, read in that order.
 */
using System.IO;

namespace Proto{
public class ResourceRobStartMsg_80_10: BaseProto{
	public byte id;
	public byte type;
	public ushort remainTime;
	public static int getCode(){
		return 20490;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		id = proto_util.readUByte(msdata);
		type = proto_util.readUByte(msdata);
		remainTime = proto_util.readUShort(msdata);
		}
	}
}
