/*
 * Reads the match reply under code 9221: a ushort code, then a ushort waitTime that is 0 when
 * matching failed.
 */
using System.IO;

namespace Proto
{
	//点击匹配 s->c
	public class PvpDuelClickMatchMsg_36_5 : BaseProto
	{
		public ushort code;//成功返回等待时间，失败为：1活动未开放，2保护时间中，3缺少互动卡
		public ushort waitTime;//等待约战时间，匹配失败则为0
		public PvpDuelClickMatchMsg_36_5 () {}

		public static int getCode(){
			return 9221;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			waitTime = proto_util.readUShort(msdata);
		}
	}
}
