/*
 * Reads only the code field; getCode's 17674 equals 69 × 256 + 10.
 */
using System.IO;

namespace Proto
{
    // 武器穿戴装备响应
public class WeaponPutonEquipMsg_69_10 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17674;
	}
	
	public WeaponPutonEquipMsg_69_10() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
