/*
 * Defines message records that are written to and read back from a MemoryStream, field by field,
 * through the proto_util read and write helpers. In every class, read consumes fields in exactly
 * the order write emits them, with no tags or field lengths, so the byte layout is fixed by
 * statement order. Lists go through a static readLoop/writeLoop pair: a short count comes first,
 * then each element's own fields. Records nest by calling the inner type's read or write in place,
 * as the flower records do with PFlowerRole. DeepCopy round-trips the object through a fresh
 * stream, while ShallowCopy copies fields with MemberwiseClone.
 */
namespace PCustomDataType
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	#region 处理数据类型
	[Serializable]
	public class PFbInviteGoods : BaseProto
	{
		public ushort id;
		/// <summary>
		/// Filled by read and emitted by write as a counted sub-list placed between id and state.
		/// </summary>
		public List<PGoodsSimple> goodsList;
		public byte state;

		[LuaHotFix]
		public PFbInviteGoods()
		{
			// The list is created here because read hands it straight to PGoodsSimple.readLoop and
			// does not create or clear it itself.
			goodsList = new List<PGoodsSimple>();
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			// The order id, goods list, state must match write exactly. Swapping two reads would
			// make every later field take bytes meant for another.
			id = proto_util.readUShort(msdata);
			PGoodsSimple.readLoop(msdata, goodsList);
			state = proto_util.readUByte(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, id);
			PGoodsSimple.writeLoop(msdata, goodsList);
			proto_util.writeUByte(msdata, state);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFbInviteGoods> p)
		{
			// The count is read as a signed short. A value of zero or below makes the loop run no
			// times. Records are appended to p, so whatever p already held stays in front of them.
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFbInviteGoods obj = new PFbInviteGoods();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFbInviteGoods> p)
		{
			// An empty list writes only a count of 0. readLoop then reads that 0 and adds nothing.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFbInviteGoods val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFbInviteGoods ShallowCopy()
		{
			// The clone shares the same goodsList instance, so adding or removing goods through
			// either object changes both.
			return (PFbInviteGoods)MemberwiseClone();
		}

		[LuaHotFix]
		public PFbInviteGoods DeepCopy()
		{
			// Serialising into a fresh stream and reading it into a new instance gives the copy
			// its own goodsList, and its own elements as far as PGoodsSimple.read builds new ones.
			MemoryStream stream = new MemoryStream();
			write(stream);
			// After write the stream position sits at the end of the data. Without rewinding, read
			// would start past everything just written.
			stream.Position = 0;

			PFbInviteGoods ret = new PFbInviteGoods();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 野外BOSS
	/// </summary>
	[Serializable]
	public class PFieldBoss : BaseProto
	{
		public byte id;
		/// <summary>
		/// mapId is the only uint in this record; all the other fields are single bytes.
		/// </summary>
		public uint mapId;
		public byte state;
		public byte curNum;
		public byte maxNum;
		public byte curGuildNum;
		public byte maxGuildNum;

		[LuaHotFix]
		public PFieldBoss()
		{
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			// This is a flat layout of seven values: id, mapId, state, curNum, maxNum,
			// curGuildNum, maxGuildNum. A new field has to be added at the same position in both
			// read and write.
			id = proto_util.readUByte(msdata);
			mapId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			curNum = proto_util.readUByte(msdata);
			maxNum = proto_util.readUByte(msdata);
			curGuildNum = proto_util.readUByte(msdata);
			maxGuildNum = proto_util.readUByte(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, id);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUByte(msdata, curNum);
			proto_util.writeUByte(msdata, maxNum);
			proto_util.writeUByte(msdata, curGuildNum);
			proto_util.writeUByte(msdata, maxGuildNum);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFieldBoss> p)
		{
			// This is the same count-then-elements scheme as the other loops. A count of 3 reads
			// three complete records back to back from the current position.
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFieldBoss obj = new PFieldBoss();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFieldBoss> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFieldBoss val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFieldBoss ShallowCopy()
		{
			// Every field is a value type, so the clone is fully independent of the source.
			return (PFieldBoss)MemberwiseClone();
		}

		[LuaHotFix]
		public PFieldBoss DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFieldBoss ret = new PFieldBoss();
			ret.read(stream);
			return ret;
		}
	}

	#endregion
	#region 处理数据类型
	/// <summary>
	/// Unlike the other records here, this class does not derive from BaseProto. Its read and write
	/// still follow the same pattern.
	/// </summary>
	[Serializable]
	public class PFightSpirit
	{
		public uint fsId;
		public byte state;
		public List<uint> skills;

		[LuaHotFix]
		public PFightSpirit()
		{
			// Starts empty so that read can fill it through proto_util.readLoopUInt.
			skills = new List<uint>();
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			fsId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			// The skills list is read last, after fsId and state. This method does not clear it
			// first.
			proto_util.readLoopUInt(msdata, skills);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, fsId);
			proto_util.writeUByte(msdata, state);
			proto_util.writeLoopUInt(msdata, skills);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFightSpirit> p)
		{
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFightSpirit obj = new PFightSpirit();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFightSpirit> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFightSpirit val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFightSpirit ShallowCopy()
		{
			// The clone and the original share one skills list, so changing the skills of one
			// changes the other.
			return (PFightSpirit)MemberwiseClone();
		}

		[LuaHotFix]
		public PFightSpirit DeepCopy()
		{
			// Round-tripping through a stream gives the copy its own skills list, holding the
			// values read back.
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFightSpirit ret = new PFightSpirit();
			ret.read(stream);
			return ret;
		}
	}

	#endregion

	#region 处理数据类型
	/// <summary>
	/// 放烟花信息
	/// </summary>
	[Serializable]
	public class PFireworksInfo : BaseProto
	{
		/// <summary>
		/// Three byte fields are followed by a ushort price, which is the last field in the layout.
		/// </summary>
		public byte useTimes;
		public byte totalTimes;
		public byte priceType;
		public ushort price;

		[LuaHotFix]
		public PFireworksInfo()
		{
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			useTimes = proto_util.readUByte(msdata);
			totalTimes = proto_util.readUByte(msdata);
			priceType = proto_util.readUByte(msdata);
			// price is read last, matching its position in write.
			price = proto_util.readUShort(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, useTimes);
			proto_util.writeUByte(msdata, totalTimes);
			proto_util.writeUByte(msdata, priceType);
			proto_util.writeUShort(msdata, price);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFireworksInfo> p)
		{
			// Entries are appended to p as they are read. A non-positive count adds none.
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFireworksInfo obj = new PFireworksInfo();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFireworksInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFireworksInfo val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFireworksInfo ShallowCopy()
		{
			// All four fields are value types, so this copy is already independent. DeepCopy gives
			// the same result through serialisation.
			return (PFireworksInfo)MemberwiseClone();
		}

		[LuaHotFix]
		public PFireworksInfo DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFireworksInfo ret = new PFireworksInfo();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 冠军展示信息
	/// </summary>
	[Serializable]
	public class PFirstKiller : BaseProto
	{
		public ulong id;
		public string name;
		public byte job;
		public byte sex;
		public ushort lvl;
		public ulong fight;
		public string customIcon;

		[LuaHotFix]
		public PFirstKiller()
		{
			// Both strings start as empty rather than null, so a freshly built record has a value
			// in every string field.
			name = string.Empty;
			customIcon = string.Empty;
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			// The two strings sit at different points in the layout: name follows id, and
			// customIcon comes last, after fight.
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			fight = proto_util.readULong(msdata);
			customIcon = proto_util.readString(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeULong(msdata, fight);
			proto_util.writeString(msdata, customIcon);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFirstKiller> p)
		{
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFirstKiller obj = new PFirstKiller();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFirstKiller> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFirstKiller val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFirstKiller ShallowCopy()
		{
			// The strings are shared by reference, but .NET strings are immutable. Reassigning one
			// object's field does not affect the other.
			return (PFirstKiller)MemberwiseClone();
		}

		[LuaHotFix]
		public PFirstKiller DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFirstKiller ret = new PFirstKiller();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 鲜花全服信息
	/// </summary>
	[Serializable]
	public class PFlowerGlobal : BaseProto
	{
		public uint presentTime;
		public byte type;
		public uint num;
		/// <summary>
		/// Both nested records are embedded inline: sender's fields are followed by receiver's,
		/// right after num.
		/// </summary>
		public PFlowerRole sender;
		public PFlowerRole receiver;

		[LuaHotFix]
		public PFlowerGlobal()
		{
			// The nested objects must exist before read runs, because read fills the existing
			// instances instead of creating new ones.
			sender = new PFlowerRole();
			receiver = new PFlowerRole();
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			presentTime = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
			// Sender is read before receiver. Reversing only one side would swap the two roles
			// when decoding.
			sender.read(msdata);
			receiver.read(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, presentTime);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, num);
			sender.write(msdata);
			receiver.write(msdata);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFlowerGlobal> p)
		{
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFlowerGlobal obj = new PFlowerGlobal();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFlowerGlobal> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerGlobal val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFlowerGlobal ShallowCopy()
		{
			// sender and receiver are shared with the original, so editing the nested role data of
			// one edits both.
			return (PFlowerGlobal)MemberwiseClone();
		}

		[LuaHotFix]
		public PFlowerGlobal DeepCopy()
		{
			// The copy gets new sender and receiver objects, because its constructor creates them
			// and read then fills them.
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFlowerGlobal ret = new PFlowerGlobal();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 赠送日志个人
	/// </summary>
	[Serializable]
	public class PFlowerLog : BaseProto
	{
		public uint presentTime;
		public byte type;
		public uint num;
		/// <summary>
		/// A single embedded role, laid out like PFlowerGlobal's sender but without a receiver.
		/// </summary>
		public PFlowerRole player;

		[LuaHotFix]
		public PFlowerLog()
		{
			player = new PFlowerRole();
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			presentTime = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
			// The player's fields come after num, so the record's full layout includes
			// PFlowerRole's layout.
			player.read(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, presentTime);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, num);
			player.write(msdata);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFlowerLog> p)
		{
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFlowerLog obj = new PFlowerLog();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFlowerLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerLog val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFlowerLog ShallowCopy()
		{
			// player is shared with the original, so a change to its fields shows in both objects.
			return (PFlowerLog)MemberwiseClone();
		}

		[LuaHotFix]
		public PFlowerLog DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFlowerLog ret = new PFlowerLog();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 被赠送
	/// </summary>
	[Serializable]
	public class PFlowerRecv : BaseProto
	{
		public uint presentTime;
		public byte type;
		public uint num;
		public PFlowerRole sender;

		[LuaHotFix]
		public PFlowerRecv()
		{
			// Created up front because read calls sender.read on this existing instance.
			sender = new PFlowerRole();
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			presentTime = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
			// The layout matches PFlowerLog's: time, type, num and then one embedded role.
			sender.read(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, presentTime);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, num);
			sender.write(msdata);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFlowerRecv> p)
		{
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFlowerRecv obj = new PFlowerRecv();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFlowerRecv> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerRecv val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFlowerRecv ShallowCopy()
		{
			// sender is shared by reference between the clone and the original.
			return (PFlowerRecv)MemberwiseClone();
		}

		[LuaHotFix]
		public PFlowerRecv DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFlowerRecv ret = new PFlowerRecv();
			ret.read(stream);
			return ret;
		}
	}
	#endregion

	#region 处理数据类型
	/// <summary>
	/// 鲜花排行角色信息
	/// </summary>
	[Serializable]
	public class PFlowerRole : BaseProto
	{
		/// <summary>
		/// PFlowerGlobal, PFlowerLog and PFlowerRecv embed this layout, so changing it changes how
		/// all three are read and written.
		/// </summary>
		public ulong roleId;
		public byte job;
		public byte sex;
		public ushort lvl;
		public string name;

		[LuaHotFix]
		public PFlowerRole()
		{
			name = string.Empty;
		}

		[LuaHotFix]
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			// name is the last field, read after the fixed-size values.
			name = proto_util.readString(msdata);
		}

		[LuaHotFix]
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeString(msdata, name);
		}

		[LuaHotFix]
		public static void readLoop(MemoryStream msdata, List<PFlowerRole> p)
		{
			// Each decoded role is added after any existing entries in p.
			int _len = proto_util.readShort(msdata);
			for (int i=0;i<_len;i++)
			{
				PFlowerRole obj = new PFlowerRole();
				obj.read(msdata);
				p.Add(obj);
			}
		}

		[LuaHotFix]
		public static void writeLoop(MemoryStream msdata, List<PFlowerRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerRole val in p)
			{
				val.write(msdata);
			}
		}

		[LuaHotFix]
		public PFlowerRole ShallowCopy()
		{
			// Only name is a reference, and it is an immutable string, so the clone behaves as an
			// independent copy.
			return (PFlowerRole)MemberwiseClone();
		}

		[LuaHotFix]
		public PFlowerRole DeepCopy()
		{
			// The stream is rewound before reading, for the same reason as in the other DeepCopy
			// methods.
			MemoryStream stream = new MemoryStream();
			write(stream);
			stream.Position = 0;

			PFlowerRole ret = new PFlowerRole();
			ret.read(stream);
			return ret;
		}
	}

	#endregion
}
