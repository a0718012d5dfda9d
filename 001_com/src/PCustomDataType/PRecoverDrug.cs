/*
 * Holds a three-field record (type, val, count) and moves it to and from a MemoryStream through
 * proto_util in one fixed order: an unsigned byte, then two unsigned ints. readLoop and writeLoop
 * frame a list as a short count followed by each record in turn, and DeepCopy reuses write and
 * read through a scratch stream. Every member, the constructor included, first checks its static
 * XLua DelegateBridge and, when one is set, hands the call to it and skips the C# body.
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
	public class PRecoverDrug : BaseProto
	{
		/// <summary>
		/// Each of these seven bridges stays null until XLua installs a patch for the matching
		/// member; while non-null, that member's own body never runs.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRecoverDrug()
		{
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
				// The order here must match write exactly, because the stream carries no field
				// tags and each value is found only by its position.
				this.type = Proto.proto_util.readUByte(msdata);
				this.val = Proto.proto_util.readUInt(msdata);
				this.count = Proto.proto_util.readUInt(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRecoverDrug> p)
		{
			DelegateBridge bridge = __Hotfix0_readLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// The count is read as a signed short and the loop reads that many records; a
				// count of 0 or below adds nothing, and new items are appended after whatever the
				// list already holds.
				Int32 count = Proto.proto_util.readShort(msdata);
				for (Int32 i = 0; i < count; i++)
				{
					PRecoverDrug item = new PRecoverDrug();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRecoverDrug ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1908(this);
			}
			return (PRecoverDrug)MemberwiseClone();
		}

		public PRecoverDrug DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1908(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0L;
			PRecoverDrug drug = new PRecoverDrug();
			drug.read(stream);
			return drug;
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
				Proto.proto_util.writeUByte(msdata, this.type);
				Proto.proto_util.writeUInt(msdata, this.val);
				Proto.proto_util.writeUInt(msdata, this.count);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRecoverDrug> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRecoverDrug drug in p)
				{
					drug.write(msdata);
				}
			}
		}

		public byte type;

		public uint val;

		public uint count;
	}
}
