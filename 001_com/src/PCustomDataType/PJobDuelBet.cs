/*
 * Encodes a bet entry as two unsigned bytes, type and index, followed by betTimes as an unsigned
 * short, using proto_util for each field in turn.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PJobDuelBet : BaseProto
	{
		public byte type;
		public byte index;
		public ushort betTimes;

		public PJobDuelBet()
		{
		}

		/// <summary>
		/// Field order here mirrors write; with no length prefix per record, the stream position
		/// after this call is where the next record starts.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			index = proto_util.readUByte(msdata);
			betTimes = proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, index);
			proto_util.writeUShort(msdata, betTimes);
		}

		public static void readLoop(MemoryStream msdata, List<PJobDuelBet> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PJobDuelBet v = new PJobDuelBet();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PJobDuelBet> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PJobDuelBet n in p)
				n.write(msdata);
		}

		public PJobDuelBet ShallowCopy()
		{
			return (PJobDuelBet)MemberwiseClone();
		}

		/// <summary>
		/// A round trip through write and read gives a copy equal field by field.
		/// </summary>
		public PJobDuelBet DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PJobDuelBet msd = new PJobDuelBet();
			msd.read(ms);
			return msd;
		}
	}
}
