/*
 * Decodes message 20748 as a ushort code, a byte oldMonster and a uint id, read in that order.
 */
using System.IO;
using System;

namespace Proto{
public class SoulCatchMsg_81_12: BaseProto{
	public ushort code;
	public byte oldMonster;
	public UInt32 id;
	public static int getCode(){
		return 20748;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		oldMonster = proto_util.readUByte(msdata);
		id = proto_util.readUInt(msdata);
		}
	}
}
