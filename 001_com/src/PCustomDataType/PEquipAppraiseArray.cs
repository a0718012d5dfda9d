// generate code
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	// 重铸的装备属性信息
	[System.Serializable]
	public class PEquipAppraiseArray : BaseProto
	{
		public List<PEquipAppraise> list;
		public PEquipAppraiseArray()
		{
			this.list = new List<PEquipAppraise>();
		}
		/// <summary>
		/// The whole record is one nested list, so on the wire it is just
		/// PEquipAppraise.writeLoop's output, and reading appends to list.
		/// </summary>
		public void read(MemoryStream msdata){
			PEquipAppraise.readLoop(msdata, list);
		}
		public void write(MemoryStream msdata){
			PEquipAppraise.writeLoop(msdata, list);
		}
		/// <summary>
		/// Reads a list of lists: a short count of arrays, then each array's own appraise list. For
		/// example, a count of 2 is followed by two inner lists, each with its own short count and
		/// entries.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipAppraiseArray> p)
		{
			int len;
			len = (int)proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PEquipAppraiseArray proto;
				proto = new PEquipAppraiseArray();
				proto.read(msdata);
				p.Add(proto);
			}
		}
		public static void writeLoop(MemoryStream msdata, List<PEquipAppraiseArray> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var proto in p)
			{
				proto.write(msdata);
			}
		}
		/// <summary>
		/// The clone shares list with the original, so edits to its appraisals show in both.
		/// </summary>
		public PEquipAppraiseArray ShallowCopy()
		{
			return (PEquipAppraiseArray)this.MemberwiseClone();
		}
		public PEquipAppraiseArray DeepCopy()
		{
			MemoryStream stream;
			PEquipAppraiseArray other;
			stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			other = new PEquipAppraiseArray();
			other.read(stream);
			return other;
		}
	}
}
