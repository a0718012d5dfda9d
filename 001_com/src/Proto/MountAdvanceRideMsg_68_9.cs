/*
 * Reads only the code field; getCode's 17417 equals 68 × 256 + 9.
 */
using System.IO;

namespace Proto
{
    // 时装骑乘
public class MountAdvanceRideMsg_68_9 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17417;
	}
	
	public MountAdvanceRideMsg_68_9() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
