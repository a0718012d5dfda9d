/*
 * Holds one row of a quiz ranking, a position, a name and a score, and serializes it through
 * proto_util with the mirrored read and write pattern of this namespace.
 */
#pragma warning disable 1591
namespace PCustomDataType
{
	using System.Collections.Generic;
	using System.IO;
	using Proto;
	using UnityEngine;
	using XLua;
	   [System.Serializable]
	    [Hotfix]
	public class PQuizRank : BaseProto {
		public byte pos; // 位置
		public string name; // 名称
		/// <summary>
		/// The score is one unsigned byte, so it ranges from 0 to 255 both on the wire and in
		/// memory.
		/// </summary>
		public byte score; //得分

		public PQuizRank() {
			// name starts as an empty string rather than null, so a newly built row already has a
			// defined name for write to emit.
			name = string.Empty;
		}

		public void read(MemoryStream msdata) {
			pos = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			score = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata) {
			proto_util.writeUByte(msdata, pos);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, score);
		}

		public static void readLoop(MemoryStream msdata, List<PQuizRank> p) {
			int countp = proto_util.readShort(msdata);
			for (int i = 0; i < countp; i++) {
				var v = new PQuizRank();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PQuizRank> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p) {
				v.write(msdata);
			}
		}

		public PQuizRank ShallowCopy() {
			return (PQuizRank)this.MemberwiseClone();
		}

		public PQuizRank DeepCopy() {
			var stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			var obj = new PQuizRank();
			obj.read(stream);
			return obj;
		}
	}
}
