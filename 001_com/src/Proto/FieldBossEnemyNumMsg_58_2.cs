/*
 * Decodes a single byte counting the players the current scene's boss holds hatred toward, so read
 * consumes exactly one byte.
 */
using System.IO;


namespace Proto
{
	// 58 -> 2 当前场景BOSS仇恨玩家数量
	//区域内当前仇恨本玩家的数量
	public class FieldBossEnemyNumMsg_58_2 : BaseProto
	{
		public static int getCode() {return 14850;}

		//仇恨玩家数量
		public byte num;
		public FieldBossEnemyNumMsg_58_2()
		{
		}

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUByte(msdata);
		}

	

	}
	

}
