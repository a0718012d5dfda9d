/*
 * Reads only the code field; getCode's 17676 equals 69 × 256 + 12.
 */
using System.IO;

namespace Proto
{
    // 武器24小时激活请求
public class WeaponActiveMsg_69_12 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17676;
	}
	
	public WeaponActiveMsg_69_12() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
