/*
 * Reads only the code field; getCode's 1794 equals 7 × 256 + 2.
 */
using System.IO;

namespace Proto
{
    // 接受好友
public class RelationAcceptMsg_7_2 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 1794;
	}
	
	public RelationAcceptMsg_7_2() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
