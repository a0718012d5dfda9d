/*
 * Pairs an unsigned key with a string value and serializes them key first, with a
 * short-count-prefixed list form and shallow and deep copies.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PKeyString : BaseProto
	{
		public uint key;
		public string val;

		/// <summary>
		/// val starts empty rather than null until read or a caller assigns it.
		/// </summary>
		public PKeyString()
		{
			val = string.Empty;
		}

		public void read(MemoryStream msdata)
		{
			key = proto_util.readUInt(msdata);
			val = proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeString(msdata, val);
		}

		public static void readLoop(MemoryStream msdata, List<PKeyString> p)
		{
			int size = proto_util.readShort(msdata);

			for(int i = 0; i < size; ++i)
			{
				PKeyString v = new PKeyString();
				v.read(msdata);
				p.Add(v);
			}
		}

		/// <summary>
		/// Each element writes its key then its string, so the list is laid out as count, key, val,
		/// key, val and so on.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PKeyString> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyString n in p)
				n.write(msdata);
		}

		public PKeyString ShallowCopy()
		{
			return (PKeyString)MemberwiseClone();
		}

		public PKeyString DeepCopy()
		{
			MemoryStream ms = new MemoryStream();
			this.write(ms);
			ms.Position = 0;
			PKeyString msd = new PKeyString();
			msd.read(ms);
			return msd;
		}
	}
}
