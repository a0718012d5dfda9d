/*
 * Decodes message 20740, whose body is a single ushort code.
 */
using System.IO;

namespace Proto{
public class SoulEatMsg_81_4: BaseProto{
	public ushort code;
	public static int getCode(){
		return 20740;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		}
	}
}
