/*
 * Reads the ushort code and then the ulong role ID; getCode's 1815 equals 7 × 256 + 23.
 */
using System.IO;

namespace Proto
{
    // 删除仇人
public class RelationDeleteEnemyMsg_7_23 : BaseProto {
	
	public ushort code;
	
	// 角色ID
	public ulong roleId;
	
	public static int getCode() {
		return 1815;
	}
	
	public RelationDeleteEnemyMsg_7_23() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.roleId = proto_util.readULong(msdata);
	}
	
}
}
