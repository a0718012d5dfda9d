/*
 * Decodes the star property push: a 16-bit code, a 16-bit update value, then the shown quality
 * list, with no reward list or chosen index, unlike the info message.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 57 -> 3 力魂星全属性推送
	public class PowerStarUpdateMsg_57_3 : BaseProto
	{
		public static int getCode() {return 14595;}

		//响应返回 0 成功
		public ushort code;
		//更新的时间戳
		public ushort updateTimes;
		//展示的品质序号列表（ID 1-10）
		public List<ushort> showList;
		public PowerStarUpdateMsg_57_3()
		{
			showList = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			updateTimes = proto_util.readUShort(msdata);
			proto_util.readLoopUShort(msdata, showList);
		}

	

	}
	

}
