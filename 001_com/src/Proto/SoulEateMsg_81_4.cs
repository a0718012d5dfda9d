/*
 * Reads one ushort code for code 20740, without deriving from BaseProto.
 */
using System.IO;

namespace Proto{
public class SoulEateMsg_81_4{ 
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
