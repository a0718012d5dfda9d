/*
 * Decodes the start-matching reply, which carries a single 16-bit result code and no other
 * payload.
 */
using System.IO;


namespace Proto
{
	// 55 -> 4 开始匹配
	public class GuildWarStartMatchMsg_55_4 : BaseProto
	{
		public static int getCode() {return 14084;}

		public ushort code;
		public GuildWarStartMatchMsg_55_4()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

    }

}
