/*
 * Decodes message 20485 as a byte id followed by a uint mapid.
 */
using System.IO;
using System;

namespace Proto{
public class ResourceRobMapInfoMsg_80_5: BaseProto{
	public byte id;
	public UInt32 mapid;
	public static int getCode(){
		return 20485;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		id = proto_util.readUByte(msdata);
		mapid = proto_util.readUInt(msdata);
		}
	}
}
