/*
 * Reads only the code field; getCode's 17672 equals 69 × 256 + 8, matching the class name.
 */
using System.IO;

namespace Proto
{
    // 武器进阶成功领取情缘
public class WeaponGetAdvanceRewardMsg_69_8 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17672;
	}
	
	public WeaponGetAdvanceRewardMsg_69_8() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
