using System;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Ranking row for pet battles. Its wire layout is rank, roleId, name, servId, score, kill.
	/// This class has no BaseProto base, while every other record in this file has one.
	/// </summary>
	[System.Serializable]
	public class PPetBattleRank
	{
		public System.UInt16 rank;
		public System.UInt64 roleId;
		public System.String name;
		public System.UInt16 servId;
		public System.UInt32 score;
		public System.UInt32 kill;

		public PPetBattleRank()
		{
			// Starts name as empty rather than null, so a record that was never read can still be
			// written.
			name = string.Empty;
			return;
		}

		/// <summary>
		/// Fields are read in the same order that write emits them. Changing the order in one
		/// method and not in the other, or differently from the peer, breaks every record that
		/// follows in the stream.
		/// </summary>
		public void read(System.IO.MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			servId = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
			kill = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, servId);
			proto_util.writeUInt(msdata, score);
			proto_util.writeUInt(msdata, kill);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPetBattleRank> p)
		{
			// The count is read as a signed 16-bit value, so a negative count runs the loop zero
			// times and adds nothing. Records are appended to p, and entries already in the list
			// are kept.
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPetBattleRank instance = new PPetBattleRank();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPetBattleRank> p)
		{
			// Writes the count as Int16. A list of more than 32767 entries wraps the count to a
			// wrong or negative value, while every entry is still written after it, so a reader
			// would go out of step with the stream.
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPetBattleRank item in p)
			{
				item.write(msdata);
			}

			return;
		}

		/// <summary>
		/// MemberwiseClone copies only the field values. For PPolish the two lists, and for
		/// PPrivateDrop the item, stay shared with the original, so changing one of them through
		/// the copy also changes the source.
		/// </summary>
		public PPetBattleRank ShallowCopy()
		{
			return (PPetBattleRank)this.MemberwiseClone();
		}

		/// <summary>
		/// Makes the copy by writing this record to a new stream and reading it back, so the copy
		/// holds only what the wire format carries. A field left out of read or write would be
		/// missing from the copy.
		/// </summary>
		public PPetBattleRank DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			// Rewinds to the start of the stream just written, so the copy's read starts at the
			// first field instead of at the end of the stream, where it would find no data.
			ms.Position = 0;

			PPetBattleRank copy = new PPetBattleRank();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Pet health as three unsigned 64-bit values, id then hp then hpFull, for 24 bytes in a fixed
	/// layout.
	/// </summary>
	[System.Serializable]
	public class PPetHp : BaseProto
	{
		public System.UInt64 id;
		public System.UInt64 hp;
		public System.UInt64 hpFull;

		public PPetHp()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			hp = proto_util.readULong(msdata);
			hpFull = proto_util.readULong(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeULong(msdata, hp);
			proto_util.writeULong(msdata, hpFull);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPetHp> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPetHp instance = new PPetHp();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPetHp> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPetHp item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPetHp ShallowCopy()
		{
			return (PPetHp)this.MemberwiseClone();
		}

		public PPetHp DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPetHp copy = new PPetHp();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Arena player entry. The name is variable in length, so the offset of every field after it
	/// depends on that string.
	/// </summary>
	[System.Serializable]
	public class PPkPlayer : BaseProto
	{
		public System.UInt64 id;
		public System.String name;
		public System.UInt16 lvl;
		public System.Byte job;
		public System.UInt32 weapon;
		public System.UInt32 fashion;
		public System.UInt32 wing;
		public System.UInt64 fightPoint;
		public System.UInt32 win;

		public PPkPlayer()
		{
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
			win = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeUInt(msdata, win);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPkPlayer> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPkPlayer instance = new PPkPlayer();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPkPlayer> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPkPlayer item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPkPlayer ShallowCopy()
		{
			return (PPkPlayer)this.MemberwiseClone();
		}

		public PPkPlayer DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPkPlayer copy = new PPkPlayer();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Arena room entry, laid out as id, name, fightPoint.
	/// </summary>
	[System.Serializable]
	public class PPkRoom : BaseProto
	{
		public System.UInt32 id;
		public System.String name;
		public System.UInt64 fightPoint;

		public PPkRoom()
		{
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			fightPoint = proto_util.readULong(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeULong(msdata, fightPoint);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPkRoom> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPkRoom instance = new PPkRoom();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPkRoom> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPkRoom item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPkRoom ShallowCopy()
		{
			return (PPkRoom)this.MemberwiseClone();
		}

		public PPkRoom DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPkRoom copy = new PPkRoom();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Polishing state of one equipment slot. Two length-prefixed lists of UInt32 follow the two
	/// single-byte fields.
	/// </summary>
	[System.Serializable]
	public class PPolish : BaseProto
	{
		public System.Byte slot;
		public System.Byte isUpgrade;
		public List<System.UInt32> polish;
		public List<System.UInt32> polishTmp;

		public PPolish()
		{
			// The lists start empty instead of null so that read can append to them and write can
			// run without a null check.
			polish = new List<System.UInt32>();
			polishTmp = new List<System.UInt32>();
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			slot = proto_util.readUByte(msdata);
			isUpgrade = proto_util.readUByte(msdata);
			// Each list is written with its own length, and polish comes before polishTmp. The
			// lists are appended to rather than replaced, so calling read twice on one instance
			// stacks up the entries from both reads.
			proto_util.readLoopUInt(msdata, polish);
			proto_util.readLoopUInt(msdata, polishTmp);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, slot);
			proto_util.writeUByte(msdata, isUpgrade);
			proto_util.writeLoopUInt(msdata, polish);
			proto_util.writeLoopUInt(msdata, polishTmp);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPolish> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPolish instance = new PPolish();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPolish> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPolish item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPolish ShallowCopy()
		{
			return (PPolish)this.MemberwiseClone();
		}

		public PPolish DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPolish copy = new PPolish();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Power record made only of fixed-size fields: 4+4+4+1+2+4+4 = 23 bytes per record.
	/// </summary>
	[System.Serializable]
	public class PPower : BaseProto
	{
		public System.UInt32 id;
		public System.UInt32 powerId;
		public System.UInt32 count;
		public System.Byte repos;
		public System.UInt16 level;
		public System.UInt32 exp;
		public System.UInt32 fight;

		public PPower()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			powerId = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			repos = proto_util.readUByte(msdata);
			level = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			fight = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, powerId);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUByte(msdata, repos);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUInt(msdata, fight);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPower> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPower instance = new PPower();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPower> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPower item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPower ShallowCopy()
		{
			return (PPower)this.MemberwiseClone();
		}

		public PPower DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPower copy = new PPower();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Private drop at x and y, followed by the full PGoodsSimple record of the item that was
	/// dropped.
	/// </summary>
	[System.Serializable]
	public class PPrivateDrop : BaseProto
	{
		public System.UInt32 id;
		public System.UInt16 x;
		public System.UInt16 y;
		public PGoodsSimple item;

		public PPrivateDrop()
		{
			// item is created here because read fills it in place and does not assign a new
			// instance. Setting item to null would make both read and write throw.
			item = new PGoodsSimple();
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			x = proto_util.readUShort(msdata);
			y = proto_util.readUShort(msdata);
			// The goods record is nested inline right after the coordinates, with no length prefix
			// of its own, so its size is whatever PGoodsSimple reads.
			item.read(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUShort(msdata, x);
			proto_util.writeUShort(msdata, y);
			item.write(msdata);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPrivateDrop> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPrivateDrop instance = new PPrivateDrop();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPrivateDrop> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPrivateDrop item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPrivateDrop ShallowCopy()
		{
			return (PPrivateDrop)this.MemberwiseClone();
		}

		public PPrivateDrop DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPrivateDrop copy = new PPrivateDrop();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Pulled object with a 64-bit id, a one-byte type, and three UInt32 values: petId, x, y.
	/// </summary>
	[System.Serializable]
	public class PPullObject : BaseProto
	{
		public System.UInt64 id;
		public System.Byte type;
		public System.UInt32 petId;
		public System.UInt32 x;
		public System.UInt32 y;

		public PPullObject()
		{
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			type = proto_util.readUByte(msdata);
			petId = proto_util.readUInt(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPullObject> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPullObject instance = new PPullObject();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPullObject> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPullObject item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPullObject ShallowCopy()
		{
			return (PPullObject)this.MemberwiseClone();
		}

		public PPullObject DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPullObject copy = new PPullObject();
			copy.read(ms);

			return copy;
		}
	}

	/// <summary>
	/// Duel ranking row. The field name roldId is the one used throughout the code and on the wire
	/// order. It comes second, after rank.
	/// </summary>
	[System.Serializable]
	public class PPvpDuelRank : BaseProto
	{
		public System.UInt16 rank;
		/// <summary>
		/// Other code refers to this field by this exact name, so renaming it breaks those
		/// references.
		/// </summary>
		public System.UInt64 roldId;
		public System.String name;
		public System.Byte vip;
		public System.UInt16 winTimes;
		public System.UInt32 score;

		public PPvpDuelRank()
		{
			name = string.Empty;
			return;
		}

		public void read(System.IO.MemoryStream msdata)
		{
			rank = proto_util.readUShort(msdata);
			roldId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			vip = proto_util.readUByte(msdata);
			winTimes = proto_util.readUShort(msdata);
			score = proto_util.readUInt(msdata);
			return;
		}

		public void write(System.IO.MemoryStream msdata)
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeULong(msdata, roldId);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUShort(msdata, winTimes);
			proto_util.writeUInt(msdata, score);
			return;
		}

		public static void readLoop(System.IO.MemoryStream msdata, List<PPvpDuelRank> p)
		{
			var num = proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PPvpDuelRank instance = new PPvpDuelRank();
				instance.read(msdata);
				p.Add(instance);
			}

			return;
		}

		public static void writeLoop(System.IO.MemoryStream msdata, List<PPvpDuelRank> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PPvpDuelRank item in p)
			{
				item.write(msdata);
			}

			return;
		}

		public PPvpDuelRank ShallowCopy()
		{
			return (PPvpDuelRank)this.MemberwiseClone();
		}

		public PPvpDuelRank DeepCopy()
		{
			var ms = new MemoryStream();

			write(ms);
			ms.Position = 0;

			PPvpDuelRank copy = new PPvpDuelRank();
			copy.read(ms);

			return copy;
		}
	}
}
