/*
 * Describes one guild-war totem ranking entry: a position, server and guild ids, a guild name and
 * an hp value. read and write move these fields through a MemoryStream in one matching order. The
 * list helpers wrap entries with a short count prefix, and DeepCopy clones through a write then
 * read round trip.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PGuildWarTotemRank : BaseProto
	{
		public PGuildWarTotemRank()
		{
			// guildName starts empty so a fresh entry never holds a null name.
			this.guildName = string.Empty;
		}

		public byte pos;

		public uint serverId;

		public uint guildId;

		public string guildName;

		public uint hp;

		public void read(MemoryStream msdata)
		{
			this.pos = proto_util.readUByte(msdata);
			this.serverId = proto_util.readUInt(msdata);
			this.guildId = proto_util.readUInt(msdata);
			this.guildName = proto_util.readString(msdata);
			this.hp = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, this.pos);
			proto_util.writeUInt(msdata, this.serverId);
			proto_util.writeUInt(msdata, this.guildId);
			proto_util.writeString(msdata, this.guildName);
			proto_util.writeUInt(msdata, this.hp);
		}

		/// <summary>
		/// Reads a short count, then that many entries in stream order, adding each to the end of
		/// the list the caller supplies.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PGuildWarTotemRank> p)
		{
			int num = (int)proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PGuildWarTotemRank pGuildWarTotemRank = new PGuildWarTotemRank();
				pGuildWarTotemRank.read(msdata);
				p.Add(pGuildWarTotemRank);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGuildWarTotemRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarTotemRank current in p)
			{
				current.write(msdata);
			}
		}

		public PGuildWarTotemRank ShallowCopy()
		{
			return (PGuildWarTotemRank)base.MemberwiseClone();
		}

		/// <summary>
		/// Each call uses its own new stream, so copies never share buffer state; the result holds
		/// the same values as this entry but is a separate object.
		/// </summary>
		public PGuildWarTotemRank DeepCopy()
		{
			MemoryStream memoryStream = new MemoryStream();
			this.write(memoryStream);
			memoryStream.Position = 0L;
			PGuildWarTotemRank pGuildWarTotemRank = new PGuildWarTotemRank();
			pGuildWarTotemRank.read(memoryStream);
			return pGuildWarTotemRank;
		}
	}
}
