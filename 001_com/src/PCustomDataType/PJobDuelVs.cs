/*
 * Encodes a matchup entry: type, index and roleId as single unsigned bytes, then name, serverId as
 * an unsigned short and a state byte, mirrored between read and write.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PJobDuelVs : BaseProto
	{
		public byte type;
		public byte index;
		/// <summary>
		/// roleId is a single byte here and goes through the one-byte helpers on both read and
		/// write.
		/// </summary>
		public byte roleId;
		public string name;
		public ushort serverId;
		public byte state;

		public PJobDuelVs()
		{
			name = string.Empty;
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			index = proto_util.readUByte(msdata);
			roleId = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			serverId = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, index);
			proto_util.writeUByte(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, serverId);
			proto_util.writeUByte(msdata, state);
		}

		/// <summary>
		/// Records are read one after another from the current stream position, so each must be
		/// fully consumed before the next begins.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PJobDuelVs> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PJobDuelVs v = new PJobDuelVs();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PJobDuelVs> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PJobDuelVs n in p)
				n.write(msdata);
		}

		public PJobDuelVs ShallowCopy()
		{
			return (PJobDuelVs)MemberwiseClone();
		}

		/// <summary>
		/// Allocates a new stream per call and reads from position 0 after the write.
		/// </summary>
		public PJobDuelVs DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PJobDuelVs msd = new PJobDuelVs();
			msd.read(ms);
			return msd;
		}
	}
}
