/*
 * Reads only the code field; getCode's 17413 equals 68 × 256 + 5, matching the class name.
 */
using System.IO;

namespace Proto
{
    // 时装进阶升级技能请求
public class MountAdvanceSkillUpMsg_68_5 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17413;
	}
	
	public MountAdvanceSkillUpMsg_68_5() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
