/*
 * Encodes and decodes one price block of three unsigned 32-bit values, basePrice, delta and max in
 * that order, and lists of blocks behind a signed 16-bit count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	/// <summary>
	/// Price block with only value fields, so ShallowCopy already gives an independent copy.
	/// </summary>
	[System.Serializable]
	public class PGoldRoulettePrice : BaseProto 
	{
		// 基准价格
		public UInt32 basePrice;
		// 每次增加的价格
		public UInt32 delta;
		// 最高价
		public UInt32 max;

		public void read(MemoryStream msdata)
		{
			// The three uint reads follow the order of write; swapping any two would silently
			// exchange their values on the other side.
			basePrice = proto_util.readUInt(msdata);
			delta = proto_util.readUInt(msdata);
			max = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,basePrice);
			proto_util.writeUInt(msdata,delta);
			proto_util.writeUInt(msdata,max);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRoulettePrice> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRoulettePrice lEach = new PGoldRoulettePrice();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRoulettePrice> p)
		{
			// The count is cast to short, so at most 32767 blocks fit the prefix.
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRoulettePrice eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGoldRoulettePrice ShallowCopy()
		{
			return (PGoldRoulettePrice)this.MemberwiseClone();
		}

		/// <summary>
		/// Gives the same content as ShallowCopy by a write, rewind and read round trip.
		/// </summary>
		public PGoldRoulettePrice DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRoulettePrice retval = new PGoldRoulettePrice();
			retval.read(tempStream);
			return retval;
		}
	}
}
