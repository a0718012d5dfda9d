/*
 * Serializes one ranking row: a rank byte, a 64-bit roleId, a name string, serverId, a vip byte
 * and a 32-bit score, in that order, with list helpers that prefix a short count and two copy
 * methods.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PJobDuelRank : BaseProto
	{
		public byte rank;
		public ulong roleId;
		public string name;
		public ushort serverId;
		public byte vip;
		public uint score;

		/// <summary>
		/// name starts empty rather than null, so a fresh row holds a string before read replaces
		/// it.
		/// </summary>
		public PJobDuelRank()
		{
			name = string.Empty;
		}

		public void read(MemoryStream msdata)
		{
			rank = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			serverId = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			score = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, rank);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, serverId);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, score);
		}

		public static void readLoop(MemoryStream msdata, List<PJobDuelRank> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PJobDuelRank v = new PJobDuelRank();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PJobDuelRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PJobDuelRank n in p)
				n.write(msdata);
		}

		/// <summary>
		/// The name string is shared with the original, but strings are immutable, so reassigning a
		/// field on either row leaves the other untouched.
		/// </summary>
		public PJobDuelRank ShallowCopy()
		{
			return (PJobDuelRank)MemberwiseClone();
		}

		public PJobDuelRank DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PJobDuelRank msd = new PJobDuelRank();
			msd.read(ms);
			return msd;
		}
	}
}
