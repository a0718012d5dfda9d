/*
 * Decodes a list of PMapRole entries followed by a single byte, pos.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryCruiseInfoMsg_61_48 : BaseProto
	{
		public List<PCustomDataType.PMapRole> roles;
		public byte pos;

		public MarryCruiseInfoMsg_61_48()
		{
			// Allocated here because readLoop is handed this list to fill.
			roles = new List<PCustomDataType.PMapRole>();
		}

		public static int getCode()
                {
                    return 0x3D30;
                }

		public void read(MemoryStream msdata)
		{
			
			PCustomDataType.PMapRole.readLoop(msdata, roles);
			// Read after the list, so pos comes from the bytes left once readLoop is done.
			pos = proto_util.readUByte(msdata);
		}
	}
}
