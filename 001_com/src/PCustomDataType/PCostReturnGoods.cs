/*
 * Serializes one entry of six fields, a byte pos followed by five uint values, in a fixed order;
 * it is the element type nested inside PCostReturnGift's list. read and write must keep the same
 * field order, because only the values are written. The list helpers prefix a short count, and
 * DeepCopy clones an entry through a temporary stream.
 */
namespace PCustomDataType
{
	using System.IO;
	using System;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	[System.Serializable]
	public class PCostReturnGoods : Proto.BaseProto
	{
		public byte pos;
		public uint costId;
		public uint costNum;
		public uint returnId;
		public uint returnNum;
		public uint rewardNum;

		public PCostReturnGoods()
		{
		}

		public void read(MemoryStream msdata)
		{
			{
				{
					pos = proto_util.readUByte(msdata);
					costId = proto_util.readUInt(msdata);
					costNum = proto_util.readUInt(msdata);
					returnId = proto_util.readUInt(msdata);
					returnNum = proto_util.readUInt(msdata);
					rewardNum = proto_util.readUInt(msdata);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUByte(msdata, pos);
					proto_util.writeUInt(msdata, costId);
					proto_util.writeUInt(msdata, costNum);
					proto_util.writeUInt(msdata, returnId);
					proto_util.writeUInt(msdata, returnNum);
					proto_util.writeUInt(msdata, rewardNum);
				}
			}
		}

		/// <summary>
		/// Appends to p after reading a short count; a count of zero or less leaves p untouched.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PCostReturnGoods> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PCostReturnGoods();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCostReturnGoods> p)
		{
			{
				{
					proto_util.writeShort(msdata, (short)p.Count);
					foreach (var i in p)
					{
						i.write(msdata);
					}
				}
			}
		}

		/// <summary>
		/// All fields are value types, so this clone shares nothing mutable with the original.
		/// </summary>
		public PCostReturnGoods ShallowCopy()
		{
			{
				{
					return (PCostReturnGoods)this.MemberwiseClone();
				}
			}
		}

		public PCostReturnGoods DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					tmp.Position = 0;

					var copy = new PCostReturnGoods();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
