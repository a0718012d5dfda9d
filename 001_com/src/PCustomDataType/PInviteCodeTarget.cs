/*
 * Carries one record of three unsigned 32-bit values, targetId, n and sum, plus a one-byte state,
 * serialized in that fixed order; read must consume fields in exactly the order write emits them
 * or every later field shifts.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PInviteCodeTarget : BaseProto
	{
		public uint targetId;
		public uint n;
		public uint sum;
		public byte state;

		public PInviteCodeTarget()
		{
		}

		public void read(MemoryStream msdata)
		{
			targetId = proto_util.readUInt(msdata);
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, targetId);
			proto_util.writeUInt(msdata, n);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUByte(msdata, state);
		}

		public static void readLoop(MemoryStream msdata, List<PInviteCodeTarget> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PInviteCodeTarget v = new PInviteCodeTarget();
				v.read(msdata);
				p.Add(v);
			}
		}

		/// <summary>
		/// Writes p.Count as a short ahead of the records, so readLoop on the other side knows how
		/// many to read.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PInviteCodeTarget> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PInviteCodeTarget n in p)
				n.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone copies all four value fields, so this copy is already independent of the
		/// original.
		/// </summary>
		public PInviteCodeTarget ShallowCopy()
		{
			return (PInviteCodeTarget)MemberwiseClone();
		}

		public PInviteCodeTarget DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PInviteCodeTarget msd = new PInviteCodeTarget();
			msd.read(ms);
			return msd;
		}
	}
}
