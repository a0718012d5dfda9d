/*
 * Decodes message 20751, whose body is a single ushort code.
 */
using System.IO;

namespace Proto{
public class SoulBatchEatMsg_81_15: BaseProto{
	public ushort code;
	public static int getCode(){
		return 20751;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		}
	}
}
