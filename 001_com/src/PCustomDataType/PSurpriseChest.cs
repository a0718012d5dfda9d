/*
 * Serializes a record of two byte fields and two uint fields to and from a MemoryStream through
 * proto_util, with read and write keeping one fixed field order. A list is written as a short
 * count followed by each element, and DeepCopy makes its copy by writing the record out and
 * reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType{
	[System.Serializable]
	public class PSurpriseChest:Proto.BaseProto
	{
		public byte pos;
		public byte isOpen;
		public uint goodsId;
		public uint time;

		public PSurpriseChest()
		{
		}

		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			isOpen = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);

		}
		
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, isOpen);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, time);

		}
		public static void readLoop(MemoryStream msdata, List<PSurpriseChest> p)
		{
			// Appends to p without clearing it first; a count of zero or less reads no elements.
			int len = proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PSurpriseChest v = new PSurpriseChest();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PSurpriseChest> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(PSurpriseChest i in p)
			{
				i.write(msdata);
			}
		}
		
		public PSurpriseChest ShallowCopy()
		{
			return (PSurpriseChest)this.MemberwiseClone();
		}
		
		public PSurpriseChest DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			write(tmp);
			// Rewinds the stream so read starts at the first written byte rather than at the end
			// of the stream.
			tmp.Position = 0;

			PSurpriseChest ret = new PSurpriseChest();
			ret.read(tmp);

			return ret;
		}
	}
}
