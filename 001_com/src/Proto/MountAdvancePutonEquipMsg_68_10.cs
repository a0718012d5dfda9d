/*
 * Reads only the code field; getCode's 17418 equals 68 × 256 + 10, matching the class name.
 */
using System.IO;

namespace Proto
{
    // 时装进阶穿戴装备响应
public class MountAdvancePutonEquipMsg_68_10 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17418;
	}
	
	public MountAdvancePutonEquipMsg_68_10() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
