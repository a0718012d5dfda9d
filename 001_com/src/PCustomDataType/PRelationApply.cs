/*
 * Serializes a ten-field record (roleId, name, job, lvl, sex, fightpoint, vip, guildName,
 * customIcon, photoFrame) through proto_util, with write and read using the same field order.
 * Three strings are interleaved with fixed-width numbers, so a reader finds a field only by
 * consuming every field before it. readLoop and writeLoop frame lists with a short count,
 * ShallowCopy clones members directly, and DeepCopy rebuilds the object from bytes it just wrote.
 * Each member defers to an XLua DelegateBridge when one is installed.
 */
namespace PCustomDataType
{
	using Proto;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.CompilerServices;
	using XLua;

	[Serializable]
	public class PRelationApply : BaseProto
	{
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRelationApply()
		{
			// All three strings are set to empty before the bridge check, so neither a patched
			// constructor nor an immediate write sees null strings.
			this.name = string.Empty;
			this.guildName = string.Empty;
			this.customIcon = string.Empty;
			DelegateBridge bridge = _c__Hotfix0_ctor;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp16(this);
			}
		}

		public void read(MemoryStream msdata)
		{
			DelegateBridge bridge = __Hotfix0_read;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(this, msdata);
			}
			else
			{
				this.roleId = Proto.proto_util.readULong(msdata);
				this.name = Proto.proto_util.readString(msdata);
				this.job = Proto.proto_util.readUByte(msdata);
				this.lvl = Proto.proto_util.readUShort(msdata);
				this.sex = Proto.proto_util.readUByte(msdata);
				// fightpoint is read as an unsigned long, the widest numeric field here, and must
				// stay matched with writeULong in write.
				this.fightpoint = Proto.proto_util.readULong(msdata);
				this.vip = Proto.proto_util.readUByte(msdata);
				this.guildName = Proto.proto_util.readString(msdata);
				this.customIcon = Proto.proto_util.readString(msdata);
				this.photoFrame = Proto.proto_util.readUShort(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRelationApply> p)
		{
			DelegateBridge bridge = __Hotfix0_readLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				Int32 count = Proto.proto_util.readShort(msdata);
				for (Int32 i = 0; i < count; i++)
				{
					PRelationApply item = new PRelationApply();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRelationApply ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1914(this);
			}
			// The clone shares the original's string references, which is enough for an
			// independent copy because strings cannot be changed in place.
			return (PRelationApply)MemberwiseClone();
		}

		public PRelationApply DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1914(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// write leaves the stream positioned after its last byte, so the position is reset to
			// 0 before read; otherwise read would begin at the end of the data.
			stream.Position = 0L;
			PRelationApply apply = new PRelationApply();
			apply.read(stream);
			return apply;
		}

		public void write(MemoryStream msdata)
		{
			DelegateBridge bridge = __Hotfix0_write;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(this, msdata);
			}
			else
			{
				Proto.proto_util.writeULong(msdata, this.roleId);
				Proto.proto_util.writeString(msdata, this.name);
				Proto.proto_util.writeUByte(msdata, this.job);
				Proto.proto_util.writeUShort(msdata, this.lvl);
				Proto.proto_util.writeUByte(msdata, this.sex);
				Proto.proto_util.writeULong(msdata, this.fightpoint);
				Proto.proto_util.writeUByte(msdata, this.vip);
				Proto.proto_util.writeString(msdata, this.guildName);
				Proto.proto_util.writeString(msdata, this.customIcon);
				Proto.proto_util.writeUShort(msdata, this.photoFrame);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRelationApply> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// Because the count is a short, the list must hold at most 32767 entries to
				// round-trip faithfully through readLoop.
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRelationApply apply in p)
				{
					apply.write(msdata);
				}
			}
		}

		public ulong roleId;

		public string name;

		public byte job;

		public ushort lvl;

		public byte sex;

		public ulong fightpoint;

		public byte vip;

		public string guildName;

		public string customIcon;

		public ushort photoFrame;
	}
}
