/*
 * Reads one uint result under code 7957. Unlike most result codes here, this one is a uint and not
 * a ushort.
 */
using System.IO;

namespace Proto
{
	//膜拜响应
	public class GuildWorshipMsg_31_21
	{
		public uint code;//0成功 1工会为空
		public GuildWorshipMsg_31_21 () {}

		public static int getCode(){
			return 7957;
		}

		public void read(MemoryStream msdata){
			code = proto_util.readUInt(msdata);
		}
	}
}
