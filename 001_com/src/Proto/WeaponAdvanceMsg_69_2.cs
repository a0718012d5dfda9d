/*
 * Reads the code, level and star, then the three bless values and the double flag, all in
 * sequence; getCode's 17666 equals 69 × 256 + 2.
 */
using System.IO;

namespace Proto
{
    // 武器进阶
public class WeaponAdvanceMsg_69_2 : BaseProto {
	
	public ushort code;

	public byte lvl;

	public byte star;

	public uint bless;

	public uint blessExpire;

	public uint blessCount;

	// 1-双倍祝福 0-普通祝福
    public byte isDouble;
	
	public static int getCode() {
		return 17666;
	}
	
	public WeaponAdvanceMsg_69_2() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
		this.lvl = proto_util.readUByte(msdata);
		this.star = proto_util.readUByte(msdata);
		this.bless = proto_util.readUInt(msdata);
		// Here blessExpire is read before blessCount, the reverse of WeaponInfoMsg_69_1, so each
		// reader must follow its own message's field order.
		this.blessExpire = proto_util.readUInt(msdata);
		this.blessCount = proto_util.readUInt(msdata);
		this.isDouble = proto_util.readUByte(msdata);
	}
	
}
}
