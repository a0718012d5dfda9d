/*
 * Builds the single module 114 message, which takes no parameters: a new stream holding only the
 * module byte 114 and sub-id 1.
 */
using System.IO;
using XLua;

namespace Proto
{
	using handleNode = XLua.LuaTable; //默认require出来的table是LuaTable类型

	//注意：跳转接口，把跳转代码写在msg_107.lua模块中，模块名根据跳转面板来命名。如面板1为msg_101.lua面板2为msg_107.lua
	public class Module_114
	{
		//返回主界面
		public static MemoryStream write_114_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 114);
			proto_util.writeUByte(ms, 1);
			return ms;
		}
	}
}
