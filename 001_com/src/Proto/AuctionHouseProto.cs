using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto{
/// <summary>
/// Count of listings available to query; code 71*256 + 22 = 18198.
/// </summary>
public class AuctionHouseAmountMsg_71_22: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_AMOUNT_CODE	//71.22 int //拍卖行代码
		public uint num;	//UInt32 //可调用查询的数量
		
		
		public AuctionHouseAmountMsg_71_22(){
		}
		
		public static int getCode(){
			return 18198;//(71<<8)+22;
		}
		
		public void read( MemoryStream msdata){
			
			num = proto_util.readUInt(msdata);	//UInt32 //可调用查询的数量
		}
		
		
	}
/// <summary>
/// Empty-bodied type sharing code 18182 with AuctionHouseAttentionMsg_71_6 and not derived from
/// BaseProto; read consumes nothing.
/// </summary>
public class AuctionHouseAttemtionMsg_71_6{

		//D_CODE CODE = AUCTION_HOUSE_ATTENTION_INFO_CODE	//71.6 int //拍卖行代码
		
		public AuctionHouseAttemtionMsg_71_6(){
		}
		
		public static int getCode(){
			return 18182;//(71<<8)+6;
		}
		
		public void read( MemoryStream msdata){
		}
		
		
	}
/// <summary>
/// Watch list of auction items, one counted loop.
/// </summary>
public class AuctionHouseAttentionInfoMsg_71_7: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_ATTENTION_INFO_CODE	//71.7 int //拍卖行代码
		public List<PCustomDataType.PAuctionHouse> items;
		
		
		public AuctionHouseAttentionInfoMsg_71_7(){
			items = new List<PCustomDataType.PAuctionHouse>();
		}
		
		public static int getCode(){
			return 18183;//(71<<8)+7;
		}
		
		public void read( MemoryStream msdata){
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
		
		
	}
/// <summary>
/// Watch toggle result: code, item id, then a type byte, 0 to remove and 1 to add a watch.
/// </summary>
public class AuctionHouseAttentionMsg_71_6: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_ATTENTION_CODE	//71.6 int //拍卖行代码
		public ushort code;	//UInt16 //0x00:取消关注,0x01:添加成功
		public uint itemId;	//UInt32 //物品Id
		public byte type;	//UByte //0x00:取消物品关注,0x01:添加物品关注
		
		
		public AuctionHouseAttentionMsg_71_6(){
		}
		
		public static int getCode(){
			return 18182;//(71<<8)+6;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x00:取消关注,0x01:添加成功
			
			itemId = proto_util.readUInt(msdata);	//UInt32 //物品Id
			
			type = proto_util.readUByte(msdata);	//UByte //0x00:取消物品关注,0x01:添加物品关注
		}
		
		
	}
public class AuctionHouseBoothMsg_71_2: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_BOOTH_CODE	//71.2 int //拍卖行代码
		public List<PCustomDataType.PAuctionHouse> items;
		
		
		public AuctionHouseBoothMsg_71_2(){
			items = new List<PCustomDataType.PAuctionHouse>();
		}
		
		public static int getCode(){
			return 18178;//(71<<8)+2;
		}
		
		public void read( MemoryStream msdata){
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
		
		
	}
/// <summary>
/// Purchase status only; values 0 to 9 each name a distinct outcome, with 9 meaning the item went
/// to mail after time ran out.
/// </summary>
public class AuctionHouseBuyMsg_71_5: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_BUY_CODE	//71.5 int //拍卖行代码
		public ushort code;	//UInt16 //0x01:成功 0x00:角色不存在 0x02:拍卖物品为开启 0x03:拍卖行开启 0x04:拍卖品价格低于你的出价 0x05:拍卖品为你自己的 0x06：角色等级不够 0x07：角色元宝不足 0x8:角色绑定元宝不足 0x09：拍卖时间过，获得的拍卖品在个人的邮箱里面
		
		
		public AuctionHouseBuyMsg_71_5(){
		}
		
		public static int getCode(){
			return 18181;//(71<<8)+5;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:成功 0x00:角色不存在 0x02:拍卖物品为开启 0x03:拍卖行开启 0x04:拍卖品价格低于你的出价 0x05:拍卖品为你自己的 0x06：角色等级不够 0x07：角色元宝不足 0x8:角色绑定元宝不足 0x09：拍卖时间过，获得的拍卖品在个人的邮箱里面
		}
		
		
	}
/// <summary>
/// Acknowledgement with no body; read leaves the stream position unchanged.
/// </summary>
public class AuctionHouseClearLogMsg_71_9: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_CLEAR_LOG_CODE	//71.9 int //拍卖行代码
		
		public AuctionHouseClearLogMsg_71_9(){
		}
		
		public static int getCode(){
			return 18185;//(71<<8)+9;
		}
		
		public void read( MemoryStream msdata){
		}
		
		
	}
/// <summary>
/// Category list is read before the filter list; both are counted loops and the order must match
/// the server.
/// </summary>
public class AuctionHouseFilterInfoMsg_71_20: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_FILTER_INFO_CODE	//71.20 int //拍卖行代码
		public List<PCustomDataType.PAuctionHouseType> typeInfo;
		public List<PCustomDataType.PAuctionHouseFilter> filter;
		
		
		public AuctionHouseFilterInfoMsg_71_20(){
			typeInfo = new List<PCustomDataType.PAuctionHouseType>();
			filter = new List<PCustomDataType.PAuctionHouseFilter>();
		}
		
		public static int getCode(){
			return 18196;//(71<<8)+20;
		}
		
		public void read( MemoryStream msdata){
			PCustomDataType.PAuctionHouseType.readLoop(msdata, typeInfo);
			PCustomDataType.PAuctionHouseFilter.readLoop(msdata, filter);
		}
		
		
	}
/// <summary>
/// List of goods ids read as a counted loop of unsigned 32-bit values.
/// </summary>
public class AuctionHouseGoodsIdsMsg_71_21: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_GOODS_IDS_CODE	//71.21 int //拍卖行代码
		public List<uint> list;
		
		
		public AuctionHouseGoodsIdsMsg_71_21(){
			list = new List<uint>();
		}
		
		public static int getCode(){
			return 18197;//(71<<8)+21;
		}
		
		public void read( MemoryStream msdata){
			proto_util.readLoopUInt(msdata, list);
		}
		
		
	}
/// <summary>
/// One page of listings: page and page count are single bytes, so at most 255 pages can be
/// expressed.
/// </summary>
public class AuctionHouseInfoMsg_71_1: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_INFO_CODE	//71.1 int //拍卖行代码
		public byte page;	//UByte //页码
		public byte pageSum;	//UByte //总页数
		public List<PCustomDataType.PAuctionHouse> items;
		
		
		public AuctionHouseInfoMsg_71_1(){
			items = new List<PCustomDataType.PAuctionHouse>();
		}
		
		public static int getCode(){
			return 18177;//(71<<8)+1;
		}
		
		public void read( MemoryStream msdata){
			
			page = proto_util.readUByte(msdata);	//UByte //页码
			
			pageSum = proto_util.readUByte(msdata);	//UByte //总页数
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
		
		
	}
/// <summary>
/// Quick-entry deletion result: 1 success, 0 expired.
/// </summary>
public class AuctionHousePasswdDelMsg_71_32: BaseProto{

		//D_CODE CODE = AUCTION_HOUSE_DELETE_QUICK_CODE	//71.32 int //拍卖行代码
		public ushort code;	//UInt16 //0x01:成功 0x00:失效
		
		
		public AuctionHousePasswdDelMsg_71_32(){
		}
		
		public static int getCode(){
			return 18208;//(71<<8)+32;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:成功 0x00:失效
		}
		
		
	}
}
