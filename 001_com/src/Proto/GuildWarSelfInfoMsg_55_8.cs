/*
 * Decodes a guild ranking summary of three bytes and two 16-bit values, 7 bytes in all, read
 * strictly in declaration order.
 */
using System.IO;


namespace Proto
{
	// 55 -> 8 帮派排名
	public class GuildWarSelfInfoMsg_55_8 
	{
		public static int getCode() {return 14088;}

		//排名帮派参与次数
		public byte joinCount;
		public byte count;
		//排名帮派队伍胜出次数
		public byte winCount;
		/// <summary>
		/// guildPos and guildScore are read as 16-bit values here, so neither can carry anything
		/// above 65535.
		/// </summary>
		public ushort guildPos;
		//排名帮派总积分 
		public ushort guildScore;
		public GuildWarSelfInfoMsg_55_8()
		{
		}

		public void read(MemoryStream msdata)
		{
			joinCount = proto_util.readUByte(msdata);
			count = proto_util.readUByte(msdata);
			winCount = proto_util.readUByte(msdata);
			guildPos = proto_util.readUShort(msdata);
			guildScore = proto_util.readUShort(msdata);
		}

    }

}
