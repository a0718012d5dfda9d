/*
 * Decodes the full star state: the same hit fields as the hit reply but without its code, plus an
 * update value and the remaining purchases.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 57 -> 1 力魂星信息
	public class PowerStarInfoMsg_57_1 : BaseProto
	{
		public static int getCode() {return 14593;}

		//剩余击打次数
		public byte remTimes;
		//展示的品质序号列表（ID 1-10）
		public List<ushort> showList;
		//奖励的品质序号列表（ID 1-10）
		public List<ushort> recoList;
		//玩家选择的品质序号
		public byte recoIndex;
		//离线前次数累计的时间戳+2小时
		public ushort updateTimes;
		//剩余购买次数
		public byte remBuyTimes;
		public PowerStarInfoMsg_57_1()
		{
			showList = new List<ushort>();
			recoList = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			remTimes = proto_util.readUByte(msdata);
			proto_util.readLoopUShort(msdata, showList);
		
			proto_util.readLoopUShort(msdata, recoList);
			recoIndex = proto_util.readUByte(msdata);
			// updateTimes is read as 16 bits, so it holds values only up to 65535, and everything
			// after the two lists must follow the sender's order exactly.
			updateTimes = proto_util.readUShort(msdata);
			remBuyTimes = proto_util.readUByte(msdata);
		}

	

	}
	

}
