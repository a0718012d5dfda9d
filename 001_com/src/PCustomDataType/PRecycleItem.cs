/*
 * Serializes a six-field record (pos, chipId, chipNum, rewardGoods, rewardNum, count) through
 * proto_util, writing and reading an unsigned byte, an unsigned int, an unsigned short, an
 * unsigned int and two unsigned shorts in that order. Having no strings, it needs no constructor
 * setup beyond the XLua bridge check, and MemberwiseClone already yields a fully independent copy.
 * The list helpers frame records with a short count, and DeepCopy round-trips through a
 * MemoryStream.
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
	public class PRecycleItem : BaseProto
	{
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRecycleItem()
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
				// Each read must use the same width as write; chipNum and rewardNum are ushorts
				// while chipId and rewardGoods are uints, and swapping any of them would misread
				// every following field.
				this.pos = Proto.proto_util.readUByte(msdata);
				this.chipId = Proto.proto_util.readUInt(msdata);
				this.chipNum = Proto.proto_util.readUShort(msdata);
				this.rewardGoods = Proto.proto_util.readUInt(msdata);
				this.rewardNum = Proto.proto_util.readUShort(msdata);
				this.count = Proto.proto_util.readUShort(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRecycleItem> p)
		{
			DelegateBridge bridge = __Hotfix0_readLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// A count read as 0 or negative skips the loop; a positive count creates that many
				// items in stream order, appended after any entries already in the list.
				Int32 count = Proto.proto_util.readShort(msdata);
				for (Int32 i = 0; i < count; i++)
				{
					PRecycleItem item = new PRecycleItem();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRecycleItem ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1913(this);
			}
			return (PRecycleItem)MemberwiseClone();
		}

		public PRecycleItem DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1913(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0L;
			PRecycleItem item = new PRecycleItem();
			item.read(stream);
			return item;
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
				Proto.proto_util.writeUByte(msdata, this.pos);
				Proto.proto_util.writeUInt(msdata, this.chipId);
				Proto.proto_util.writeUShort(msdata, this.chipNum);
				Proto.proto_util.writeUInt(msdata, this.rewardGoods);
				Proto.proto_util.writeUShort(msdata, this.rewardNum);
				Proto.proto_util.writeUShort(msdata, this.count);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRecycleItem> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRecycleItem item in p)
				{
					item.write(msdata);
				}
			}
		}

		public byte pos;

		public uint chipId;

		public ushort chipNum;

		public uint rewardGoods;

		public ushort rewardNum;

		/// <summary>
		/// This ushort is the record's own count field and is separate from the short list length
		/// that writeLoop writes.
		/// </summary>
		public ushort count;
	}
}
