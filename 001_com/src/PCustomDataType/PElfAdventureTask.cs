// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PElfAdventureTask : BaseProto
	{
		public byte id;
		public uint taskId;
		public uint time;
		public byte beRob;
		public byte isReward;
		public PElfAdventureTask()
		{
		}
		/// <summary>
		/// Reads id, taskId, time, beRob and isReward in the order write emits them. Reordering
		/// either side misreads every later field and every later task in a readLoop.
		/// </summary>
		public void read(MemoryStream msdata){
			this.id = proto_util.readUByte(msdata);
			this.taskId = proto_util.readUInt(msdata);
			this.time = proto_util.readUInt(msdata);
			this.beRob = proto_util.readUByte(msdata);
			this.isReward = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeUByte(msdata, id);
			proto_util.writeUInt(msdata, taskId);
			proto_util.writeUInt(msdata, time);
			proto_util.writeUByte(msdata, beRob);
			proto_util.writeUByte(msdata, isReward);
		}
		/// <summary>
		/// Appends len tasks to p after reading a short count. Each read consumes exactly the
		/// fields its write produced, which keeps the next task aligned.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PElfAdventureTask> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PElfAdventureTask proto;
				proto = new PElfAdventureTask();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PElfAdventureTask> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		/// <summary>
		/// With only value fields, this clone is already independent of the original, so it matches
		/// DeepCopy without the stream round trip.
		/// </summary>
		public PElfAdventureTask ShallowCopy()
		{
			return (PElfAdventureTask)this.MemberwiseClone();
		}
		public PElfAdventureTask DeepCopy()
		{
			MemoryStream stream;
			PElfAdventureTask other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PElfAdventureTask();
			other.read(stream);
			return other;
		}
	}
}
