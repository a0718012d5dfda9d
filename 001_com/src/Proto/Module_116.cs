/*
 * Builds module 116 messages. Each method writes 116 and its sub-id (1 to 7) into a new
 * MemoryStream. Only sub-ids 3 and 6 add a payload, a UInt32 num written with writeUInt.
 */
using System;
using System.IO;
using XLua;

namespace Proto
{
	using handleNode = XLua.LuaTable; //默认require出来的table是LuaTable类型

	//神兵
	public class Module_116
	{
		//神兵面板
		public static MemoryStream write_116_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 1);
			return ms;
		}
		
		//开启候补神兵
		public static MemoryStream write_116_2()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 2);
			return ms;
		}
		
		//神兵进阶技能搜索
		public static MemoryStream write_116_3(UInt32 num)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 3);
			// write_116_3 and write_116_6 have the same layout and differ only in the sub-id. For
			// example, num 10 gives 116, 3, 10 here and 116, 6, 10 in write_116_6.
			proto_util.writeUInt(ms, num);
			return ms;
		}
		
		//提升出战神兵品阶
		public static MemoryStream write_116_4()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 4);
			return ms;
		}
		
		//神兵飞升界面
		public static MemoryStream write_116_5()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 5);
			return ms;
		}
		
		//一键提炼判断
		public static MemoryStream write_116_6(UInt32 num)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 6);
			proto_util.writeUInt(ms, num);
			return ms;
		}
		
		//详细信息面板关闭
		public static MemoryStream write_116_7()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 116);
			proto_util.writeUByte(ms, 7);
			return ms;
		}
	}
}
