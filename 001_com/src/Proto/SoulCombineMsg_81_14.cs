/*
 * Decodes message 20750, whose body is a single ushort code.
 */
using System.IO;

namespace Proto{
public class SoulCombineMsg_81_14: BaseProto{
	public ushort code;
	public static int getCode(){
		return 20750;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		}
	}
}
