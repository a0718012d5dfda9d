/*
 * Decodes message 20744, whose body is a single uint stored in num.
 */
using System.IO;
using System;

namespace Proto{
public class SoulCrystalInfoMsg_81_8: BaseProto{
	public UInt32 num;
	public static int getCode(){
		return 20744;
	}
	public void read(MemoryStream msdata){ 
		// @ uint
		num = proto_util.readUInt(msdata);
		}
	}
}
