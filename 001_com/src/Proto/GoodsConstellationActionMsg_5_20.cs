/*
 * Decodes a ushort code, a byte action type, a uint id and a byte position, consuming them from
 * the stream in exactly this order.
 */
using System.IO;

namespace Proto {
	//Ç°¶æ°³£º²Ö¿â²Ù×÷
	public class GoodsConstellationActionMsg_5_20 : BaseProto {

		public static int getCode() {
			return (1300);
		}

		public ushort code;
		public byte actionType;
		public uint id;
		public byte pos;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 actionType = proto_util.readUByte(msdata);
			 id = proto_util.readUInt(msdata);
			 pos = proto_util.readUByte(msdata);
		}
	}
}
