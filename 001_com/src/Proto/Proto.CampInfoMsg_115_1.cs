/*
 * Decodes a message of numeric fields, a string note and a trailing list of PCampRole entries,
 * reading each straight into the public fields in declaration order.
 */
using System.Collections.Generic;
using System.IO;
using XLua;

namespace Proto {
	public class CampInfoMsg_115_1 : BaseProto {
		public uint credit;
		public ushort rank;
		public byte jobId;
		public byte standbyJobId;
		public uint giftId;
		public uint giftExpCur;
		public uint giftExpSum;
		public uint score;
		/// <summary>
		/// Holds an empty string until read replaces it.
		/// </summary>
		public string note = string.Empty;
		public List<PCustomDataType.PCampRole> leader = new List<PCustomDataType.PCampRole>();
		public CampInfoMsg_115_1() {
		}
		public static int getCode() {
			return 29441;
		}
		public void read(MemoryStream msdata) {
			credit = proto_util.readUInt(msdata);
			rank = proto_util.readUShort(msdata);
			jobId = proto_util.readUByte(msdata);
			standbyJobId = proto_util.readUByte(msdata);
			giftId = proto_util.readUInt(msdata);
			giftExpCur = proto_util.readUInt(msdata);
			giftExpSum = proto_util.readUInt(msdata);
			score = proto_util.readUInt(msdata);
			// The string sits in the middle of the stream, so the leader list after it depends on
			// readString consuming exactly the string's bytes.
			note = proto_util.readString(msdata);
			PCustomDataType.PCampRole.readLoop(msdata, leader);
		}
	} // end of class CampInfoMsg_115_1
} // end of Proto
