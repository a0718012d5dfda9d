/*
 * Builds module 118 messages into new MemoryStreams. Each starts with 118 and a sub-id from 1 to
 * 4, followed by any byte arguments in parameter order.
 */
using System.IO;
using XLua;

namespace Proto
{
	using handleNode = XLua.LuaTable; //默认require出来的table是LuaTable类型

	//机甲出战
	public class Module_118
	{
		//出战界面
		public static MemoryStream write_118_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 118);
			proto_util.writeUByte(ms, 1);
			return ms;
		}

		//世界地图界面信息
		public static MemoryStream write_118_2(byte id, byte moneyType)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 118);
			proto_util.writeUByte(ms, 2);
			// id comes before moneyType, so write_118_2(3, 1) yields 118, 2, 3, 1. write_118_4
			// carries moneyType alone, right after its header.
			proto_util.writeUByte(ms, id);
			proto_util.writeUByte(ms, moneyType);
			return ms;
		}

		//出战
		public static MemoryStream write_118_3()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 118);
			proto_util.writeUByte(ms, 3);
			return ms;
		}

		//修身
		public static MemoryStream write_118_4(byte moneyType)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 118);
			proto_util.writeUByte(ms, 4);
			proto_util.writeUByte(ms, moneyType);
			return ms;
		}
	}
}
