/*
 * Decodes a list of PMarryPray entries into newList through PMarryPray.readLoop.
 */
using UnityEngine;
using System.Collections.Generic;using System.IO;

namespace Proto
{
	public class MarryNewApplyMsg_61_19 : BaseProto
	{
		public List<PCustomDataType.PMarryPray> newList;


		public MarryNewApplyMsg_61_19()
		{
			// Allocated in the constructor so readLoop receives a non-null list.
			newList = new List<PCustomDataType.PMarryPray>();
		}

		public static int getCode()
                {
                    return 0x3D13;
                }

		public void read(MemoryStream msdata)
		{
			
			PCustomDataType.PMarryPray.readLoop(msdata, newList);
		}
	}
}
