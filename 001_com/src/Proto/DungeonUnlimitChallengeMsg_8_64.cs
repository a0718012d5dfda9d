/*
 * Decodes message 2112 as a byte group, uint time, ushort id and byte count, read in this fixed
 * order.
 */
using System.IO;
using System;

namespace Proto{
public class DungeonUnlimitChallengeMsg_8_64: BaseProto{
	public byte group;
	public UInt32 time;
	public ushort id;
	public byte count;
	public static int getCode(){
		return 2112;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		group = proto_util.readUByte(msdata);
		time = proto_util.readUInt(msdata);
		id = proto_util.readUShort(msdata);
		count = proto_util.readUByte(msdata);
		}
	}
}
