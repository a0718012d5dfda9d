/*
 * Reads the ushort code and then the ulong role ID; getCode's 1803 equals 7 × 256 + 11.
 */
using System.IO;

namespace Proto
{
    // 删除黑名单
public class RelationDeleteBlackMsg_7_11 : BaseProto {
	
	public ushort code;
	
	// 角色ID
	public ulong roleId;
	
	public static int getCode() {
		return 1803;
	}
	
	public RelationDeleteBlackMsg_7_11() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.roleId = proto_util.readULong(msdata);
	}
	
}
}
