/*
 * Carries the state of one boss event and serializes it through proto_util: the boss, its status
 * and reward status, remaining entries, spawn time and a list of boss ids. read and write handle
 * ten fields in the same order and end with betBoss, whose list framing comes from proto_util's
 * readLoopUInt and writeLoopUInt. Because one field is a List, ShallowCopy and DeepCopy differ
 * here in a way that matters.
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
	/// boss活动
	/// </summary>
	public class PRandomBoss : BaseProto {
		public ushort id; // 配置表id
		public uint bornBoss; // boss模型id
		public byte bossState; // boss状态 0:boss未刷,1:已经死亡，2:boss存活
		public byte rewardState; // 奖励状态 0:无奖励可领，1:有奖励可领取
		public byte restEnterTimes; // 剩余进入次数
		/// <summary>
		/// The hour and the minute travel as two separate bytes rather than as one time value, so
		/// each must be set on its own.
		/// </summary>
		public byte bornHour; // 小时
		public byte bornMin; // 分钟
		public string rewardInfo; //奖励池掉落信息
		public byte betRate; //盘口转换比
		public List<uint> betBoss; // 预测未出现boss列表

		public PRandomBoss() {
			rewardInfo = string.Empty;
			// The list is created here so that a new object has one to hand to readLoopUInt and
			// writeLoopUInt.
			betBoss = new List<uint>();
		}

		public void read(MemoryStream msdata) {
			id = proto_util.readUShort(msdata);
			bornBoss = proto_util.readUInt(msdata);
			bossState = proto_util.readUByte(msdata);
			rewardState = proto_util.readUByte(msdata);
			restEnterTimes = proto_util.readUByte(msdata);
			bornHour = proto_util.readUByte(msdata);
			bornMin = proto_util.readUByte(msdata);
			rewardInfo = proto_util.readString(msdata);
			betRate = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, betBoss);
		}

		public void write(MemoryStream msdata) {
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, bornBoss);
			proto_util.writeUByte(msdata, bossState);
			proto_util.writeUByte(msdata, rewardState);
			proto_util.writeUByte(msdata, restEnterTimes);
			proto_util.writeUByte(msdata, bornHour);
			proto_util.writeUByte(msdata, bornMin);
			proto_util.writeString(msdata, rewardInfo);
			proto_util.writeUByte(msdata, betRate);
			proto_util.writeLoopUInt(msdata, betBoss);
		}

		public static void readLoop(MemoryStream msdata, List<PRandomBoss> p) {
			int countp = proto_util.readShort(msdata);
			for (int i = 0; i < countp; i++) {
				var v = new PRandomBoss();
				v.read(msdata);
				p.Add(v);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRandomBoss> p) {
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (var v in p) {
				v.write(msdata);
			}
		}

		public PRandomBoss ShallowCopy() {
			// The copy shares the original's betBoss list, so adding or removing ids on one shows
			// up on the other; DeepCopy gives a separate list.
			return (PRandomBoss)this.MemberwiseClone();
		}

		public PRandomBoss DeepCopy() {
			var stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			var obj = new PRandomBoss();
			obj.read(stream);
			return obj;
		}
	}
}
