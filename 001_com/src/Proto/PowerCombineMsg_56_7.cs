/*
 * Decodes the power-soul combine reply: a 16-bit code, the 32-bit ID of the combined soul and a
 * 16-bit quantity, 8 bytes read in order.
 */
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 7 力魂合成
	public class PowerCombineMsg_56_7 : BaseProto
	{
		public static int getCode() {return 14343;}

		//响应返回 0 成功
		public ushort code;
		//合成的力魂ID
		public uint powerId;
		//数量 
		public ushort num;
		public PowerCombineMsg_56_7()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			powerId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}

	

	}
	

}
