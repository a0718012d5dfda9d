/*
 * Reads the weapon state in a fixed sequence: level, star, talent, grow, bless, blessCount and
 * blessExpire. PKeyValue.readLoop then fills the skill list; getCode's 17665 equals 69 × 256 + 1.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    // 武器信息返回
public class WeaponInfoMsg_69_1 : BaseProto {
	
	public byte lvl;
	
	public byte star;
	
	public uint talent;
	
	public uint grow;
	
	public uint bless;
	
	public uint blessCount;
	
	public uint blessExpire;
	
	// 第一条要解锁的技能ID:本阶 第二条要解锁的技能ID:下阶
	public List<PKeyValue> skillList;
	
	public static int getCode() {
		return 17665;
	}
	
	/// <summary>
	/// The list must exist before read runs, because read passes it to readLoop rather than
	/// creating one.
	/// </summary>
	public WeaponInfoMsg_69_1() {
		this.skillList= new List<PKeyValue>();
	}
	
	public void read(MemoryStream msdata) {
		this.lvl = proto_util.readUByte(msdata);
		this.star = proto_util.readUByte(msdata);
		this.talent = proto_util.readUInt(msdata);
		this.grow = proto_util.readUInt(msdata);
		this.bless = proto_util.readUInt(msdata);
		// blessCount is read before blessExpire here, unlike WeaponAdvanceMsg_69_2, so the two
		// field layouts are not interchangeable.
		this.blessCount = proto_util.readUInt(msdata);
		this.blessExpire = proto_util.readUInt(msdata);
		PKeyValue.readLoop(msdata, skillList);
	}
	
}
}
