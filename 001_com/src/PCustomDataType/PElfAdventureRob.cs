// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PElfAdventureRob : BaseProto
	{
		public ulong roleId;
		public byte id;
		public string name;
		public byte job;
		public string customIcon;
		public uint fightPoint;
		public List<PKeyValue> reward;
		public byte beRob;
		/// <summary>
		/// Both strings start empty and the reward list is created here, so a new object has no
		/// null members and read can append rewards into the existing list.
		/// </summary>
		public PElfAdventureRob()
		{
			this.name = string.Empty;
			this.customIcon = string.Empty;
			this.reward = new List<PKeyValue>();
		}
		/// <summary>
		/// The order must match write: roleId, id, name, job, customIcon, fightPoint, the reward
		/// list, then beRob. Rewards are appended, so reading into a used object keeps its older
		/// rewards.
		/// </summary>
		public void read(MemoryStream msdata){
			this.roleId = proto_util.readULong(msdata);
			this.id = proto_util.readUByte(msdata);
			this.name = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, reward);
			this.beRob = proto_util.readUByte(msdata);
		}
		public void write(MemoryStream msdata){
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUByte(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUInt(msdata, fightPoint);
			PKeyValue.writeLoop(msdata, reward);
			proto_util.writeUByte(msdata, beRob);
		}
		public static void readLoop(MemoryStream msdata, List<PElfAdventureRob> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PElfAdventureRob proto;
				proto = new PElfAdventureRob();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		/// <summary>
		/// The count is written as a short, so p must hold at most 32767 entries for readLoop to
		/// get the same count back.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PElfAdventureRob> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		/// <summary>
		/// MemberwiseClone shares the reward list with the original, so adding a reward to either
		/// shows in both; DeepCopy avoids that.
		/// </summary>
		public PElfAdventureRob ShallowCopy()
		{
			return (PElfAdventureRob)this.MemberwiseClone();
		}
		public PElfAdventureRob DeepCopy()
		{
			MemoryStream stream;
			PElfAdventureRob other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PElfAdventureRob();
			other.read(stream);
			return other;
		}
	}
}
