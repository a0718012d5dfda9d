/*
 * Reads the code, the role ID and the online flag, in that order, from the stream; getCode's 1796
 * equals 7 × 256 + 4.
 */
using System.IO;

namespace Proto
{
    // 好友请求处理响应
public class RelationAnswerAcceptMsg_7_4 : BaseProto {
	
	public ushort code;
	
	// 角色ID
	public ulong roleId;
	
	public bool isOnline;
	
	public static int getCode() {
		return 1796;
	}
	
	public RelationAnswerAcceptMsg_7_4() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.roleId = proto_util.readULong(msdata);
		this.isOnline = proto_util.readBool(msdata);
	}
	
}
}
