/*
 * Decodes a list of PMarryPray entries from a stream by handing the list to PMarryPray.readLoop.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryApplyListMsg_61_18 : BaseProto
	{
		public List<PCustomDataType.PMarryPray> list;


		public MarryApplyListMsg_61_18()
		{
			// Created up front so readLoop always has a non-null list to fill.
			list = new List<PCustomDataType.PMarryPray>();
		}

		public static int getCode()
                {
                    return 0x3D12;
                }

		public void read(MemoryStream msdata)
		{
			
			PCustomDataType.PMarryPray.readLoop(msdata, list);
		}
	}
}
