/*
 * Reads only the code field; getCode's 17675 equals 69 × 256 + 11, matching the class name.
 */
using System.IO;

namespace Proto
{
    // 武器卸下装备请求
public class WeaponPutoffEquipMsg_69_11 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17675;
	}
	
	public WeaponPutoffEquipMsg_69_11() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
