/*
 * Reads one ushort result under code 8706. Its comment lists 1 as success, unlike the replies here
 * where 0 means success.
 */
using System.IO;

namespace Proto
{
	//领取每日奖励
	public class DailyRewardGetMsg_34_2 : BaseProto
	{
		public ushort code;//1:成功，0:没有可领取奖励
		public DailyRewardGetMsg_34_2 () {}

		public static int getCode(){
			return 8706;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
		}
	}
}
