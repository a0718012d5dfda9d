/*
 * Decodes message 20738: a byte repos, then a repeated list of uint values read into list.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace Proto{

public class SoulDeleteMsg_81_2: BaseProto{
	public byte repos;
	public List<UInt32> list;
	public SoulDeleteMsg_81_2(){
		list = new List<UInt32>();
		}
	public static int getCode(){
		return 20738;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		repos = proto_util.readUByte(msdata);
		proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
