/*
 * Builds outgoing messages for module 113. Each static method creates a new MemoryStream, writes
 * the module number 113 and that method's sub-id through proto_util, then appends its arguments in
 * parameter order and returns the stream. The methods share no state, so they can be called in any
 * order. The sub-ids built here are 1, 2, 3, 5, 6, 7 and 8, and none of them builds sub-id 4.
 */
using System.IO;
using XLua;

namespace Proto
{
	using handleNode = XLua.LuaTable; //默认require出来的table是LuaTable类型

	// 页面跳转
	//--装备
	//--翅膀
	//--灵骑
	//--技能
	//--符印
	//--被动技能
	//--祝福
	public class Module_113
	{
		// 页面跳转
		public static MemoryStream write_113_1(byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 1);
			proto_util.writeUByte(ms, page);
			return ms;
		}
		
		//--装备
		public static MemoryStream write_113_2(byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 2);
			proto_util.writeUByte(ms, page);
			return ms;
		}
		
		//--翅膀
		public static MemoryStream write_113_3(uint packetId, byte packetNum, string blessWords)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 3);
			// Message 3 uses three widths: packetId goes through writeUInt, packetNum through
			// writeUByte, then blessWords as a string. A call with (7, 2, "x") therefore writes
			// 113, 3, 7, 2, "x" in that order.
			proto_util.writeUInt(ms, packetId);
			proto_util.writeUByte(ms, packetNum);
			proto_util.writeString(ms, blessWords);
			return ms;
		}
		
		//--灵骑
		public static MemoryStream write_113_5(uint packetId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 5);
			proto_util.writeUInt(ms, packetId);
			return ms;
		}
		
		//--技能
		public static MemoryStream write_113_6(uint packetId, byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 6);
			proto_util.writeUInt(ms, packetId);
			proto_util.writeUByte(ms, page);
			return ms;
		}
		
		//--符印
		public static MemoryStream write_113_7(byte channel, byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 7);
			proto_util.writeUByte(ms, channel);
			proto_util.writeUByte(ms, page);
			return ms;
		}
		
		//--被动技能
		public static MemoryStream write_113_8(uint packetId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 113);
			proto_util.writeUByte(ms, 8);
			proto_util.writeUInt(ms, packetId);
			return ms;
		}
	}
}
