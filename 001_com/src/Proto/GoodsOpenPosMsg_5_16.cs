/*
 * Decodes a ushort code, a repos byte, a count byte and a uint bagCd, consuming them from the
 * stream strictly in that sequence.
 */
using System.IO;

namespace Proto {
	public class GoodsOpenPosMsg_5_16 : BaseProto {

		public static int getCode() {
			return (1296);
		}

		public ushort code;
		public byte repos;
		public byte count;
		public uint bagCd;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 repos = proto_util.readUByte(msdata);
			 count = proto_util.readUByte(msdata);
			 bagCd = proto_util.readUInt(msdata);
		}
	}
}
