/*
 * Holds the draw shop's exchange items under code 8455. read passes the stream and the list made
 * by the constructor to PBetExchangeItem.readLoop.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//抽奖商店
	public class ChoujiangShopMsg_33_7 : BaseProto
	{
		public List<PCustomDataType.PBetExchangeItem> list;//抽象兑换列表信息
		public ChoujiangShopMsg_33_7 () 
		{
			list = new List<PCustomDataType.PBetExchangeItem> ();
		}

		public static int getCode(){
			return 8455;
		}

		public void read(MemoryStream msdata){
			PCustomDataType.PBetExchangeItem.readLoop(msdata, list);
		}
	}
}
