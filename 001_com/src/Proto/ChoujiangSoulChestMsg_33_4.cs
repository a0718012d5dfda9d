/*
 * Decodes a soul chest action reply under code 8452: a result code, the chest id, a single-draw
 * flag and then a PGift reward list, read in that order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//命魂宝箱操作
	public class ChoujiangSoulChestMsg_33_4 : BaseProto
	{
		public ushort code;//0：成功 1：宝箱不存在 2：钻石不足 3：非法请求 4:已经被开启 999：服务器错误
		public uint id;//宝箱id
		public bool singleDraw;//是否为单抽
		public List<PCustomDataType.PGift> reward;//奖励
		public ChoujiangSoulChestMsg_33_4 () 
		{
			reward = new List<PCustomDataType.PGift> ();
		}

		public static int getCode(){
			return 8452;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			singleDraw = proto_util.readBool(msdata);
			// The rewards come last, after the fixed-width fields, so the list read starts right
			// after singleDraw.
			PCustomDataType.PGift.readLoop(msdata, reward);
		}
	}
}
