/*
 * Decodes message 2049, whose body is a repeated list of uint values collected into ids.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace Proto{

public class DungeonWorldInfoMsg_8_1: BaseProto{
	public List<UInt32> ids;
	public DungeonWorldInfoMsg_8_1(){
		ids = new List<UInt32>();
		}
	public static int getCode(){
		return 2049;
	}
	public void read(MemoryStream msdata){ 
		// @ uint
		proto_util.readLoopUInt(msdata, this.ids);
		}
	}
}
