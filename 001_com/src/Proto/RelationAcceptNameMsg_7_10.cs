/*
 * Reads only the code field; getCode's 1802 equals 7 × 256 + 10.
 */
using System.IO;

namespace Proto
{
    // 接受好友根据名字
public class RelationAcceptNameMsg_7_10 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 1802;
	}
	
	public RelationAcceptNameMsg_7_10() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
