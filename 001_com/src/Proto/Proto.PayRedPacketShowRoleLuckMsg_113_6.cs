/*
 * Decodes one page of PRecvPacketRole entries for a single packet. The list is preceded by the
 * paging bytes, the packet id, a ulong bestId, and the byte counters recvNum and totalNum.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class PayRedPacketShowRoleLuckMsg_113_6 : BaseProto {
		public byte page;
		public byte totalPage;
		public uint packetId;
		public ulong bestId;
		public byte recvNum;
		public byte totalNum;
		public List<PCustomDataType.PRecvPacketRole> list = new List<PCustomDataType.PRecvPacketRole>();
		public PayRedPacketShowRoleLuckMsg_113_6() {
		}
		public static int getCode() {
			return 28934;
		}
		public void read(MemoryStream msdata) {
			page = proto_util.readUByte(msdata);
			totalPage = proto_util.readUByte(msdata);
			packetId = proto_util.readUInt(msdata);
			// bestId is read with readULong, unlike the uint packetId before it, so swapping the
			// two calls would misalign every field after them.
			bestId = proto_util.readULong(msdata);
			recvNum = proto_util.readUByte(msdata);
			totalNum = proto_util.readUByte(msdata);
			PCustomDataType.PRecvPacketRole.readLoop(msdata, list);
		}
	} // end of class PayRedPacketShowRoleLuckMsg_113_6
} // end of Proto
