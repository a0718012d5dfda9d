/*
 * Decodes one page of PGuildRedPacketNotice entries, preceded by the byte counters page and
 * totalPage. The layout matches the guild info message, but the element type differs and getCode
 * returns 28929.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketGuildNoticeMsg_113_1 : BaseProto {
		public byte page;
		public byte totalPage;
		public List<PCustomDataType.PGuildRedPacketNotice> notice = new List<PCustomDataType.PGuildRedPacketNotice>();
		public PayRedPacketGuildNoticeMsg_113_1() {
		}
		public static int getCode() {
			return 28929;
		}
		public void read(MemoryStream msdata) {
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PGuildRedPacketNotice.readLoop(msdata, notice);
		}
	} // end of class PayRedPacketGuildNoticeMsg_113_1
} // end of Proto
