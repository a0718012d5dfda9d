/*
 * Reads a foothold update in declaration order: its id, an ownership state byte, an occupy flag
 * and a head count.
 */
using System.IO;

namespace Proto
{
	// 55_16 GuildWarFootholdUpdateMsg
	public class GuildWarFootholdUpdateMsg_55_16{
		public static int getCode(){
			return 14096;
		}

		public ushort id;//据点id
		public byte state;//0未占领;1我方占领;2敌方占领
		public bool isOccupy;//是否占领
		public byte roleNum;//据点内人数 0<= roleNum <= 6
		public GuildWarFootholdUpdateMsg_55_16()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort (msdata);
			state = proto_util.readUByte (msdata);
			isOccupy = proto_util.readBool (msdata);
			roleNum = proto_util.readUByte (msdata);
		}
	}
}
