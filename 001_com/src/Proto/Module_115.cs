/*
 * Builds module 115 request messages, one static method per sub-id. Each writes 115 and its sub-id
 * through proto_util into a new MemoryStream, then writes its arguments in parameter order. Most
 * methods take no arguments, so their stream carries just those two header values. The sub-ids are
 * 1 to 9, 20 to 22 and 30 to 33, and nothing here builds the numbers in between. No state is
 * shared, so the calls are independent.
 */
using System;
using System.IO;
using XLua;

namespace Proto
{
	using handleNode = XLua.LuaTable; //默认require出来的table是LuaTable类型

	//骑战法宝系统 灵兽出战
	public class Module_115
	{
		//灵兽出战面板
		public static MemoryStream write_115_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 1);
			return ms;
		}
		
		//出战
		public static MemoryStream write_115_2(byte camp)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 2);
			proto_util.writeUByte(ms, camp);
			return ms;
		}
		
		//详细信息更新
		public static MemoryStream write_115_3()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 3);
			return ms;
		}
		
		//预览 / 选中模型界面
		public static MemoryStream write_115_4()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 4);
			return ms;
		}
		
		//点击加号后 请求详细信息 在请求预览 点击叉号的时候返回请求    x_id 为预览时的图鉴ID    此时需2次请求  请求5  请求3   或者目前这个112的方式
		public static MemoryStream write_115_5(string note)
		{
			// The note string is the only payload and is written after the header; nothing here
			// checks its content.
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 5);
			proto_util.writeString(ms, note);
			return ms;
		}
		
		//模型 立即开启
		public static MemoryStream write_115_6()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 6);
			return ms;
		}
		
		//取消
		public static MemoryStream write_115_7()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 7);
			return ms;
		}
		
		//确定
		public static MemoryStream write_115_8()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 8);
			return ms;
		}
		
		//详细信息面板关闭
		public static MemoryStream write_115_9()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 9);
			return ms;
		}
		
		//灵兽   穿装备铠甲
		public static MemoryStream write_115_20(UInt16 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 20);
			// id is a UInt16 and goes through writeUShort, unlike the byte arguments elsewhere in
			// this class, so a value above 255 is not cut to one byte here.
			proto_util.writeUShort(ms, id);
			return ms;
		}
		
		//灵兽 后台换装返回
		public static MemoryStream write_115_21()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 21);
			return ms;
		}
		
		//请求前往提升
		public static MemoryStream write_115_22(byte type)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 22);
			// type is a byte parameter, so callers are limited to values 0 to 255.
			proto_util.writeUByte(ms, type);
			return ms;
		}
		
		//灵兽立即前往飞升    （签署契约）
		public static MemoryStream write_115_30()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 30);
			return ms;
		}
		
		//灵兽立即前往飞升    （继续飞升）
		public static MemoryStream write_115_31()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 31);
			return ms;
		}
		
		//灵兽立即前往飞升（充值货币）
		public static MemoryStream write_115_32(UInt32 money, UInt32 price)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 32);
			// money is written before price, so write_115_32(500, 300) produces 115, 32, 500, 300.
			// Swapping these two calls would swap their positions in the message.
			proto_util.writeUInt(ms, money);
			proto_util.writeUInt(ms, price);
			return ms;
		}
		
		//打开补充灵兽契约界面
		public static MemoryStream write_115_33()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 115);
			proto_util.writeUByte(ms, 33);
			return ms;
		}
	}
}
