/*
 * Decodes a ushort code, a uint goods id, a ushort count and a bind flag, and the reads must stay
 * in this order to line up with the stream.
 */
using System.IO;

namespace Proto {
	//ÎïÆ·ºÏ³É
	public class GoodsCombineMsg_5_8 : BaseProto {

		public static int getCode() {
			return (1288);
		}

		public ushort code;
		public uint goodsId;
		public ushort num;
		public bool isBind;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 goodsId = proto_util.readUInt(msdata);
			 num = proto_util.readUShort(msdata);
			 isBind = proto_util.readBool(msdata);
		}
	}
}
