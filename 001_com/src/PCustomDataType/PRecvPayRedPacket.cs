/*
 * Serializes an eleven-field record (packetId, roleId, job, name, channel, diam, recvState, time,
 * money, packetNum, blessWords) to and from a MemoryStream through proto_util. read and write walk
 * the fields in the same fixed sequence, so that sequence is the only contract between them.
 * readLoop and writeLoop wrap this in a list framed by a short count, and DeepCopy copies by
 * writing and then reading back. Each public member is replaced at run time by an XLua
 * DelegateBridge whenever its static field is set.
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
	public class PRecvPayRedPacket : BaseProto
	{
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_read;
		private static DelegateBridge __Hotfix0_write;
		private static DelegateBridge __Hotfix0_readLoop;
		private static DelegateBridge __Hotfix0_writeLoop;
		private static DelegateBridge __Hotfix0_ShallowCopy;
		private static DelegateBridge __Hotfix0_DeepCopy;

		public PRecvPayRedPacket()
		{
			// Both strings start empty so that write on a fresh instance passes non-null values,
			// and an installed constructor patch already sees them set.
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
				this.packetId = Proto.proto_util.readUInt(msdata);
				this.roleId = Proto.proto_util.readULong(msdata);
				this.job = Proto.proto_util.readUByte(msdata);
				// name and blessWords are the only string fields; their encoding is left to
				// proto_util, and every field after name is located only by reading it in this
				// position.
				this.name = Proto.proto_util.readString(msdata);
				this.channel = Proto.proto_util.readUByte(msdata);
				this.diam = Proto.proto_util.readUInt(msdata);
				this.recvState = Proto.proto_util.readUByte(msdata);
				this.time = Proto.proto_util.readUInt(msdata);
				this.money = Proto.proto_util.readUInt(msdata);
				// packetNum is the record's one unsigned short and must stay paired with
				// writeUShort in write.
				this.packetNum = Proto.proto_util.readUShort(msdata);
				this.blessWords = Proto.proto_util.readString(msdata);
			}
		}

		public static void readLoop(MemoryStream msdata, List<PRecvPayRedPacket> p)
		{
			DelegateBridge bridge = __Hotfix0_readLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				// Reads a signed short count, then that many records back to back; for example a
				// count of 2 calls read twice and appends two new objects to the list.
				Int32 count = Proto.proto_util.readShort(msdata);
				for (Int32 i = 0; i < count; i++)
				{
					PRecvPayRedPacket item = new PRecvPayRedPacket();
					item.read(msdata);
					p.Add(item);
				}
			}
		}

		public PRecvPayRedPacket ShallowCopy()
		{
			DelegateBridge bridge = __Hotfix0_ShallowCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1911(this);
			}
			return (PRecvPayRedPacket)MemberwiseClone();
		}

		public PRecvPayRedPacket DeepCopy()
		{
			DelegateBridge bridge = __Hotfix0_DeepCopy;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp1911(this);
			}
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0L;
			PRecvPayRedPacket packet = new PRecvPayRedPacket();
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
				Proto.proto_util.writeULong(msdata, this.roleId);
				Proto.proto_util.writeUByte(msdata, this.job);
				Proto.proto_util.writeString(msdata, this.name);
				Proto.proto_util.writeUByte(msdata, this.channel);
				Proto.proto_util.writeUInt(msdata, this.diam);
				Proto.proto_util.writeUByte(msdata, this.recvState);
				Proto.proto_util.writeUInt(msdata, this.time);
				Proto.proto_util.writeUInt(msdata, this.money);
				Proto.proto_util.writeUShort(msdata, this.packetNum);
				Proto.proto_util.writeString(msdata, this.blessWords);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRecvPayRedPacket> p)
		{
			DelegateBridge bridge = __Hotfix0_writeLoop;
			if (bridge != null)
			{
				bridge.__Gen_Delegate_Imp29(msdata, p);
			}
			else
			{
				Proto.proto_util.writeShort(msdata, (short)p.Count);
				foreach (PRecvPayRedPacket packet in p)
				{
					packet.write(msdata);
				}
			}
		}

		public uint packetId;

		public ulong roleId;

		public byte job;

		public string name;

		public byte channel;

		public uint diam;

		public byte recvState;

		public uint time;

		public uint money;

		public ushort packetNum;

		public string blessWords;
	}
}
