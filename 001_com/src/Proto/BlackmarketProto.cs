using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto{
/// <summary>
/// Black-market coin balance as one unsigned 32-bit value; code 70*256 + 1 = 17921.
/// </summary>
public class BlackMarketBlackCoinMsg_70_1: BaseProto{

		//D_CODE CODE = BLACK_MARKET_BLACK_COIN_CODE	//70.1 int //黑市代码
		public uint coin;	//UInt32 //黑币数量
		
		
		public BlackMarketBlackCoinMsg_70_1(){
		}
		
		public static int getCode(){
			return 17921;//(70<<8)+1;
		}
		
		public void read( MemoryStream msdata){
			
			coin = proto_util.readUInt(msdata);	//UInt32 //黑币数量
		}
		
		
	}
/// <summary>
/// Purchase result: pos names the stall slot, 0 to 3; on failure the client is expected to request
/// a goods refresh.
/// </summary>
public class BlackMarketBuyMsg_70_3: BaseProto{

		//D_CODE CODE = BLACK_MARKET_BUY_CODE	//70.3 int //黑市代码
		public ushort code;	//UInt16 //0x01:成功 0x00:失败,元素为存储的PBlackMarket结构索引,商品不存在调用商品刷新
		public byte pos;	//UByte //物品位置:0-3
		
		
		public BlackMarketBuyMsg_70_3(){
		}
		
		public static int getCode(){
			return 17923;//(70<<8)+3;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:成功 0x00:失败,元素为存储的PBlackMarket结构索引,商品不存在调用商品刷新
			
			pos = proto_util.readUByte(msdata);	//UByte //物品位置:0-3
		}
		
		
	}
/// <summary>
/// Full black-market state: seconds to next refresh, diamond refreshes used and allowed, then the
/// slot list.
/// </summary>
public class BlackMarketInfoMsg_70_2: BaseProto{

		//D_CODE CODE = BLACK_MARKET_INFO_CODE	//70.2 int //黑市代码
		public ushort nextTimeRe;	//UInt16 //距离下次刷新的时间（单位秒）
		public ushort diamRefreshCount;	//UInt16 //已经花钻石刷新的次数
		public ushort diamRefreshMaxCount;	//UInt16 //花钻石刷新的次数最大值
		public List<PCustomDataType.PBlackMarket> posInfo;
		
		
		public BlackMarketInfoMsg_70_2(){
			posInfo = new List<PCustomDataType.PBlackMarket>();
		}
		
		public static int getCode(){
			return 17922;//(70<<8)+2;
		}
		
		/// <summary>
		/// The three 16-bit fields must be read in this exact order before the slot loop, since the
		/// stream carries no field names.
		/// </summary>
		public void read( MemoryStream msdata){
			
			nextTimeRe = proto_util.readUShort(msdata);	//UInt16 //距离下次刷新的时间（单位秒）
			
			diamRefreshCount = proto_util.readUShort(msdata);	//UInt16 //已经花钻石刷新的次数
			
			diamRefreshMaxCount = proto_util.readUShort(msdata);	//UInt16 //花钻石刷新的次数最大值
			PCustomDataType.PBlackMarket.readLoop(msdata, posInfo);
		}
		
		
	}
/// <summary>
/// Refresh reply shares the layout of the info reply minus the timer, with a status code first; 0
/// means not enough coin.
/// </summary>
public class BlackMarketRefreshMsg_70_4: BaseProto{

		//D_CODE CODE = BLACK_MARKET_REFRESH_CODE	//70.4 int //黑市代码
		public ushort code;	//UInt16 //0x01:成功 0x00:黑币不足
		public ushort diamRefreshCount;	//UInt16 //已经花钻石刷新的次数
		public ushort diamRefreshMaxCount;	//UInt16 //花钻石刷新的次数最大值
		public List<PCustomDataType.PBlackMarket> posInfo;
		
		
		public BlackMarketRefreshMsg_70_4(){
			posInfo = new List<PCustomDataType.PBlackMarket>();
		}
		
		public static int getCode(){
			return 17924;//(70<<8)+4;
		}
		
		public void read( MemoryStream msdata){
			
			code = proto_util.readUShort(msdata);	//UInt16 //0x01:成功 0x00:黑币不足
			
			diamRefreshCount = proto_util.readUShort(msdata);	//UInt16 //已经花钻石刷新的次数
			
			diamRefreshMaxCount = proto_util.readUShort(msdata);	//UInt16 //花钻石刷新的次数最大值
			PCustomDataType.PBlackMarket.readLoop(msdata, posInfo);
		}
		
		
	}
}
