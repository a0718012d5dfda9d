/*
 * Decodes four header fields (a type byte, a refreshCount ushort, a moneyType byte and a money
 * uint), then lets PShopItem.readLoop fill items from the rest of the stream. The header must be
 * read first and in this order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	//ÉÌµêÎïÆ·ÐÅÏ¢
	public class GoodsShopInfoMsg_5_9 : BaseProto {

		public static int getCode() {
			return (1289);
		}

		public byte type;
		public ushort refreshCount;
		public byte moneyType;
		public uint money;
		public List<PCustomDataType.PShopItem> items = new List<PCustomDataType.PShopItem>();
		

		public void read(MemoryStream msdata) {
			 type = proto_util.readUByte(msdata);
			 refreshCount = proto_util.readUShort(msdata);
			 moneyType = proto_util.readUByte(msdata);
			 money = proto_util.readUInt(msdata);
			PCustomDataType.PShopItem.readLoop(msdata, this.items);
		}
	}
}
