/*
 * Decodes a message whose whole body is a list of PCampCreditRank entries, filled by that type's
 * readLoop into the list created with the object.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class CampCreditRankMsg_115_8 : BaseProto {
		public List<PCustomDataType.PCampCreditRank> list = new List<PCustomDataType.PCampCreditRank>();
		public CampCreditRankMsg_115_8() {
		}
		public static int getCode() {
			return 29448;
		}
		public void read(MemoryStream msdata) {
			PCustomDataType.PCampCreditRank.readLoop(msdata, list);
		}
	} // end of class CampCreditRankMsg_115_8
} // end of Proto
