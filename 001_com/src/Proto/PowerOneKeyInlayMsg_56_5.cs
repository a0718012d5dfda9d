/*
 * Decodes the one-key inlay reply, which has the same body as the single inlay reply: one 16-bit
 * code.
 */
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 5 一键镶嵌
	public class PowerOneKeyInlayMsg_56_5 : BaseProto
	{
		public static int getCode() {return 14341;}

		//响应返回 0 成功
		public ushort code;
		public PowerOneKeyInlayMsg_56_5()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}

	

	}
	

}
