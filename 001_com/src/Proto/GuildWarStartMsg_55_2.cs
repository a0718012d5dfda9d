/*
 * Decodes pre-war preparation as a one-byte war state followed by a 16-bit remaining time, three
 * bytes read in that order.
 */
using System.IO;


namespace Proto
{
	// 55 -> 2 战前准备
	public class GuildWarStartMsg_55_2 
	{
		public static int getCode() {return 14082;}

		//战争状态 1 报名中 2 对阵
		public byte type;
		//剩余时间
		public ushort time;
		public GuildWarStartMsg_55_2()
		{
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
		}

    }

}
