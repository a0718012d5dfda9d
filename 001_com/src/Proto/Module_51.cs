/*
 * Builds the outgoing requests of module 51, each one a fresh MemoryStream holding the bytes 51
 * and a sub-id, followed by the method's arguments. The class also defines message ids that pack a
 * module and a sub-id into one uint as module * 256 + sub-id. Every method is static and
 * independent of the others.
 */
using System.IO;

namespace Proto
{
	public class Module_51
	{
		/// <summary>
		/// The packing puts 51 in the high byte and the sub-id in the low byte: 51 * 256 + 1 =
		/// 13057, hex 0x3301, which is the same pair that write_51_1 emits as its two header bytes.
		/// </summary>
		public const uint MSG_WING_INFO_1 = 51 * 256 + 1;
		public const uint MSG_WING_ADVANCE_2 = 51 * 256 + 2;
		public const uint MSG_WING_TALENT_3 = 51 * 256 + 3;
		public const uint MSG_WING_GROW_4 = 51 * 256 + 4;
		public const uint MSG_WING_SKILL_UPDATE_6 = 51 * 256 + 6;
		public const uint MSG_WING_SKILL_ZF_7 = 51 * 256 + 7;
		public const uint MSG_WING_GET_ADVANCE_REWARD_8 = 51 * 256 + 8;
		/// <summary>
		/// Because every sub-id is below 256, the packed values stay distinct; for example, 51 *
		/// 256 + 9 = 13065.
		/// </summary>
		public const uint MSG_WING_CHANGE_FIGURE_9 = 51 * 256 + 9;

		//-----
		//请求自动购买常用队伍称号  tOk_51_1:开始或取消自动购买的信息

		public static MemoryStream write_51_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 1);
			
			return ms;
		}
		
		//-----
		//设置是否自动购买套装  tOk_51_2:设置是否购买队伍套装的结果

		public static MemoryStream write_51_2(bool isAutoBuy)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 2);
			
			proto_util.writeBool(ms, isAutoBuy);
			
			return ms;
		}
		
		//-----
		//获取所有信息  tOk_51_3:队伍信息（历史称号、队伍套装）

		public static MemoryStream write_51_3()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 3);
			
			return ms;
		}
		
		//-----
		//使用队伍称号增益  tOk_51_4:使用队伍称号的结果

		public static MemoryStream write_51_4()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 4);
			
			return ms;
		}
		
		//-----
		//设置使用的队伍套装  tOk_51_5:设置使用队伍套装的结果

		public static MemoryStream write_51_5(byte pos)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 5);
			
			// The pos value is a single unsigned byte, so positions range from 0 to 255, and the
			// value is not checked here.
			proto_util.writeUByte(ms, pos);
			
			return ms;
		}
		
		//-----
		//购买历史称号青铜  tOk_51_8:购买称号的结果

		public static MemoryStream write_51_8(byte lvl)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 8);
			
			proto_util.writeUByte(ms, lvl);
			
			return ms;
		}
		
		//-----
		//队伍称号铜转青铜  tOk_51_9:转换等阶的结果

		public static MemoryStream write_51_9(byte lvl)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 9);
			
			proto_util.writeUByte(ms, lvl);
			
			return ms;
		}
		
		//-----
		//升级队伍称号  tOk_51_10:升级队伍称号的结果

		public static MemoryStream write_51_10(uint id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 10);
			
			// The id is written as an unsigned int, and write_51_11 sends the same payload shape
			// under sub-id 11.
			proto_util.writeUInt(ms, id);
			
			return ms;
		}
		
		//-----
		//升级队伍套装  tOk_51_11:升级队伍称号的结果

		public static MemoryStream write_51_11(uint id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 51);
			proto_util.writeUByte(ms, 11);
			
			proto_util.writeUInt(ms, id);
			
			return ms;
		}
	}
}
