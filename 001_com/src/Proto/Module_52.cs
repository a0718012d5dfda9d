/*
 * Builds the outgoing requests of module 52. Each method allocates a MemoryStream, writes 52 and
 * its sub-id, appends its arguments in parameter order, and hands the stream back to the caller.
 */
using System.IO;

namespace Proto
{
	public class Module_52
	{
		//-----
		//发起组队投票  tOk_52_3:发起投票的结果

		public static MemoryStream write_52_3(ulong roleId, bool useGoods, byte type, uint num, string words)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 3);
			
			// Five fields follow the header in a fixed order: the role id, the goods flag, the
			// type byte, the number, and finally the text.
			proto_util.writeULong(ms, roleId);
			proto_util.writeBool(ms, useGoods);
			proto_util.writeUByte(ms, type);
			proto_util.writeUInt(ms, num);
			proto_util.writeString(ms, words);
			
			return ms;
		}
		
		//-----
		//获取队伍投票信息  tOk_52_4:队伍投票信息

		public static MemoryStream write_52_4(ulong roleId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 4);
			
			proto_util.writeULong(ms, roleId);
			
			return ms;
		}
		
		//-----
		//队员投票  tOk_52_6:返回投票的结果

		public static MemoryStream write_52_6(byte type)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 6);
			
			proto_util.writeUByte(ms, type);
			
			return ms;
		}
		
		//-----
		//使用拉人

		public static MemoryStream write_52_7()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			// Sub-ids 7 and 8 carry no payload beyond the two header bytes.
			proto_util.writeUByte(ms, 7);
			
			return ms;
		}
		
		//-----
		//一键跟随

		public static MemoryStream write_52_8()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 8);
			
			return ms;
		}
		
		//-----
		//请求组队查看消费特效

		public static MemoryStream write_52_10(uint effectId, uint goodsId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 10);
			
			// The effectId is written before the goodsId in the payload.
			proto_util.writeUInt(ms, effectId);
			proto_util.writeUInt(ms, goodsId);
			
			return ms;
		}
		
		//-----
		//自动取名刷新请求

		public static MemoryStream write_52_11(byte type, byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 52);
			proto_util.writeUByte(ms, 11);
			
			// The type and page values are each one unsigned byte, with type first, so page
			// numbers are limited to 0 to 255.
			proto_util.writeUByte(ms, type);
			proto_util.writeUByte(ms, page);
			
			return ms;
		}
	}
}
