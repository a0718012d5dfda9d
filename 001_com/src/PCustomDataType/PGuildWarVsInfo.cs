/*
 * Describes one guild-war pairing between guild A and guild B, along with a type byte and a posMin
 * to posMax pair. read and write process the fields in one fixed sequence through proto_util.
 * readLoop and writeLoop carry lists as a short count plus entries. DeepCopy rebuilds an
 * independent instance by writing into a fresh stream and reading it back.
 */
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
namespace PCustomDataType
{
	[Serializable]
	public class PGuildWarVsInfo
	{
		public PGuildWarVsInfo()
		{
			// Both names start empty, so a freshly built pairing already has non-null names for
			// either side.
			this.guildNameA = string.Empty;
			this.guildNameB = string.Empty;
		}

		public byte type;

		public byte posMin;

		public byte posMax;

		public uint guildIdA;

		public string guildNameA;

		public uint guildIdB;

		public string guildNameB;

		/// <summary>
		/// The order is three single bytes, then an id and name pair for A, then the same for B;
		/// write uses the same sequence, so they must change together.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUByte(msdata);
			this.posMin = proto_util.readUByte(msdata);
			this.posMax = proto_util.readUByte(msdata);
			this.guildIdA = proto_util.readUInt(msdata);
			this.guildNameA = proto_util.readString(msdata);
			this.guildIdB = proto_util.readUInt(msdata);
			this.guildNameB = proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, this.type);
			proto_util.writeUByte(msdata, this.posMin);
			proto_util.writeUByte(msdata, this.posMax);
			proto_util.writeUInt(msdata, this.guildIdA);
			proto_util.writeString(msdata, this.guildNameA);
			proto_util.writeUInt(msdata, this.guildIdB);
			proto_util.writeString(msdata, this.guildNameB);
		}

		public static void readLoop(MemoryStream msdata, List<PGuildWarVsInfo> p)
		{
			int num = (int)proto_util.readShort(msdata);
			for (int i = 0; i < num; i++)
			{
				PGuildWarVsInfo pGuildWarVsInfo = new PGuildWarVsInfo();
				pGuildWarVsInfo.read(msdata);
				p.Add(pGuildWarVsInfo);
			}
		}

		/// <summary>
		/// Writes p.Count as a short, then each entry in list order, so readLoop rebuilds the list
		/// in the same order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PGuildWarVsInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarVsInfo current in p)
			{
				current.write(msdata);
			}
		}

		public PGuildWarVsInfo ShallowCopy()
		{
			return (PGuildWarVsInfo)base.MemberwiseClone();
		}

		public PGuildWarVsInfo DeepCopy()
		{
			MemoryStream memoryStream = new MemoryStream();
			this.write(memoryStream);
			memoryStream.Position = 0L;
			PGuildWarVsInfo pGuildWarVsInfo = new PGuildWarVsInfo();
			pGuildWarVsInfo.read(memoryStream);
			return pGuildWarVsInfo;
		}
	}
}
