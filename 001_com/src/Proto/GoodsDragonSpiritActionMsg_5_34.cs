/*
 * Same layout as the 5_20 action message: a ushort code, a byte action type, a uint id and a byte
 * position, read in that order under 1314.
 */
using System.IO;

namespace Proto {
	//Ç°¶æ°³£ºÐû¾ï²Ö¿â²Ù×÷
	public class GoodsDragonSpiritActionMsg_5_34 : BaseProto {

		public static int getCode() {
			return (1314);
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
