/*
 * Decodes message 2115, whose whole body is a single ushort code.
 */
using System.IO;

namespace Proto{
public class DungeonUnlimitChallengeBuyTimeMsg_8_67: BaseProto{
	public ushort code;
	public static int getCode(){
		return 2115;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		}
	}
}
