/*
 * Decodes server-to-client replies to item actions such as opening the store, tidying the bag and
 * using items. Each class pairs a fixed message number from getCode with a read method. That
 * method fills its public fields from a MemoryStream in wire order through proto_util helpers.
 */
namespace Proto {
	using System.IO;
	using System.Net.Sockets;
	using System.Collections.Generic;
	using PCustomDataType;
	
	//////////////////////////////以下是S2C的消息数据结构定义//////////////////////////
	
	// 5-23 请求打开仓库回复
	public class GoodsTakeoutStoreMsg_5_23:BaseProto {
		public ushort code; 
	
		public GoodsTakeoutStoreMsg_5_23() {
		}
		
		/// <summary>
		/// 1303 equals 5*256+23, which matches the 5-23 label above the class. Every other getCode
		/// in this file follows the same first-times-256-plus-second sum.
		/// </summary>
		public static int getCode() {
			return 1303;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 5-17 整理背包回复
	public class GoodsTidyMsg_5_17:BaseProto {
		public ushort code; 
	
		public GoodsTidyMsg_5_17() {
		}
		
		public static int getCode() {
			return 1297;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
		}
	}
	
	// 5-28 藏宝阁位置提醒
	public class GoodsTreasurePopUpMsg_5_28:BaseProto {
		public byte type; // type  1:仙品 2:圣品 3:极品 4:稀世
		public uint id; // 物品ID
	
		public GoodsTreasurePopUpMsg_5_28() {
		}
		
		public static int getCode() {
			return 1308;
		}
		
		public void read(MemoryStream msdata) {
			this.type = proto_util.readUByte(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
	
	// 5-31 消耗道具抽取礼包回复
	public class GoodsUseDrawGiftMsg_5_31:BaseProto {
		public ushort code; // 结果码
		public List<PGoodsSimple> list; // 抽取到的物品
	
		/// <summary>
		/// The list is created here because PGoodsSimple.readLoop is handed this list to add the
		/// drawn items into, so it must not be null when read runs.
		/// </summary>
		public GoodsUseDrawGiftMsg_5_31() {
			this.list = new List<PGoodsSimple>();
		}
		
		public static int getCode() {
			return 1311;
		}
		
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, this.list);
		}
	}
	
	// 5-3 使用物品回复
	public class GoodsUseMsg_5_3:BaseProto {
		public ushort code; 
		public uint id; // 物品ID
		public ushort restCount; // 剩余数量
		public List<PGoodsSimple> rewardGoods; // 使用礼包道具获得的物品
		
		public GoodsUseMsg_5_3() {
			this.rewardGoods = new List<PGoodsSimple>();
		}
		
		public static int getCode() {
			return 1283;
		}
		
		/// <summary>
		/// The read order is code, id, restCount, then the reward list. Swapping any two reads
		/// would misalign every field after them.
		/// </summary>
		public void read(MemoryStream msdata) {
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.restCount = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, this.rewardGoods);
		}
	}
	
}
