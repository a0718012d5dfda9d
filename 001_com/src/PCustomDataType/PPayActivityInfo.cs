/*
 * Reads and writes an activity record through proto_util in one fixed field order, with its
 * PPayData entries nested as a count-prefixed list between desc and mergeGroup. read must consume
 * fields in exactly the order write emits them, or every later field is misaligned. readLoop and
 * writeLoop wrap many records in a 16-bit count, and DeepCopy round-trips the record through a
 * fresh MemoryStream.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayActivityInfo : BaseProto
	{
		public uint id;
		public byte type;
		public ulong value;
		public uint startTime;
		public uint endTime;
		public string tag;
		public string desc;
		public List<PCustomDataType.PPayData> data;
		public byte mergeGroup;
		public bool isAllPayWay;

		public PPayActivityInfo() 
		{
			this.tag = string.Empty;
			this.desc = string.Empty;
			// The list must exist before read, since PPayData.readLoop calls Add on it; it is
			// appended to, so reading into a used instance keeps the old entries first.
			this.data = new List<PCustomDataType.PPayData>();
		}

		public void read(MemoryStream msdata) 
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			value = proto_util.readULong(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			tag = proto_util.readString(msdata);
			desc = proto_util.readString(msdata);
			PCustomDataType.PPayData.readLoop(msdata, data);
			mergeGroup = proto_util.readUByte(msdata);
			isAllPayWay = proto_util.readBool(msdata);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, value);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeString(msdata, tag);
			proto_util.writeString(msdata, desc);
			PCustomDataType.PPayData.writeLoop(msdata, data);
			proto_util.writeUByte(msdata, mergeGroup);
			proto_util.writeBool(msdata, isAllPayWay);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayActivityInfo> p) 
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayActivityInfo v = new PCustomDataType.PPayActivityInfo();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayActivityInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		/// <summary>
		/// MemberwiseClone shares the data list between copy and original, so adding to one list
		/// shows in both.
		/// </summary>
		public PPayActivityInfo ShallowCopy()
		{
			return (PPayActivityInfo) this.MemberwiseClone();
		}
	   
		public PPayActivityInfo DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPayActivityInfo();
			newdata.read(input);
			return newdata;
		}
	}
}
