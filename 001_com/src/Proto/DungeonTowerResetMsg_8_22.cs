/*
 * Reads, in order, a ushort code, a uint mapid, a byte resetTime and a ushort price from the
 * stream for message 2070.
 */
using System.IO;
using System;

namespace Proto{
public class DungeonTowerResetMsg_8_22: BaseProto{
	public ushort code;
	public UInt32 mapid;
	public byte resetTime;
	public ushort price;
	public static int getCode(){
		return 2070;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		mapid = proto_util.readUInt(msdata);
		resetTime = proto_util.readUByte(msdata);
		price = proto_util.readUShort(msdata);
		}
	}
}
