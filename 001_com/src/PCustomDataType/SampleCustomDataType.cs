using Proto;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace PCustomDataType
{
#if true // PTrumpSetSnapshot
	[Serializable]
	public class PTrumpSetSnapshot
	{
		public byte set;
		public PTrumpSnapshot petSnapshot;

		// assign initial values
		public PTrumpSetSnapshot()
		{
			petSnapshot = new PTrumpSnapshot ();
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			set = proto_util.readUByte(msdata);
			petSnapshot.read (msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, set);
			petSnapshot.write (msdata);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PTrumpSetSnapshot v = new PTrumpSetSnapshot ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTrumpSetSnapshot v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PTrumpSetSnapshot ShallowCopy()
		{
			return (PTrumpSetSnapshot)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PTrumpSetSnapshot DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PTrumpSetSnapshot v = new PTrumpSetSnapshot ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PTrumpSnapshot
	[Serializable]
	public class PTrumpSnapshot : BaseProto
	{
		public uint trumpId;
		public byte grade;
		public ulong fightPoint;

		// assign initial values
		public PTrumpSnapshot()
		{
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			trumpId = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			fightPoint = proto_util.readULong(msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, trumpId);
			proto_util.writeUByte(msdata, grade);
			proto_util.writeULong(msdata, fightPoint);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PTrumpSnapshot v = new PTrumpSnapshot ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTrumpSnapshot v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PTrumpSnapshot ShallowCopy()
		{
			return (PTrumpSnapshot)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PTrumpSnapshot DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PTrumpSnapshot v = new PTrumpSnapshot ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PUint64String
	[Serializable]
	public class PUint64String : BaseProto
	{
		public ulong key;
		public string val;

		// assign initial values
		public PUint64String()
		{
			val = string.Empty;
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			key = proto_util.readULong(msdata);
			val = proto_util.readString(msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, key);
			proto_util.writeString(msdata, val);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PUint64String> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PUint64String v = new PUint64String ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PUint64String> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PUint64String v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PUint64String ShallowCopy()
		{
			return (PUint64String)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PUint64String DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PUint64String v = new PUint64String ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PVigourGiftInfo
	[Serializable]
	public class PVigourGiftInfo : BaseProto
	{
		public byte type;
		public byte status;

		// assign initial values
		public PVigourGiftInfo()
		{
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			status = proto_util.readUByte(msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, status);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PVigourGiftInfo> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PVigourGiftInfo v = new PVigourGiftInfo ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PVigourGiftInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PVigourGiftInfo v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PVigourGiftInfo ShallowCopy()
		{
			return (PVigourGiftInfo)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PVigourGiftInfo DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PVigourGiftInfo v = new PVigourGiftInfo ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PVipBossLog
	[Serializable]
	public class PVipBossLog : BaseProto
	{
		public uint mTime;
		public string roleName;
		public uint mapId;
		public uint goodsId;

		// assign initial values
		public PVipBossLog()
		{
			roleName = string.Empty;
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			mTime = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
			mapId = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, mTime);
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, goodsId);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PVipBossLog> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PVipBossLog v = new PVipBossLog ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PVipBossLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PVipBossLog v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PVipBossLog ShallowCopy()
		{
			return (PVipBossLog)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PVipBossLog DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PVipBossLog v = new PVipBossLog ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PWardrobe
	[Serializable]
	public class PWardrobe : BaseProto
	{
		public uint id;
		public byte type;
		public bool isEquip;
		public uint expire;
		public byte strenLvl;
		public uint strenExp;
		public List<PWardrobeEnchant> enchantAttr;
		public List<ushort> pourList;

		// assign initial values
		public PWardrobe()
		{
			enchantAttr = new List<PWardrobeEnchant> ();
			pourList = new List<ushort> ();
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			isEquip = proto_util.readBool(msdata);
			expire = proto_util.readUInt(msdata);
			strenLvl = proto_util.readUByte(msdata);
			strenExp = proto_util.readUInt(msdata);
			PWardrobeEnchant.readLoop(msdata, enchantAttr);
			proto_util.readLoopUShort(msdata, pourList);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isEquip);
			proto_util.writeUInt(msdata, expire);
			proto_util.writeUByte(msdata, strenLvl);
			proto_util.writeUInt(msdata, strenExp);
			PWardrobeEnchant.writeLoop(msdata, enchantAttr);
			proto_util.writeLoopUShort(msdata, pourList);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PWardrobe> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PWardrobe v = new PWardrobe ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PWardrobe> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobe v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PWardrobe ShallowCopy()
		{
			return (PWardrobe)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PWardrobe DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PWardrobe v = new PWardrobe ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
#if true // PWardrobeEnchant
	[Serializable]
	public class PWardrobeEnchant : BaseProto
	{
		public byte type;
		public bool isPerc;
		public uint val;
		public byte color;

		// assign initial values
		public PWardrobeEnchant()
		{
		}

		// read from Memotystream
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			isPerc = proto_util.readBool(msdata);
			val = proto_util.readUInt(msdata);
			color = proto_util.readUByte(msdata);
		}

		// write to Memorystream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isPerc);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUByte(msdata, color);
		}

		// loop read from Memorystream
		public static void readLoop(MemoryStream msdata, List<PWardrobeEnchant> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++) {
				PWardrobeEnchant v = new PWardrobeEnchant ();
				v.read (msdata);
				p.Add (v);
			}
		}

		// loop write to Memorystream
		public static void writeLoop(MemoryStream msdata, List<PWardrobeEnchant> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobeEnchant v in p) {
				v.write (msdata);
			}
		}

		// shallow copy
		public PWardrobeEnchant ShallowCopy()
		{
			return (PWardrobeEnchant)this.MemberwiseClone();
		}

		/// <summary>
		/// deep copy by serialize and deserialize
		/// </summary>
		public PWardrobeEnchant DeepCopy()
		{
			MemoryStream tmpMem = new MemoryStream ();
			this.write (tmpMem);
			tmpMem.Position = 0;

			PWardrobeEnchant v = new PWardrobeEnchant ();
			v.read (tmpMem);
			return v;
		}
	}
#endif
}
