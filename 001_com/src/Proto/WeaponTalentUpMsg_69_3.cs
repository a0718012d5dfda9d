/*
 * Reads the ushort code and then the uint talent; getCode's 17667 equals 69 × 256 + 3.
 */
using System.IO;

namespace Proto
{
    // 武器进阶使用灵力圣典
public class WeaponTalentUpMsg_69_3 : BaseProto {
	
	public ushort code;
	
	public uint talent;
	
	public static int getCode() {
		return 17667;
	}
	
	public WeaponTalentUpMsg_69_3() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.talent = proto_util.readUInt(msdata);
	}
	
}
}
