/*
 * Reads and writes a ranking activity record through proto_util: id, type, myDiam, name, the start
 * and end times, desc and minPay, followed last by a count-prefixed list of PPayRankRole records.
 * Because the list comes last, the record ends where the final role record ends, and read must
 * follow write's order exactly.
 */
using System;
using Proto;
using System.Collections.Generic;
using System.IO;
using XLua;

namespace PCustomDataType
{
	[Serializable]
	public class PPayRankActivity : BaseProto
	{
		public uint id;
		public byte type;
		public ulong myDiam;
		public string name;
		public uint startTime;
		public uint endTime;
		public string desc;
		public uint minPay;
		public List<PCustomDataType.PPayRankRole> list;

		public PPayRankActivity() 
		{
			this.name = string.Empty;
			this.desc = string.Empty;
			// name and desc start empty rather than null, and list starts empty so
			// PPayRankRole.readLoop can append to it.
			this.list = new List<PCustomDataType.PPayRankRole>();
		}

		public void read(MemoryStream msdata) 
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			myDiam = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			desc = proto_util.readString(msdata);
			minPay = proto_util.readUInt(msdata);
			PCustomDataType.PPayRankRole.readLoop(msdata, list);
		}

		public void write(MemoryStream msdata) 
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, myDiam);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeString(msdata, desc);
			proto_util.writeUInt(msdata, minPay);
			PCustomDataType.PPayRankRole.writeLoop(msdata, list);
		}
		public static void readLoop(MemoryStream msdata, List<PCustomDataType.PPayRankActivity> p) 
		{
			int count = proto_util.readShort(msdata);
			for (int i = 0; i < count; i++)
			{
				PCustomDataType.PPayRankActivity v = new PCustomDataType.PPayRankActivity();
				// Each role is read fully, including its two reward lists, before the next one
				// starts.
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCustomDataType.PPayRankActivity> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			for (int i = 0; i < p.Count; i++)
			{
				p[i].write(msdata);
			}
		}
		public PPayRankActivity ShallowCopy()
		{
			return (PPayRankActivity) this.MemberwiseClone();
		}
	   
		/// <summary>
		/// The copy gets new PPayRankRole objects, unlike ShallowCopy, whose result shares the list
		/// with this instance.
		/// </summary>
		public PPayRankActivity DeepCopy()
		{
			var input = new MemoryStream();
			write(input);
			input.Position = 0;
			var newdata = new PPayRankActivity();
			newdata.read(input);
			return newdata;
		}
	}
}
