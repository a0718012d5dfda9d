/*
 * Carries a record of roleId, job, name, diam and time and serializes it field by field through
 * proto_util, with write and read sharing one order: unsigned long, unsigned byte, string, then
 * two unsigned ints. The list helpers prefix the records with a short count, and DeepCopy
 * round-trips the object through a fresh MemoryStream. The constructor sets name to an empty
 * string before any XLua patch runs, so both the patch and a later write start from a non-null
 * name.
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
	public class PRecvPacketRole : BaseProto
	{
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRecvPacketRole()
		{
			this.name = string.Empty;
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
				this.job = Proto.proto_util.readUByte(msdata);
				this.name = Proto.proto_util.readString(msdata);
				this.diam = Proto.proto_util.readUInt(msdata);
				this.time = Proto.proto_util.readUInt(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRecvPacketRole> p)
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
					PRecvPacketRole item = new PRecvPacketRole();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRecvPacketRole ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1910(this);
			}
			// MemberwiseClone copies each field, so the clone shares the same name string; since
			// strings are immutable, assigning a new name to either object leaves the other
			// unchanged.
			return (PRecvPacketRole)MemberwiseClone();
		}

		public PRecvPacketRole DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1910(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// DeepCopy depends on write and read agreeing on field order, and rewinding to 0 is
			// needed because write leaves the position at the end, where read would find no data.
			stream.Position = 0L;
			PRecvPacketRole role = new PRecvPacketRole();
			role.read(stream);
			return role;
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
				Proto.proto_util.writeUByte(msdata, this.job);
				Proto.proto_util.writeString(msdata, this.name);
				Proto.proto_util.writeUInt(msdata, this.diam);
				Proto.proto_util.writeUInt(msdata, this.time);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRecvPacketRole> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// The list length is cast to short, so the list must stay within 32767 entries for
				// readLoop to read the same count back.
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRecvPacketRole role in p)
				{
					role.write(msdata);
				}
			}
		}

		public ulong roleId;

		public byte job;

		public string name;

		public uint diam;

		public uint time;
	}
}
