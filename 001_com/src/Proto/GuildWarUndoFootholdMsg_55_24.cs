/*
 * Decodes the reply to cancelling an occupied stronghold, which is one 16-bit result code and
 * nothing else.
 */
using System.IO;


namespace Proto
{
	// 55 -> 24 取消占领据点
	public class GuildWarUndoFootholdMsg_55_24 
	{
		public static int getCode() {return 14104;}

		//0成功
		public ushort code;
		public GuildWarUndoFootholdMsg_55_24()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

    }

}
