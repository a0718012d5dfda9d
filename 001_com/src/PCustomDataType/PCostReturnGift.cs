/*
 * Serializes a record holding an id, two strings, two uint time fields and a nested list of
 * PCostReturnGoods, in that order, through proto_util. The nested list is written with
 * PCostReturnGoods.writeLoop and read back with its readLoop, so the goods records come last in
 * each gift record. DeepCopy clones a record by writing it to a stream and reading it back.
 */
namespace PCustomDataType
{
	using System.IO;
	using System;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	[System.Serializable]
	public class PCostReturnGift : Proto.BaseProto
	{
		public uint id;
		public string tag;
		public string desc;
		public uint startTime;
		public uint endTime;
		public List<PCostReturnGoods> list;

		/// <summary>
		/// list must exist before read, because PCostReturnGoods.readLoop appends into it.
		/// </summary>
		public PCostReturnGift()
		{
			this.tag = string.Empty;
			this.desc = string.Empty;
			this.list = new List<PCostReturnGoods>();
		}

		public void read(MemoryStream msdata)
		{
			{
				{
					id = proto_util.readUInt(msdata);
					tag = proto_util.readString(msdata);
					desc = proto_util.readString(msdata);
					startTime = proto_util.readUInt(msdata);
					endTime = proto_util.readUInt(msdata);
					PCostReturnGoods.readLoop(msdata, list);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUInt(msdata, id);
					proto_util.writeString(msdata, tag);
					proto_util.writeString(msdata, desc);
					proto_util.writeUInt(msdata, startTime);
					proto_util.writeUInt(msdata, endTime);
					PCostReturnGoods.writeLoop(msdata, list);
				}
			}
		}

		public static void readLoop(MemoryStream msdata, List<PCostReturnGift> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PCostReturnGift();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCostReturnGift> p)
		{
			{
				{
					// For a gift list of two items, this writes the count 2, then each gift
					// followed by its own count-prefixed goods list.
					proto_util.writeShort(msdata, (short)p.Count);
					foreach (var i in p)
					{
						i.write(msdata);
					}
				}
			}
		}

		public PCostReturnGift ShallowCopy()
		{
			{
				{
					return (PCostReturnGift)this.MemberwiseClone();
				}
			}
		}

		public PCostReturnGift DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					tmp.Position = 0;

					var copy = new PCostReturnGift();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
