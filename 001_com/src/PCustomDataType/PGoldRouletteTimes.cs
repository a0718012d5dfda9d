/*
 * Encodes and decodes the counters for one roulette id: a uint id followed by three unsigned
 * 16-bit counts. Lists of them go behind a signed 16-bit count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	/// <summary>
	/// Counters for one roulette id. The same fixed-order rule applies to read and write.
	/// </summary>
	[System.Serializable]
	public class PGoldRouletteTimes : BaseProto 
	{
		// 轮盘id
		public UInt32 id;
		// 免费次数
		public UInt16 freeTimes;
		// 首次抽奖次数
		public UInt16 firstTimes;
		// 抽奖次数
		public UInt16 times;

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			// freeTimes, firstTimes and times are ushorts, so each holds 0 to 65535.
			freeTimes = proto_util.readUShort(msdata);
			firstTimes = proto_util.readUShort(msdata);
			times = proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUShort(msdata,freeTimes);
			proto_util.writeUShort(msdata,firstTimes);
			proto_util.writeUShort(msdata,times);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRouletteTimes> p)
		{
			// Reads as many records as the prefix says and appends them; zero or a negative value
			// adds none.
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRouletteTimes lEach = new PGoldRouletteTimes();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRouletteTimes> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRouletteTimes eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		/// <summary>
		/// All fields are values, so this clone is already independent of the source.
		/// </summary>
		public PGoldRouletteTimes ShallowCopy()
		{
			return (PGoldRouletteTimes)this.MemberwiseClone();
		}

		/// <summary>
		/// Write, rewind to 0, read: the same fields come back in a new instance.
		/// </summary>
		public PGoldRouletteTimes DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRouletteTimes retval = new PGoldRouletteTimes();
			retval.read(tempStream);
			return retval;
		}
	}
}
