/*
 * Decodes a list of unsigned long values through proto_util.readLoopULong.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryInviteListMsg_61_16
	{
		public List<ulong> list;


		public MarryInviteListMsg_61_16()
		{
			// Created up front so readLoopULong has a non-null list to fill.
			list = new List<ulong>();
		}

		public static int getCode()
                {
                    return 0x3D10;
                }

		public void read(MemoryStream msdata)
		{
			
			proto_util.readLoopULong(msdata, list);
		}
	}
}
