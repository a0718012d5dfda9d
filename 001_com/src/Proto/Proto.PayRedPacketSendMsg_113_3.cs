/*
 * Decodes a ushort code followed by a uint packetId. getCode returns 28931, which is 113 × 256 +
 * 3.
 */
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketSendMsg_113_3 : BaseProto {
		public ushort code;
		public uint packetId;
		public PayRedPacketSendMsg_113_3() {
		}
		public static int getCode() {
			return 28931;
		}
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
		}
	} // end of class PayRedPacketSendMsg_113_3
} // end of Proto
