/*
 * Carries a map entry made of a config id, a name and a rebirth time, serialized through
 * proto_util. read consumes exactly what write emits, in the same order.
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
	public class PRandEvil : BaseProto {
		public uint mapid; // 刷怪图配置表id
		public string name; // 刷怪图名
		public uint rebornTime; // 重生时间

		public PRandEvil() {
			name = string.Empty;
		}

		public void read(MemoryStream msdata) {
			mapid = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			rebornTime = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata) {
			proto_util.writeUInt(msdata, mapid);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, rebornTime);
		}

		public static void readLoop(MemoryStream msdata, List<PRandEvil> p) {
			// Reads a signed short count. Each pass creates a fresh PRandEvil, so no two entries
			// share state, and they are appended after whatever p already holds.
			int countp = proto_util.readShort(msdata);
			for (int i = 0; i < countp; i++) {
				var v = new PRandEvil();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRandEvil> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p) {
				v.write(msdata);
			}
		}

		public PRandEvil ShallowCopy() {
			return (PRandEvil)this.MemberwiseClone();
		}

		public PRandEvil DeepCopy() {
			var stream = new MemoryStream();
			// Because the copy is made by a round trip through write and read, it holds exactly
			// what the wire format keeps.
			this.write(stream);
			stream.Position = 0;
			var obj = new PRandEvil();
			obj.read(stream);
			return obj;
		}
	}
}
