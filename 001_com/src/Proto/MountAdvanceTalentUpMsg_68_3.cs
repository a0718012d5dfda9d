/*
 * Reads the ushort code and then the uint talent from the stream; getCode's 17411 equals 68 × 256
 * + 3.
 */
using System.IO;

namespace Proto
{
    // 时装进阶使用灵力圣典
public class MountAdvanceTalentUpMsg_68_3 : BaseProto {
	
	public ushort code;
	
	public uint talent;
	
	public static int getCode() {
		return 17411;
	}
	
	public MountAdvanceTalentUpMsg_68_3() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.talent = proto_util.readUInt(msdata);
	}
	
}
}
