/*
 * Reads only the code field; getCode's 1808 equals 7 × 256 + 16.
 */
using System.IO;

namespace Proto
{
    // 好友批量操作之删除好友
public class RelationBatchDelMsg_7_16 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 1808;
	}
	
	public RelationBatchDelMsg_7_16() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
