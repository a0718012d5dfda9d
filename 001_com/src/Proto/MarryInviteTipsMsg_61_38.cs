/*
 * Decodes a roomId and then two parallel records, a and b, each given as an id, a job byte, a
 * level and a name.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInviteTipsMsg_61_38 : BaseProto
	{
		public ushort roomId;
		public ulong aId;
		public byte aJob;
		public ushort aLvl;
		public string aName;
		public ulong bId;
		public byte bJob;
		public ushort bLvl;
		public string bName;


		public MarryInviteTipsMsg_61_38()
		{
			// Names start empty rather than null, so they can be used even before read runs.
			aName = string.Empty;
			bName = string.Empty;
		}

		public static int getCode()
                {
                    return 0x3D26;
                }

		public void read(MemoryStream msdata)
		{
			
			roomId = proto_util.readUShort(msdata);
			// All fields for a are read before any field for b; each record is a ulong id, a byte
			// job, a ushort level, then a string name.
			aId = proto_util.readULong(msdata);
			aJob = proto_util.readUByte(msdata);
			aLvl = proto_util.readUShort(msdata);
			aName = proto_util.readString(msdata);
			bId = proto_util.readULong(msdata);
			bJob = proto_util.readUByte(msdata);
			bLvl = proto_util.readUShort(msdata);
			bName = proto_util.readString(msdata);
		}
	}
}
