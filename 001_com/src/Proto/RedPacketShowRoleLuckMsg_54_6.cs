/*
 * Reads one page of a red packet's claim record: paging bytes, the packet id, the best-luck id,
 * claimed and total counts, then the claimers through PRecvPacketRole.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 54_6 RedPacketShowRoleLuckMsg
	public class RedPacketShowRoleLuckMsg_54_6:BaseProto{
		public static int getCode(){
			return 13830;
		}

		public byte page;//第几页
		public byte totalPage;//总页数
		public uint packetId;//红包id
		public ulong bestId;//本红包的手气最佳(领取的随机id,该字段可有，可无。若无，客户端显示时不用高亮)
		public byte recvNum;//已领取的个数
		public byte totalNum;//总个数
		public List<PCustomDataType.PRecvPacketRole> list;//领取这个红包的玩家列表
		public RedPacketShowRoleLuckMsg_54_6()
		{
			list = new List<PCustomDataType.PRecvPacketRole>();
		}

		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte (msdata);
			totalPage = proto_util.readUByte (msdata);
			packetId = proto_util.readUInt (msdata);
			// This value is always read here, whatever it holds, so its slot in the sequence is
			// fixed.
			bestId = proto_util.readULong (msdata);
			recvNum = proto_util.readUByte (msdata);
			totalNum = proto_util.readUByte (msdata);
			PCustomDataType.PRecvPacketRole.readLoop (msdata, list);
		}
	}
}
