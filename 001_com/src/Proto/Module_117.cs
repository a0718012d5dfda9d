/*
 * Builds module 117 request messages. Each method creates a new MemoryStream, writes 117 and its
 * sub-id through proto_util, then appends its arguments in parameter order. Many messages carry a
 * UInt64 id written with writeULong. Others add a byte type or page, a UInt16 page, a string, or a
 * list of PCustomDataType.PKeyValue entries written by that type's writeLoop. Sub-ids start at 0
 * and skip 10 and 22. Methods keep no state between calls, so each returned stream is independent
 * of the others.
 */
using System;
using Proto;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Proto
{
	/// <summary>
	/// Every member is a static method, so the class is used without instances and holds no fields.
	/// </summary>
	public class Module_117
	{
		//声望面板
		public static MemoryStream write_117_0()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			// Sub-id 0 is a real message here: write_117_0 writes 117 followed by 0.
			proto_util.writeUByte(ms, 0);
			return ms;
		}
		//返回声望物品面板
		public static MemoryStream write_117_1()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 1);
			return ms;
		}

		//声望物品详细信息面板
		public static MemoryStream write_117_2(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 2);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//返回物品详细信息查看面板
		public static MemoryStream write_117_3()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 3);
			return ms;
		}

		//穿戴声望物品界面
		public static MemoryStream write_117_4(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 4);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//返回声望面板
		public static MemoryStream write_117_5()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 5);
			return ms;
		}

		//声望物品界面
		public static MemoryStream write_117_6(UInt64 id, byte type)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 6);
			proto_util.writeULong(ms, id);
			// id is written before type, so write_117_6(42, 1) yields 117, 6, 42, 1, with 42
			// written through writeULong and 1 as a single byte.
			proto_util.writeUByte(ms, type);
			return ms;
		}

		//升阶界面
		public static MemoryStream write_117_7(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 7);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//升级界面
		public static MemoryStream write_117_8(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 8);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//镶嵌界面
		public static MemoryStream write_117_9(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 9);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//损坏修理
		public static MemoryStream write_117_11(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 11);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//领悟界面
		public static MemoryStream write_117_12()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 12);
			return ms;
		}

		//点击领悟界面的加减法
		public static MemoryStream write_117_13(UInt64 id, List<PCustomDataType.PKeyValue> list)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 13);
			proto_util.writeULong(ms, id);
			// The list goes last, after the id. Its encoding, including any count and how an empty
			// or null list is treated, is left to PKeyValue.writeLoop rather than decided here.
			PCustomDataType.PKeyValue.writeLoop(ms, list);
			return ms;
		}

		//一键
		public static MemoryStream write_117_14(UInt64 id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 14);
			proto_util.writeULong(ms, id);
			return ms;
		}

		//一键
		public static MemoryStream write_117_15(UInt64 id, UInt16 page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 15);
			proto_util.writeULong(ms, id);
			// Unlike write_117_21, this page is a UInt16 written with writeUShort, so the two
			// messages use different widths for a field with the same name.
			proto_util.writeUShort(ms, page);
			return ms;
		}
		//穿戴声望装备
		public static MemoryStream write_117_16()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 16);
			return ms;
		}

		//出售声望装备
		public static MemoryStream write_117_17()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 17);
			return ms;
		}

		//卸载声望装备
		public static MemoryStream write_117_18()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 18);
			return ms;
		}

		//选择声望物品模型
		public static MemoryStream write_117_19(string name)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 19);
			// name is passed straight to writeString with no check in this method, so an empty
			// string is handed on as is.
			proto_util.writeString(ms, name);
			return ms;
		}

		//声望物品合并界面
		public static MemoryStream write_117_20(byte type)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 20);
			proto_util.writeUByte(ms, type);
			return ms;
		}

		//点击升级按钮
		public static MemoryStream write_117_21(byte type, byte page)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 21);
			// type comes before page, and both are bytes, so write_117_21(2, 5) yields 117, 21, 2,
			// 5.
			proto_util.writeUByte(ms, type);
			proto_util.writeUByte(ms, page);
			return ms;
		}

		//飞升请求
		public static MemoryStream write_117_23()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 23);
			return ms;
		}

		//飞升详细信息关闭
		public static MemoryStream write_117_24()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 24);
			return ms;
		}


		//一键飞升
		public static MemoryStream write_117_25()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 25);
			return ms;
		}


		//合并提升界面关闭
		public static MemoryStream write_117_26()
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, 117);
			proto_util.writeUByte(ms, 26);
			return ms;
		}

	}
}
