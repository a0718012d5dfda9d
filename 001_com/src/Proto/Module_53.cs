/*
 * Builds the outgoing requests of module 53, starting at sub-id 0. Each method returns a new
 * MemoryStream holding 53, the sub-id and any arguments, and keeps no state between calls.
 */
using System.IO;

namespace Proto
{
	public class Module_53
	{
		//-----
		//获取冒险宝库信息  tOk_53_0:冒险宝库信息

		public static MemoryStream write_53_0()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			// Sub-id 0 is a valid request id here, so a zero second byte does not mean an empty or
			// missing request.
			proto_util.writeUByte(ms, 0);
			
			return ms;
		}
		
		//-----
		//更新摇奖随机数  tOk_53_1:成功更新摇奖

		public static MemoryStream write_53_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			proto_util.writeUByte(ms, 1);
			
			return ms;
		}
		
		//-----
		//摇奖  tOk_53_3:发起摇奖

		public static MemoryStream write_53_3(ushort id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			proto_util.writeUByte(ms, 3);
			
			// The id is an unsigned short, so ids above 65535 cannot be sent with this request.
			proto_util.writeUShort(ms, id);
			
			return ms;
		}
		
		//-----
		//一键摇奖  tOk_53_4:一键发起摇奖

		public static MemoryStream write_53_4()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			proto_util.writeUByte(ms, 4);
			
			return ms;
		}
		
		//-----
		//领取奖池大奖  tOk_53_5:领取奖池大奖

		public static MemoryStream write_53_5()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			proto_util.writeUByte(ms, 5);
			
			return ms;
		}
		
		//-----
		//领取宝库道具奖励  tOk_53_6:领取宝库道具奖励

		public static MemoryStream write_53_6(uint id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 53);
			proto_util.writeUByte(ms, 6);
			
			proto_util.writeUInt(ms, id);
			
			return ms;
		}
	}
}
