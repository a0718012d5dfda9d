/*
 * Serializes a record of a string, a uint and a byte to and from a MemoryStream through
 * proto_util, with read and write sharing one field order. The list helpers put a short element
 * count first, and DeepCopy copies by a write-then-read round trip.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PSurpriseChestLog:Proto.BaseProto
	{
		public string  name;
		public uint goodsId;
		public byte min;

		public PSurpriseChestLog()
		{
			// Starts name as an empty string rather than null, so a new instance already holds a
			// string for write.
			name = String.Empty;
		}

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
			goodsId = proto_util.readUInt(msdata);
			min = proto_util.readUByte(msdata);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUByte(msdata, min);

		}
		public static void readLoop(MemoryStream msdata, List<PSurpriseChestLog> p)
		{
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PSurpriseChestLog v = new PSurpriseChestLog();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSurpriseChestLog> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PSurpriseChestLog i in p)
			{
				i.write(msdata);
			}
		}
		
		public PSurpriseChestLog ShallowCopy()
		{
			// Copies the field values; the copy refers to the same name string instance as the
			// original.
			return (PSurpriseChestLog)this.MemberwiseClone();
		}
		
		public PSurpriseChestLog DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			tmp.Position = 0;

			PSurpriseChestLog ret = new PSurpriseChestLog();
			ret.read(tmp);

			return ret;
		}
	}
}
