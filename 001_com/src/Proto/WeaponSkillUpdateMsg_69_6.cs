/*
 * Reads only a skill list, which PKeyValue.readLoop fills from the stream; getCode's 17670 is 69 ×
 * 256 + 6.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    // 武器进阶升级技能响应
public class WeaponSkillUpdateMsg_69_6 : BaseProto {
	
	// 第一条要解锁的技能ID:本阶 第二条要解锁的技能ID:下阶
	public List<PKeyValue> skillList;
	
	public static int getCode() {
		return 17670;
	}
	
	/// <summary>
	/// The list must exist before read runs, since read passes it to readLoop rather than replacing
	/// it.
	/// </summary>
	public WeaponSkillUpdateMsg_69_6() {
		this.skillList= new List<PKeyValue>();
	}
	
	public void read(MemoryStream msdata) {
		PKeyValue.readLoop(msdata, skillList);
	}
	
}
}
