/*
 * Serializes a three-field record, a uint id, a byte pos and a uint rewardNum, in that fixed
 * order. It has count-prefixed list helpers and a DeepCopy that writes the record and reads it
 * back through a temporary stream.
 */
namespace PCustomDataType
{
	using System.IO;
	using System;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	[System.Serializable]
	public class PCostReturnUpdate : Proto.BaseProto
	{
		public uint id;
		public byte pos;
		public uint rewardNum;

		public PCostReturnUpdate()
		{
		}

		public void read(MemoryStream msdata)
		{
			{
				{
					id = proto_util.readUInt(msdata);
					pos = proto_util.readUByte(msdata);
					rewardNum = proto_util.readUInt(msdata);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUInt(msdata, id);
					proto_util.writeUByte(msdata, pos);
					proto_util.writeUInt(msdata, rewardNum);
				}
			}
		}

		/// <summary>
		/// Each record read is added to the end of p, so the order in the caller's list follows the
		/// order in the stream.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PCostReturnUpdate> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PCostReturnUpdate();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PCostReturnUpdate> p)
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

		public PCostReturnUpdate ShallowCopy()
		{
			{
				{
					return (PCostReturnUpdate)this.MemberwiseClone();
				}
			}
		}

		public PCostReturnUpdate DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					// Without rewinding, read would begin at the end of what write produced.
					tmp.Position = 0;

					var copy = new PCostReturnUpdate();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
