/*
 * Reads the ushort code and then the ulong role ID; getCode's 1798 is 7 × 256 + 6.
 */
using System.IO;

namespace Proto
{
    // 删除好友
public class RelationDeleteMsg_7_6 : BaseProto {
	
	public ushort code;
	
	// 角色ID
	public ulong roleId;
	
	public static int getCode() {
		return 1798;
	}
	
	public RelationDeleteMsg_7_6() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.roleId = proto_util.readULong(msdata);
	}
	
}
}
