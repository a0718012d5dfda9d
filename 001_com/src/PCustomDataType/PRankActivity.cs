/*
 * Describes one ranking activity: the ranked roles, progress toward a goal, the activity state,
 * the time left and two reward lists. read and write nest the list serializers of
 * PRankActivityRole, PRankReward and PKeyValue around the scalar fields, so the stream holds one
 * list, then eight scalar values, then two more lists, and both methods must keep that order.
 * DeepCopy rebuilds all three lists through that round trip, while ShallowCopy leaves them shared.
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
	/// <summary>
	/// 排行活动
	/// </summary>
	public class PRankActivity : BaseProto {
		public List<PRankActivityRole> role; // 排行数据
		public uint rankType; // 排行类型(id)
		public string rankName; // 排行名(0没有人)
		public string goalName; // 目标达成名
		public uint curValue; // 当前数值,例如可以活得的黄金，转盘次数什么的
		public byte goalState; // 目标达成状态：0代表失败  1代表达成
		public uint condition; // 目标达成条件
		public byte state; // 当前状态：0代表活动未开启  1代表排行开启，目标未达成
		public uint restTime; // 剩余时间
		public List<PRankReward> rankReward; // 排行奖励
		public List<PKeyValue> goalReward; // 目标达成奖励

		/// <summary>
		/// Both strings and all three lists are set here, so a new object, including the one
		/// DeepCopy builds, has them ready for read and write.
		/// </summary>
		public PRankActivity() {
			role = new List<PRankActivityRole>();
			rankName = string.Empty;
			goalName = string.Empty;
			rankReward = new List<PRankReward>();
			goalReward = new List<PKeyValue>();
		}

		public void read(MemoryStream msdata) {
			// The role list comes first on the wire, ahead of every scalar field; moving it would
			// misalign everything read after it.
			PRankActivityRole.readLoop(msdata, role);
			rankType = proto_util.readUInt(msdata);
			rankName = proto_util.readString(msdata);
			goalName = proto_util.readString(msdata);
			curValue = proto_util.readUInt(msdata);
			goalState = proto_util.readUByte(msdata);
			condition = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			restTime = proto_util.readUInt(msdata);
			PRankReward.readLoop(msdata, rankReward);
			PKeyValue.readLoop(msdata, goalReward);
		}

		public void write(MemoryStream msdata) {
			PRankActivityRole.writeLoop(msdata, role);
			proto_util.writeUInt(msdata, rankType);
			proto_util.writeString(msdata, rankName);
			proto_util.writeString(msdata, goalName);
			proto_util.writeUInt(msdata, curValue);
			proto_util.writeUByte(msdata, goalState);
			proto_util.writeUInt(msdata, condition);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, restTime);
			PRankReward.writeLoop(msdata, rankReward);
			PKeyValue.writeLoop(msdata, goalReward);
		}

		public static void readLoop(MemoryStream msdata, List<PRankActivity> p) {
			int countp = proto_util.readShort(msdata);
			for (int i = 0; i < countp; i++) {
				var v = new PRankActivity();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRankActivity> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p) {
				v.write(msdata);
			}
		}

		public PRankActivity ShallowCopy() {
			return (PRankActivity)this.MemberwiseClone();
		}

		public PRankActivity DeepCopy() {
			var stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			var obj = new PRankActivity();
			obj.read(stream);
			return obj;
		}
	}
}
