/*
 * Decodes the guild war fight-start notice, whose only content is a 32-bit timestamp read into
 * time.
 */
using System.IO;


namespace Proto
{
	// 55 -> 11 战斗开始
	public class GuildWarStartFightMsg_55_11 
	{
		public static int getCode() {return 14091;}

		//时间戳 
		public uint time;
		public GuildWarStartFightMsg_55_11()
		{
		}

		public void read(MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
		}

    }

}
