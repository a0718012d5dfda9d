/*
 * Reads a result code, then a list of unsigned short ids, which proto_util.readLoopUShort fills
 * into the list created by the constructor.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_10 GuildWarGetRewardMsg
	public class GuildWarGetRewardMsg_55_10:BaseProto{
		public static int getCode(){
			return 14090;
		}

		public ushort code;//0领取成功
		public List<ushort> id;
		public GuildWarGetRewardMsg_55_10()
		{
			id = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
			proto_util.readLoopUShort (msdata, id);
		}
	}
}
