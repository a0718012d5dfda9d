/*
 * Encodes and decodes one tree level row: four numeric fields, then two reward lists of key-value
 * pairs, each behind its own count. Lists of rows go behind a signed 16-bit count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	/// <summary>
	/// Tree level config. Both reward lists follow the fixed fields, lvlReward first, and that
	/// order must match between read and write.
	/// </summary>
	[System.Serializable]
	public class PGodtreeLvl : BaseProto 
	{
		// 等级
		public Byte lvl;
		// 升级所需经验
		public UInt16 cost;
		// 每次浇水获得的经验
		public UInt16 expOnce;
		// 升到这级需要的经验总和
		public UInt32 expSum;
		// 升级奖励
		public List<PKeyValue> lvlReward;
		// 浇水奖励
		public List<PKeyValue> waterReward;

		/// <summary>
		/// Both lists are created here so read can append into them and write never meets null.
		/// </summary>
		public PGodtreeLvl()
		{
			lvlReward = new List<PKeyValue>();
			waterReward = new List<PKeyValue>();
		}

		public void read(MemoryStream msdata)
		{
			lvl = proto_util.readUByte(msdata);
			cost = proto_util.readUShort(msdata);
			expOnce = proto_util.readUShort(msdata);
			expSum = proto_util.readUInt(msdata);
			// Each readLoop appends, so calling read twice on one instance doubles the rewards
			// rather than replacing them.
			PKeyValue.readLoop(msdata,lvlReward);
			PKeyValue.readLoop(msdata,waterReward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,lvl);
			proto_util.writeUShort(msdata,cost);
			proto_util.writeUShort(msdata,expOnce);
			proto_util.writeUInt(msdata,expSum);
			PKeyValue.writeLoop(msdata,lvlReward);
			PKeyValue.writeLoop(msdata,waterReward);
		}

		public static void readLoop(MemoryStream msdata, List<PGodtreeLvl> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGodtreeLvl lEach = new PGodtreeLvl();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGodtreeLvl> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGodtreeLvl eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		/// <summary>
		/// The clone shares lvlReward and waterReward with the source, so editing one copy's
		/// rewards changes the other's.
		/// </summary>
		public PGodtreeLvl ShallowCopy()
		{
			return (PGodtreeLvl)this.MemberwiseClone();
		}

		/// <summary>
		/// Unlike ShallowCopy, the round trip through the stream gives the copy its own reward
		/// lists, filled by read.
		/// </summary>
		public PGodtreeLvl DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			tempStream.Position = 0;
			PGodtreeLvl retval = new PGodtreeLvl();
			retval.read(tempStream);
			return retval;
		}
	}
}
