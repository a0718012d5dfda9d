/*
 * Decodes a ushort code, a uint id and a ushort restCount, read one after another in this order.
 */
using System.IO;

namespace Proto {
	//³öÊÛ
	public class GoodsSaleMsg_5_5 : BaseProto {

		public static int getCode() {
			return (1285);
		}

		public ushort code;
		public uint id;
		public ushort restCount;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 id = proto_util.readUInt(msdata);
			 restCount = proto_util.readUShort(msdata);
		}
	}
}
