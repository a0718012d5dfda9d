/*
 * Serializes an eleven-field record (roleId, name, job, lvl, guildName, hate, killTime, isOnline,
 * fightpoint, customIcon, photoFrame) to and from a MemoryStream through proto_util, keeping one
 * field order in both read and write. It shares several fields with PRelationApply, but in a
 * different order and with hate, killTime and isOnline in place of sex and vip, so neither layout
 * can be read as the other. List helpers, ShallowCopy and DeepCopy follow the same pattern, and
 * each member defers to an XLua patch when its static bridge is set.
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
	public class PRelationEnemy : BaseProto
	{
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRelationEnemy()
		{
			// The strings start empty so that a new instance can be written straight away without
			// passing null strings to proto_util.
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
				this.guildName = Proto.proto_util.readString(msdata);
				this.hate = Proto.proto_util.readUInt(msdata);
				this.killTime = Proto.proto_util.readUInt(msdata);
				// isOnline is a single unsigned byte, not a bool, so any value from 0 to 255
				// round-trips unchanged.
				this.isOnline = Proto.proto_util.readUByte(msdata);
				this.fightpoint = Proto.proto_util.readULong(msdata);
				this.customIcon = Proto.proto_util.readString(msdata);
				this.photoFrame = Proto.proto_util.readUShort(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRelationEnemy> p)
		{
			DelegateBridge bridge = __Hotfix0_readLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// A signed short count drives the loop: a count of 5 reads five records in order,
				// while 0 or a negative value reads none and leaves the list as it was.
				Int32 count = Proto.proto_util.readShort(msdata);
				for (Int32 i = 0; i < count; i++)
				{
					PRelationEnemy item = new PRelationEnemy();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRelationEnemy ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1915(this);
			}
			return (PRelationEnemy)MemberwiseClone();
		}

		public PRelationEnemy DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1915(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinding is needed because write leaves the position at the end of what it wrote;
			// read then rebuilds every field from the start.
			stream.Position = 0L;
			PRelationEnemy enemy = new PRelationEnemy();
			enemy.read(stream);
			return enemy;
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
				Proto.proto_util.writeString(msdata, this.guildName);
				Proto.proto_util.writeUInt(msdata, this.hate);
				Proto.proto_util.writeUInt(msdata, this.killTime);
				Proto.proto_util.writeUByte(msdata, this.isOnline);
				Proto.proto_util.writeULong(msdata, this.fightpoint);
				Proto.proto_util.writeString(msdata, this.customIcon);
				Proto.proto_util.writeUShort(msdata, this.photoFrame);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRelationEnemy> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// The count goes out before the records, matching readLoop, so the list must stay
				// within the 32767 entries a short can hold.
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRelationEnemy enemy in p)
				{
					enemy.write(msdata);
				}
			}
		}

		public ulong roleId;

		public string name;

		public byte job;

		public ushort lvl;

		public string guildName;

		public uint hate;

		public uint killTime;

		public byte isOnline;

		public ulong fightpoint;

		public string customIcon;

		public ushort photoFrame;
	}
}
