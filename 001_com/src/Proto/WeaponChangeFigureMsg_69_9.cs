/*
 * Reads only the code field; getCode's 17673 equals 69 × 256 + 9.
 */
using System.IO;

namespace Proto
{
    // 武器幻化
public class WeaponChangeFigureMsg_69_9 : BaseProto {
	
	public ushort code;
	
	public static int getCode() {
		return 17673;
	}
	
	public WeaponChangeFigureMsg_69_9() {
	}
	
	public void read(MemoryStream msdata) {
		this.code = proto_util.readUShort(msdata);
	}
	
}
}
