/*
 * Reads one page of the player's own red packets: the page number, the page count, then that
 * page's entries, filled by PSendRedPacket.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 54_7 RedPacketSendInfoMsg
	public class RedPacketSendInfoMsg_54_7:BaseProto{
		public static int getCode(){
			return 13831;
		}

		/// <summary>
		/// Both page values are bytes, so at most 255 pages can be described.
		/// </summary>
		public byte page;//第x页(页码有序传递)
		public byte totalPage;//总页数
		public List<PCustomDataType.PSendRedPacket> list;//玩家本人的红包项
		public RedPacketSendInfoMsg_54_7()
		{
			list = new List<PCustomDataType.PSendRedPacket>();
		}

		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte (msdata);
			totalPage = proto_util.readUByte (msdata);
			PCustomDataType.PSendRedPacket.readLoop (msdata, list);
		}
	}
}
