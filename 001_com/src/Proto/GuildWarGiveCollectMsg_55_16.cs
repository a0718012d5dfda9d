/*
 * Reads two unsigned short values, an assault number and then its score; both stay zero until read
 * runs.
 */
using System.IO;

namespace Proto
{
	// 55_16 GuildWarGiveCollectMsg
	public class GuildWarGiveCollectMsg_55_16:BaseProto{
		public static int getCode(){
			return 14096;
		}

		public ushort code;//攻坚编号
		public ushort score;//攻坚积分
		public GuildWarGiveCollectMsg_55_16()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort (msdata);
			score = proto_util.readUShort (msdata);
		}
	}
}
