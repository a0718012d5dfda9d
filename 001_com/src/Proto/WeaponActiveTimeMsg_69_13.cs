/*
 * Reads a single uint time value, with no code field in front; getCode's 17677 is 69 × 256 + 13.
 */
using System.IO;

namespace Proto
{
    // 武器24小时激活时间
public class WeaponActiveTimeMsg_69_13 : BaseProto {
	
	public uint time;
	
	public static int getCode() {
		return 17677;
	}
	
	public WeaponActiveTimeMsg_69_13() {
	}
	
	public void read(MemoryStream msdata) {
		this.time = proto_util.readUInt(msdata);
	}
	
}
}
