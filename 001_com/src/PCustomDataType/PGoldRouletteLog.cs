/*
 * Encodes and decodes one roulette log entry: role name, then goods id, multi and num. Lists of
 * entries go behind a signed 16-bit count, and the class offers shallow and stream-based deep
 * copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	/// <summary>
	/// One roulette log entry.
	/// </summary>
	[System.Serializable]
	public class PGoldRouletteLog : BaseProto 
	{
		// 幸运者的名字
		public string roleName;
		// 物品id
		public UInt32 goodsId;
		// 倍数
		public UInt32 multi;
		// 数量
		public UInt32 num;

		public PGoldRouletteLog()
		{
			// Starts as an empty string so write has a string to send before any read.
			roleName = string.Empty;
		}

		/// <summary>
		/// The string comes first, so every later field depends on readString consuming exactly
		/// what writeString produced.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			roleName = proto_util.readString(msdata);
			goodsId = proto_util.readUInt(msdata);
			multi = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata,roleName);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUInt(msdata,multi);
			proto_util.writeUInt(msdata,num);
		}

		public static void readLoop(MemoryStream msdata, List<PGoldRouletteLog> p)
		{
			// A count of 0 reads nothing further; entries are appended after whatever p already
			// holds.
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGoldRouletteLog lEach = new PGoldRouletteLog();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoldRouletteLog> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGoldRouletteLog eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGoldRouletteLog ShallowCopy()
		{
			return (PGoldRouletteLog)this.MemberwiseClone();
		}

		/// <summary>
		/// Rewinding to 0 after write is what lets read see the fields; the copy gets its own
		/// roleName reference, read from the stream.
		/// </summary>
		public PGoldRouletteLog DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGoldRouletteLog retval = new PGoldRouletteLog();
			retval.read(tempStream);
			return retval;
		}
	}
}
