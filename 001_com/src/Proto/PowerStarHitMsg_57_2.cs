/*
 * Decodes a star-hit reply in this order: code, remaining hits, the shown and rewarded quality
 * lists, then the chosen index.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 57 -> 2 力魂星击打
	public class PowerStarHitMsg_57_2 : BaseProto
	{
		public static int getCode() {return 14594;}

		//响应返回 0 成功
		public ushort code;
		//剩余击打次数
		public byte remTimes;
		//展示的品质序号列表（ID 1-10）
		public List<ushort> showList;
		//奖励的品质序号列表（ID 1-10）
		public List<ushort> recoList;
		//玩家选择的品质序号
		public byte recoIndex;
		public PowerStarHitMsg_57_2()
		{
			showList = new List<ushort>();
			recoList = new List<ushort>();
		}

		/// <summary>
		/// The fixed-size recoIndex comes after both counted lists, so it can only be read once
		/// both lists have been fully consumed.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			remTimes = proto_util.readUByte(msdata);
			proto_util.readLoopUShort(msdata, showList);
		
			proto_util.readLoopUShort(msdata, recoList);
			recoIndex = proto_util.readUByte(msdata);
		}

	

	}
	

}
