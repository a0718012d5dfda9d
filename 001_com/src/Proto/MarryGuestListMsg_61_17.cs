/*
 * Decodes four byte counters followed by a list of PMarryGuest entries.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryGuestListMsg_61_17 : BaseProto
	{
		public byte inviteNum;
		public byte enterNum;
		public byte loveInviteNum;
		public byte loveEnterNum;
		public List<PCustomDataType.PMarryGuest> list;


		public MarryGuestListMsg_61_17()
		{
			list = new List<PCustomDataType.PMarryGuest>();
		}

		public static int getCode()
                {
                    return 0x3D11;
                }

		public void read(MemoryStream msdata)
		{
			
			// The four counters are read one byte each, in declaration order and before the list;
			// changing this order would shift every later value.
			inviteNum = proto_util.readUByte(msdata);
			enterNum = proto_util.readUByte(msdata);
			loveInviteNum = proto_util.readUByte(msdata);
			loveEnterNum = proto_util.readUByte(msdata);
			// The guest list comes last, after all four counters.
			PCustomDataType.PMarryGuest.readLoop(msdata, list);
		}
	}
}
