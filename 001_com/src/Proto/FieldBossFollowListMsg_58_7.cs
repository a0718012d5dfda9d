/*
 * Decodes the boss hatred list as one counted sequence of 16-bit values, filled by read into the
 * list the constructor creates empty.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 58 -> 7 BOSS仇恨玩家列表
	public class FieldBossFollowListMsg_58_7 : BaseProto
	{
		public static int getCode() {return 14855;}

		//如果Boss已经死亡 那么长度为0
		//BOSS仇恨玩家列表信息
		public List<ushort> list;
		public FieldBossFollowListMsg_58_7()
		{
			list = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUShort(msdata, list);
		}

	

	}
	

}
