/*
 * Moves one tree entry across a MemoryStream: five fixed-width fields, then the lvlReward byte
 * list, in the same order in read and write. DeepCopy writes to a temporary stream, rewinds it and
 * reads into a new instance, so the copy gets its own lvlReward list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType 
{
	[System.Serializable]
	public class PGodtreeInfo : BaseProto 
	{
		// 树id
		public UInt16 id;
		// 树等级
		public Byte lvl;
		// 树的经验
		public UInt32 exp;
		// 是否已经全额领取
		public Byte isFreeEmpty;
		// 免费浇水次数
		public UInt16 freeTime;
		// 已领奖励等级
		public List<Byte> lvlReward;

		public PGodtreeInfo()
		{
			// read passes this list to readLoopUByte instead of making one, so the list must exist
			// before read is called.
			lvlReward = new List<Byte>();
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			lvl = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
			isFreeEmpty = proto_util.readUByte(msdata);
			freeTime = proto_util.readUShort(msdata);
			proto_util.readLoopUByte(msdata,lvlReward);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,lvl);
			proto_util.writeUInt(msdata,exp);
			proto_util.writeUByte(msdata,isFreeEmpty);
			proto_util.writeUShort(msdata,freeTime);
			proto_util.writeLoopUByte(msdata,lvlReward);
		}

		public static void readLoop(MemoryStream msdata, List<PGodtreeInfo> p)
		{
			int count = proto_util.readShort(msdata);
			for(int i=0; i<count; ++i)
			{
				PGodtreeInfo lEach = new PGodtreeInfo();
				lEach.read(msdata);
				p.Add(lEach);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGodtreeInfo> p)
		{
			proto_util.writeShort(msdata, (Int16)p.Count);
			foreach (PGodtreeInfo eachConfig in p)
			{
				eachConfig.write(msdata);
			}
		}

		public PGodtreeInfo ShallowCopy()
		{
			// MemberwiseClone copies the list reference, so this instance and the shallow copy
			// share lvlReward.
			return (PGodtreeInfo)this.MemberwiseClone();
		}

		public PGodtreeInfo DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			write(tempStream);
			// The rewind is needed because write leaves the position at the end, where read would
			// otherwise start.
			tempStream.Position = 0;
			PGodtreeInfo retval = new PGodtreeInfo();
			retval.read(tempStream);
			return retval;
		}
	}
}
