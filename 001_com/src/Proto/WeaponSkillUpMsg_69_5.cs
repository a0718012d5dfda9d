/*
 * Reads only the code field; getCode's 17669 equals 69 × 256 + 5.
 */
using System.IO;

namespace Proto
{
    // 武器进阶升级技能请求
public class WeaponSkillUpMsg_69_5 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17669;
	}
	
	public WeaponSkillUpMsg_69_5() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
