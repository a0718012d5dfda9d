/*
 * Serializes a small record of three byte fields, type, lvl and n, in that fixed order, and reads
 * them back in the same order. readLoop and writeLoop handle count-prefixed lists, and DeepCopy
 * clones a record by writing it and reading it back.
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
	public class PContract : Proto.BaseProto
	{
		public byte type;
		public byte lvl;
		public byte n;

		public PContract()
		{
		}

		public void read(MemoryStream msdata)
		{
			{
				{
					type = proto_util.readUByte(msdata);
					lvl = proto_util.readUByte(msdata);
					n = proto_util.readUByte(msdata);
				}
			}
		}

		public void write(MemoryStream msdata)
		{
			{
				{
					proto_util.writeUByte(msdata, type);
					proto_util.writeUByte(msdata, lvl);
					proto_util.writeUByte(msdata, n);
				}
			}
		}

		/// <summary>
		/// A short count precedes the records; each record read is appended to p, so an existing
		/// list keeps its earlier items.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PContract> p)
		{
			{
				{
					int len = proto_util.readShort(msdata);
					for (int i = 0; i < len; i++)
					{
						var val = new PContract();
						val.read(msdata);
						p.Add(val);
					}
				}
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PContract> p)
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

		public PContract ShallowCopy()
		{
			{
				{
					return (PContract)this.MemberwiseClone();
				}
			}
		}

		public PContract DeepCopy()
		{
			{
				{
					var tmp = new MemoryStream();
					this.write(tmp);
					// Rewinding is required because write leaves the position at the end of the
					// stream.
					tmp.Position = 0;

					var copy = new PContract();
					copy.read(tmp);

					return copy;
				}
			}
		}
	}
}
