/*
 * Decodes message 20743 as a ushort code followed by a uint soulId.
 */
using System.IO;
using System;

namespace Proto{
public class SoulExchangeMsg_81_7: BaseProto{
	public ushort code;
	public UInt32 soulId;
	public static int getCode(){
		return 20743;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		soulId = proto_util.readUInt(msdata);
		}
	}
}
