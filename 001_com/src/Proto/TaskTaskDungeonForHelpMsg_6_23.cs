/*
 * Decodes thirteen fields in declaration order: a code, roleId, name, sex, job, lvl, vip, taskId
 * and npcId, then customIcon, chatBeautify, photoFrame and chatBubble.
 */
using System.IO;

namespace Proto {
	public class TaskTaskDungeonForHelpMsg_6_23 : BaseProto {

		public ushort code;
		public ulong roleId;
		public string name;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public uint taskId;
		public uint npcId;
		public string customIcon;
		public byte chatBeautify;
		public ushort photoFrame;
		public ushort chatBubble;

		/// <summary>
		/// Both strings start out empty rather than null, so they hold a value before read runs.
		/// </summary>
		public TaskTaskDungeonForHelpMsg_6_23() {
			name = string.Empty;
			customIcon = string.Empty;
		}

		public static int getCode() {
			return 1559;
		}

		public void read(MemoryStream msdata) {
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			// Strings have variable length, so the position of every later field depends on this
			// string being read exactly.
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
			taskId = proto_util.readUInt(msdata);
			npcId = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			chatBeautify = proto_util.readUByte(msdata);
			photoFrame = proto_util.readUShort(msdata);
			chatBubble = proto_util.readUShort(msdata);
		}
	}
}
