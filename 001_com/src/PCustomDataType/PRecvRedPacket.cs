/*
 * Serializes an eleven-field record to and from a MemoryStream through proto_util: packetId, type,
 * roleId, job, name, diam, recvState, time, money, packetNum and blessWords, in that order both
 * ways. Its layout differs from PRecvPayRedPacket by a type byte right after packetId and by
 * having no channel byte, so the two byte streams cannot be read as each other. List helpers frame
 * records with a short count, and DeepCopy rebuilds an instance from bytes it has just written.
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
	public class PRecvRedPacket : BaseProto
	{
		/// <summary>
		/// The seven static bridges are each null until an XLua patch is installed for the matching
		/// member.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRecvRedPacket()
		{
			this.name = string.Empty;
			this.blessWords = string.Empty;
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
				// The type byte directly follows packetId; moving it in only one of read or write
				// would misalign every later field.
				this.packetId = Proto.proto_util.readUInt(msdata);
				this.type = Proto.proto_util.readUByte(msdata);
				this.roleId = Proto.proto_util.readULong(msdata);
				this.job = Proto.proto_util.readUByte(msdata);
				this.name = Proto.proto_util.readString(msdata);
				this.diam = Proto.proto_util.readUInt(msdata);
				this.recvState = Proto.proto_util.readUByte(msdata);
				this.time = Proto.proto_util.readUInt(msdata);
				this.money = Proto.proto_util.readUInt(msdata);
				this.packetNum = Proto.proto_util.readUShort(msdata);
				this.blessWords = Proto.proto_util.readString(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRecvRedPacket> p)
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
					PRecvRedPacket item = new PRecvRedPacket();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRecvRedPacket ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1912(this);
			}
			// MemberwiseClone yields a separate object whose string fields refer to the same
			// immutable strings as the original.
			return (PRecvRedPacket)MemberwiseClone();
		}

		public PRecvRedPacket DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1912(this);
			}
			// The copy shares no storage with the original: its fields are rebuilt by read from
			// the bytes write just produced, after the stream is rewound to its start.
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0L;
			PRecvRedPacket packet = new PRecvRedPacket();
			packet.read(stream);
			return packet;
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
				Proto.proto_util.writeUInt(msdata, this.packetId);
				Proto.proto_util.writeUByte(msdata, this.type);
				Proto.proto_util.writeULong(msdata, this.roleId);
				Proto.proto_util.writeUByte(msdata, this.job);
				Proto.proto_util.writeString(msdata, this.name);
				Proto.proto_util.writeUInt(msdata, this.diam);
				Proto.proto_util.writeUByte(msdata, this.recvState);
				Proto.proto_util.writeUInt(msdata, this.time);
				Proto.proto_util.writeUInt(msdata, this.money);
				Proto.proto_util.writeUShort(msdata, this.packetNum);
				Proto.proto_util.writeString(msdata, this.blessWords);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRecvRedPacket> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// The count is written as a short before the records, which is the framing
				// readLoop expects, so the list must hold at most 32767 entries.
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRecvRedPacket packet in p)
				{
					packet.write(msdata);
				}
			}
		}

		public uint packetId;

		public byte type;

		public ulong roleId;

		public byte job;

		public string name;

		public uint diam;

		public byte recvState;

		public uint time;

		public uint money;

		public ushort packetNum;

		public string blessWords;
	}
}
