/*
 * Serializes a three-field record, a uint id, a byte state and a uint refreshTime, in that fixed
 * order through proto_util. readLoop and writeLoop carry lists as a short count followed by the
 * records. DeepCopy builds an independent copy by writing to a stream, rewinding it and reading it
 * back.
 */
#pragma warning disable 414, 168

namespace PCustomDataType
{
	using System.IO;
	using System;
	using System.Collections.Generic;
	using Proto;
	using XLua;

	[System.Serializable]
	public class PCrossBoss : Proto.BaseProto
	{
		public uint id;
		public byte state;
		public uint refreshTime;

		public PCrossBoss()
		{
		}

		public void read(MemoryStream msdata)
		{
			{
				{
					id = proto_util.readUInt(msdata);
					state = proto_util.readUByte(msdata);
					refreshTime = proto_util.readUInt(msdata);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUInt(msdata, id);
					proto_util.writeUByte(msdata, state);
					proto_util.writeUInt(msdata, refreshTime);
				}
			}
		}

		public static void readLoop(MemoryStream msdata, List<PCrossBoss> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PCrossBoss();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		/// <summary>
		/// The count is written as p.Count cast to short, the same width that readLoop reads back.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PCrossBoss> p)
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

		public PCrossBoss ShallowCopy()
		{
			{
				{
					return (PCrossBoss)this.MemberwiseClone();
				}
			}
		}

		public PCrossBoss DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					tmp.Position = 0;

					var copy = new PCrossBoss();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
