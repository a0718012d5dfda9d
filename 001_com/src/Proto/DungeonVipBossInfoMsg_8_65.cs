/*
 * Decodes message 2113 as two bytes, remainTimes first and totalTimes second, so each ranges 0 to
 * 255.
 */
using System.IO;

namespace Proto{
public class DungeonVipBossInfoMsg_8_65: BaseProto{
	public byte remainTimes;
	public byte totalTimes;
	public static int getCode(){
		return 2113;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		remainTimes = proto_util.readUByte(msdata);
		totalTimes = proto_util.readUByte(msdata);
		}
	}
}
