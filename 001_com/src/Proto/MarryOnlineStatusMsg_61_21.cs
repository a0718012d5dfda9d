/*
 * Decodes a byte loveState, an unsigned long loveId, a string loveName and a byte status, in that
 * order.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryOnlineStatusMsg_61_21 : BaseProto
	{
		public byte loveState;
		public ulong loveId;
		public string loveName;
		public byte status;


		public MarryOnlineStatusMsg_61_21()
		{
			// Starts as empty rather than null, so loveName can be used before read fills it.
			loveName = string.Empty;
		}

		public static int getCode()
                {
                    return 0x3D15;
                }

		public void read(MemoryStream msdata)
		{
			
			loveState = proto_util.readUByte(msdata);
			loveId = proto_util.readULong(msdata);
			// The string sits between loveId and status, so status can only be reached after
			// readString has consumed the name.
			loveName = proto_util.readString(msdata);
			status = proto_util.readUByte(msdata);
		}
	}
}
