/*
 * Decodes message 20492, whose body is a single ushort stored in state.
 */
using System.IO;

namespace Proto{
public class ResourceRobTreasureActivityMsg_80_12: BaseProto{
	public ushort state;
	public static int getCode(){
		return 20492;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		state = proto_util.readUShort(msdata);
		}
	}
}
