/*
 * Decodes the inlay reply, whose body is a single 16-bit result code and nothing more.
 */
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 4 力魂镶嵌
	public class PowerInlayMsg_56_4 : BaseProto
	{
		public static int getCode() {return 14340;}

		//响应返回 0 成功
		public ushort code;
		public PowerInlayMsg_56_4()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	

	}
	

}
