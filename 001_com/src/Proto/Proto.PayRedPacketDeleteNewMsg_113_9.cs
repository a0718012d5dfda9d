/*
 * Decodes a message carrying a single uint packetId. getCode returns 28937, which is 113 × 256 +
 * 9.
 */
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketDeleteNewMsg_113_9 : BaseProto {
		public uint packetId;
		public PayRedPacketDeleteNewMsg_113_9() {
		}
		public static int getCode() {
			return 28937;
		}
		public void read(MemoryStream msdata) {
			packetId = proto_util.readUInt(msdata);
		}
	} // end of class PayRedPacketDeleteNewMsg_113_9
} // end of Proto
