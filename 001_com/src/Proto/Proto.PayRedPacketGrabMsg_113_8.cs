/*
 * Decodes a ushort code followed by a uint packetId and a uint receiveDiam, read in that fixed
 * order from the stream.
 */
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketGrabMsg_113_8 : BaseProto {
		public ushort code;
		public uint packetId;
		public uint receiveDiam;
		public PayRedPacketGrabMsg_113_8() {
		}
		public static int getCode() {
			return 28936;
		}
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			packetId = proto_util.readUInt(msdata);
			receiveDiam = proto_util.readUInt(msdata);
		}
	} // end of class PayRedPacketGrabMsg_113_8
} // end of Proto
