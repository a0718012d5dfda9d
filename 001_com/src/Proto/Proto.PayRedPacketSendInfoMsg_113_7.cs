/*
 * Decodes one page of PSendPayRedPacket entries. A channel byte, then the page and totalPage
 * bytes, come before the list, so these three must be read first and in this order.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketSendInfoMsg_113_7 : BaseProto {
		public byte channel;
		public byte page;
		public byte totalPage;
		public List<PCustomDataType.PSendPayRedPacket> list = new List<PCustomDataType.PSendPayRedPacket>();
		public PayRedPacketSendInfoMsg_113_7() {
		}
		public static int getCode() {
			return 28935;
		}
		public void read(MemoryStream msdata) {
			channel = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PSendPayRedPacket.readLoop(msdata, list);
		}
	} // end of class PayRedPacketSendInfoMsg_113_7
} // end of Proto
