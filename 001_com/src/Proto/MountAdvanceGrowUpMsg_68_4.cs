/*
 * Reads the ushort code and then the uint grow, in that order, from the message stream.
 */
using System.IO;

namespace Proto
{
    // 时装进阶使用灵力圣典
public class MountAdvanceGrowUpMsg_68_4 : BaseProto {
	
	public ushort code;
	
	public uint grow;
	
	/// <summary>
	/// 17412 equals 68 × 256 + 4, the two numbers in the class name.
	/// </summary>
	public static int getCode() {
		return 17412;
	}
	
	public MountAdvanceGrowUpMsg_68_4() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.grow = proto_util.readUInt(msdata);
	}
	
}
}
