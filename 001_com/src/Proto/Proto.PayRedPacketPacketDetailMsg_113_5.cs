/*
 * Decodes a ushort code followed by one PRecvRedPacket. The PRecvRedPacket parses itself from the
 * same stream through its own read method, into the instance created with the message.
 */
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketPacketDetailMsg_113_5 : BaseProto {
		public ushort code;
		public PCustomDataType.PRecvRedPacket packet = new PCustomDataType.PRecvRedPacket();
		public PayRedPacketPacketDetailMsg_113_5() {
		}
		public static int getCode() {
			return 28933;
		}
		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			packet.read(msdata);
		}
	} // end of class PayRedPacketPacketDetailMsg_113_5
} // end of Proto
