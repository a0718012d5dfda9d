/*
 * Decodes one page of PGuildRedPacket entries. The page byte and the totalPage byte come first,
 * and readLoop then fills the list.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketGuildInfoMsg_113_2 : BaseProto {
		/// <summary>
		/// Both page counters are bytes, so each stays within 0 to 255.
		/// </summary>
		public byte page;
		public byte totalPage;
		public List<PCustomDataType.PGuildRedPacket> info = new List<PCustomDataType.PGuildRedPacket>();
		public PayRedPacketGuildInfoMsg_113_2() {
		}
		public static int getCode() {
			return 28930;
		}
		public void read(MemoryStream msdata) {
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PGuildRedPacket.readLoop(msdata, info);
		}
	} // end of class PayRedPacketGuildInfoMsg_113_2
} // end of Proto
