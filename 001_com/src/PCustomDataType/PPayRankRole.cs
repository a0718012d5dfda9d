/*
 * Serializes one ranked entry of PPayRankActivity: rank, payDiam, id, lvl, job, name and serverId,
 * then a count-prefixed reward list, addMin, and a second count-prefixed addReward list, all via
 * proto_util. Both lists use PGoodsSimple.readLoop and writeLoop, so each carries its own 16-bit
 * count in front.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayRankRole : BaseProto
	{
		public byte rank;
		public ulong payDiam;
		public ulong id;
		public ushort lvl;
		public byte job;
		public string name;
		public ushort serverId;
		public List<PCustomDataType.PGoodsSimple> reward;
		public uint addMin;
		public List<PCustomDataType.PGoodsSimple> addReward;

		public PPayRankRole() 
		{
			// Both lists are created empty because the nested readLoop calls append to them
			// instead of replacing them.
			this.name = string.Empty;
			this.reward = new List<PCustomDataType.PGoodsSimple>();
			this.addReward = new List<PCustomDataType.PGoodsSimple>();
		}

		public void read(MemoryStream msdata) 
		{
			rank = proto_util.readUByte(msdata);
			payDiam = proto_util.readULong(msdata);
			id = proto_util.readULong(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			serverId = proto_util.readUShort(msdata);
			// reward is read before addMin and addReward after it; swapping either list with
			// addMin here without doing the same in write would shift every later field.
			PCustomDataType.PGoodsSimple.readLoop(msdata, reward);
			addMin = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, addReward);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUByte(msdata, rank);
			proto_util.writeULong(msdata, payDiam);
			proto_util.writeULong(msdata, id);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, serverId);
			PCustomDataType.PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, addMin);
			PCustomDataType.PGoodsSimple.writeLoop(msdata, addReward);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayRankRole> p) 
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayRankRole v = new PCustomDataType.PPayRankRole();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayRankRole> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPayRankRole ShallowCopy()
		{
			return (PPayRankRole) this.MemberwiseClone();
		}
	   
		public PPayRankRole DeepCopy()
		{
			// The stream is local and only lives for this copy; the position reset lets read start
			// from the first byte.
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPayRankRole();
			newdata.read(input);
			return newdata;
		}
	}
}
