/*
 * Decodes a five-byte guild war state update: state, round, 16-bit remaining time and a join flag,
 * in that fixed order.
 */
using System.IO;


namespace Proto
{
	// 55 -> 1 状态更新
	public class GuildWarStateMsg_55_1 : BaseProto
	{
		public static int getCode() {return 14081;}

		//0 无效 1 报名中 2 战斗准备 3 战斗中
		public byte state;
		//0 无效 1 - 10 表示第x战
		public byte round;
		//剩余时间
		public ushort time;
		//是否可参加
		public bool canJoin;
		public GuildWarStateMsg_55_1()
		{
		}

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			round = proto_util.readUByte(msdata);
			time = proto_util.readUShort(msdata);
			canJoin = proto_util.readBool(msdata);
		}

    }

}
