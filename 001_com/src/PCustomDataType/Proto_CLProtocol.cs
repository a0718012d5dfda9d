/*
 * Defines two serializable message records that the protocol helpers in Proto.proto_util turn into
 * bytes on a MemoryStream and back. Each type's read consumes fields in exactly the order its
 * write emits them. The static loop helpers frame a list as a 16-bit count followed by the items
 * back to back. DeepCopy reuses this same round trip to build an independent copy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using XLua;
using proto_bool = System.Boolean;
using proto_sbyte = System.SByte;
using proto_byte = System.Byte;
using proto_ushort = System.UInt16;
using proto_int = System.Int32;
using proto_uint = System.UInt32;
using proto_float = System.Single;
using proto_string = System.String;
using cinteger = System.Int32;
using cidlong = System.UInt64;
using proto_long = System.Int64;

namespace PCustomDataType
{
	[Hotfix]
	[LuaCallCSharp]
	[CSharpCallLua]
	[System.Serializable]
	public class PAchieve:Proto.BaseProto
	{
		public  proto_byte type;// 成就类型
		public  proto_byte subtype;// 成就子类型
		public  proto_uint n;// 内容，根据type和subtype解释
		public  List< proto_uint > doList;// 正在执行的成就的官方成就id
		public  List< proto_uint > doneList;// 已经获取的成就的官方成就id
		public PAchieve()
		{
			doList = new List< proto_uint >();
			doneList = new List< proto_uint >();
		}
		/// <summary>
		/// Fields have no tags, so this order must match write field for field, or every later
		/// value is read from the wrong bytes.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			type = Proto.proto_util.readUByte(msdata);//成就类型
			subtype = Proto.proto_util.readUByte(msdata);//成就子类型
			n = Proto.proto_util.readUInt(msdata);//内容，根据type和subtype解释
			Proto.proto_util.readLoopUInt(msdata, doList);//正在执行的成就的官方成就id
			Proto.proto_util.readLoopUInt(msdata, doneList);//已经获取的成就的官方成就id
		}

		public void write( MemoryStream msdata )
		{
			Proto.proto_util.writeUByte(msdata, type);//成就类型
			Proto.proto_util.writeUByte(msdata, subtype);//成就子类型
			Proto.proto_util.writeUInt(msdata, n);//内容，根据type和subtype解释
			Proto.proto_util.writeLoopUInt(msdata, doList);//正在执行的成就的官方成就id
			Proto.proto_util.writeLoopUInt(msdata, doneList);//已经获取的成就的官方成就id
		}
		public static void readLoop(MemoryStream msdata, List<PAchieve> p)
		{
			// The count comes from the short that writeLoop emits, and the items follow with no
			// separators. Parsed items are appended to p, and any entries already in p are kept.
			int itemCount = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < itemCount; i++)
			{
				var item = new PAchieve();
				item.read(msdata);
				p.Add(item);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PAchieve> p)
		{
			// The count is cast to short to match the 16-bit prefix that readLoop expects.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
				v.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone copies the list references, so the clone and the original share doList
		/// and doneList, and adding to one shows in the other.
		/// </summary>
		public PAchieve ShallowCopy()
		{	
			return (PAchieve)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Round-trips through write and read, so the copy gets new lists. For example, doList {5,
		/// 9} becomes a separate list holding 5 and 9.
		/// </summary>
		public PAchieve DeepCopy()
		{
			var stream = new MemoryStream();
			this.write(stream);
			// After write, the position is at the end of the stream, so read would find no bytes
			// without this rewind.
			stream.Position = 0;
			var ret = new PAchieve();
			ret.read(stream);
			return ret;
		}
					
	}
	[Hotfix]
	[LuaCallCSharp]
	[CSharpCallLua]
	[System.Serializable]
	public class PActivePet
	{
		public  proto_uint petId;// 唯一ID
		public  proto_uint modelId;// 模型ID
		public  proto_byte quality;// 宠物类型/品质分类
		public  proto_uint hp;// 当前生命值
		public  proto_uint hpFull;// 总生命值
		public PActivePet()
		{
		}
		public  void read( MemoryStream msdata )
		{
			petId = Proto.proto_util.readUInt(msdata);//唯一ID
			modelId = Proto.proto_util.readUInt(msdata);//模型ID
			quality = Proto.proto_util.readUByte(msdata);//宠物类型/品质分类
			hp = Proto.proto_util.readUInt(msdata);//当前生命值
			hpFull = Proto.proto_util.readUInt(msdata);//总生命值
		}

		public  void write( MemoryStream msdata )
		{
			Proto.proto_util.writeUInt(msdata, petId);//唯一ID
			Proto.proto_util.writeUInt(msdata, modelId);//模型ID
			Proto.proto_util.writeUByte(msdata, quality);//宠物类型/品质分类
			Proto.proto_util.writeUInt(msdata, hp);//当前生命值
			Proto.proto_util.writeUInt(msdata, hpFull);//总生命值
		}
		public static void readLoop(MemoryStream msdata, List<PActivePet> p)
		{
			int itemCount = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < itemCount; i++)
			{
				var item = new PActivePet();
				item.read(msdata);
				p.Add(item);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PActivePet> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p)
				v.write(msdata);
		}

		/// <summary>
		/// Every field here is a value type, so a memberwise clone is already independent of the
		/// original.
		/// </summary>
		public PActivePet ShallowCopy()
		{	
			return (PActivePet)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Gives the same independent result as ShallowCopy, but goes through the stream.
		/// </summary>
		public PActivePet DeepCopy()
		{
			var stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			var ret = new PActivePet();
			ret.read(stream);
			return ret;
		}
					
	}
}
