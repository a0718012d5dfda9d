/*
 * Reads only the code field; getCode's 17419 equals 68 × 256 + 11, matching the class-name suffix.
 */
using System.IO;

namespace Proto
{
    // 时装进阶卸下装备请求
public class MountAdvancePutoffEquipMsg_68_11 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17419;
	}
	
	public MountAdvancePutoffEquipMsg_68_11() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
