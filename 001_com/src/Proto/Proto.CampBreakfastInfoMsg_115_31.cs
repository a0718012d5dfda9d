/*
 * Decodes a server message from a MemoryStream into two groups of counters with the same shape, an
 * order group and a sign group, followed by a list of PCampBreakfast entries. getCode returns
 * 29471, which is 115 × 256 + 31, the pair of numbers in the class name.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class CampBreakfastInfoMsg_115_31 : BaseProto {
		public uint orderId;
		public uint orderAmount;
		public ushort orderNum;
		public ushort orderMax;
		public byte orderState;
		public uint signId;
		public uint signAmount;
		public ushort signNum;
		public ushort signMax;
		public byte signState;
		public List<PCustomDataType.PCampBreakfast> signInfo = new List<PCustomDataType.PCampBreakfast>();
		public CampBreakfastInfoMsg_115_31() {
		}
		public static int getCode() {
			return 29471;
		}
		/// <summary>
		/// Fields are consumed in a fixed sequence, so moving any line shifts every later read onto
		/// the wrong bytes.
		/// </summary>
		public void read(MemoryStream msdata) {
			orderId = proto_util.readUInt(msdata);
			orderAmount = proto_util.readUInt(msdata);
			orderNum = proto_util.readUShort(msdata);
			orderMax = proto_util.readUShort(msdata);
			orderState = proto_util.readUByte(msdata);
			signId = proto_util.readUInt(msdata);
			signAmount = proto_util.readUInt(msdata);
			signNum = proto_util.readUShort(msdata);
			signMax = proto_util.readUShort(msdata);
			signState = proto_util.readUByte(msdata);
			PCustomDataType.PCampBreakfast.readLoop(msdata, signInfo);
		}
	} // end of class CampBreakfastInfoMsg_115_31
} // end of Proto
