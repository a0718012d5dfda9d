/*
 * Decodes a uint taskId, a one-byte state and a list of PTaskTrack entries, which go into the list
 * the constructor made.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
	public class TaskTrackInfoMsg_6_5 : BaseProto {

		public uint taskId;
		public byte state;
		public List<PCustomDataType.PTaskTrack> track;

		public TaskTrackInfoMsg_6_5() {
			track = new List<PCustomDataType.PTaskTrack>();
		}

		/// <summary>
		/// 1541 is 6*256+5.
		/// </summary>
		public static int getCode() {
			return 1541;
		}

		public void read(MemoryStream msdata) {
			taskId = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			PCustomDataType.PTaskTrack.readLoop(msdata, track);
		}
	}
}
