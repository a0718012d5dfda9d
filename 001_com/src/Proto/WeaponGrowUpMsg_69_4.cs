/*
 * Reads the ushort code and then the uint grow; getCode's 17668 equals 69 × 256 + 4.
 */
using System.IO;

namespace Proto
{
    // 武器进阶使用灵力圣典
public class WeaponGrowUpMsg_69_4 : BaseProto {
	
	public ushort code;
	
	public uint grow;
	
	public static int getCode() {
		return 17668;
	}
	
	public WeaponGrowUpMsg_69_4() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.grow = proto_util.readUInt(msdata);
	}
	
}
}
