/*
 * Carries one guild-war team entry and serializes it to and from a MemoryStream with proto_util.
 * write emits teamId, leaderId, name and four single-byte fields, and read consumes them in that
 * same order, so the two must change together. readLoop and writeLoop frame a list with a leading
 * short count. DeepCopy builds a separate copy by writing to a fresh stream and reading back from
 * it.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PGuildWarTeamInfo
	{
		public PGuildWarTeamInfo()
		{
			this.name = string.Empty;
		}

		public uint teamId;

		public ulong leaderId;

		public string name;

		public byte lvl;

		public byte job;

		public byte num;

		public byte max;

		/// <summary>
		/// Values are taken purely by position, so this order must mirror write exactly; swapping
		/// two reads would shift every later field onto the wrong bytes.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.teamId = proto_util.readUInt(msdata);
			this.leaderId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.lvl = proto_util.readUByte(msdata);
			this.job = proto_util.readUByte(msdata);
			this.num = proto_util.readUByte(msdata);
			this.max = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, this.teamId);
			proto_util.writeULong(msdata, this.leaderId);
			proto_util.writeString(msdata, this.name);
			proto_util.writeUByte(msdata, this.lvl);
			proto_util.writeUByte(msdata, this.job);
			proto_util.writeUByte(msdata, this.num);
			proto_util.writeUByte(msdata, this.max);
		}

		public static void readLoop(MemoryStream msdata, List<PGuildWarTeamInfo> p)
		{
			int num = (int)proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PGuildWarTeamInfo pGuildWarTeamInfo = new PGuildWarTeamInfo();
				pGuildWarTeamInfo.read(msdata);
				p.Add(pGuildWarTeamInfo);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGuildWarTeamInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarTeamInfo current in p)
			{
				current.write(msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies every field, and the only reference field is name, a string, so
		/// the copy shares nothing that can be changed in place.
		/// </summary>
		public PGuildWarTeamInfo ShallowCopy()
		{
			return (PGuildWarTeamInfo)base.MemberwiseClone();
		}

		public PGuildWarTeamInfo DeepCopy()
		{
			MemoryStream memoryStream = new MemoryStream();
			this.write(memoryStream);
			memoryStream.Position = 0L;
			PGuildWarTeamInfo pGuildWarTeamInfo = new PGuildWarTeamInfo();
			pGuildWarTeamInfo.read(memoryStream);
			return pGuildWarTeamInfo;
		}
	}
}
