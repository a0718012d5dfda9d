/*
 * Decodes a ushort code, a ushort id, a ushort num and an isSuccess flag; the reads must follow
 * this order to stay aligned with the stream.
 */
using System.IO;

namespace Proto {
	//Óñ¾«Ê¯ºÏ³É
	public class GoodsSynthetiseMsg_5_27 : BaseProto {

		public static int getCode() {
			return (1307);
		}

		public ushort code;
		public ushort id;
		public ushort num;
		public bool isSuccess;
		

		public void read(MemoryStream msdata) {
			 code = proto_util.readUShort(msdata);
			 id = proto_util.readUShort(msdata);
			 num = proto_util.readUShort(msdata);
			 isSuccess = proto_util.readBool(msdata);
		}
	}
}
