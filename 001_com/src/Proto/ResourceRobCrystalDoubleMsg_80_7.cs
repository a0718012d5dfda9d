/*
 * Decodes message 20487, whose body is a single byte stored in state.
 */
using System.IO;

namespace Proto{
public class ResourceRobCrystalDoubleMsg_80_7: BaseProto{
	public byte state;
	public static int getCode(){
		return 20487;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		state = proto_util.readUByte(msdata);
		}
	}
}
