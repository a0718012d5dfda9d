/*
 * Reads bless, expire and count in that order, with no code field in front; getCode's 17671 equals
 * 69 × 256 + 7.
 */
using System.IO;

namespace Proto
{
    // 武器祝福值及保底计数信息
public class WeaponBlessExpireMsg_69_7 : BaseProto {
	
	// 主角情元
	public uint bless;
	
	// 保底过期时间(0为没有获得保底机会) 本国时间戳
	public uint expire;
	
	// 保底的剩余次数
	public uint count;
	
	public static int getCode() {
		return 17671;
	}
	
	public WeaponBlessExpireMsg_69_7() {
	}
	
	public void read(MemoryStream msdata) {
		this.bless = proto_util.readUInt(msdata);
		this.expire = proto_util.readUInt(msdata);
		this.count = proto_util.readUInt(msdata);
	}
	
}
}
