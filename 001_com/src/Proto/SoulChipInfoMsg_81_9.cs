/*
 * Decodes message 20745, whose body is a single uint stored in num.
 */
using System.IO;
using System;

namespace Proto{
public class SoulChipInfoMsg_81_9: BaseProto{
	public UInt32 num;
	public static int getCode(){
		return 20745;
	}
	public void read(MemoryStream msdata){ 
		// @ uint
		num = proto_util.readUInt(msdata);
		}
	}
}
