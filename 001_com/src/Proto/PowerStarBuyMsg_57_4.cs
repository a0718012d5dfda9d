/*
 * Decodes the star purchase reply as a 16-bit code followed by one byte of remaining purchases, so
 * at most 255 can be reported.
 */
using System.IO;


namespace Proto
{
	// 57 -> 4 力魂星购买
	public class PowerStarBuyMsg_57_4 : BaseProto
	{
		public static int getCode() {return 14596;}

		//响应返回 0 成功
		public ushort code;
		//剩余购买次数
		public byte remBuyTimes;
		public PowerStarBuyMsg_57_4()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			remBuyTimes = proto_util.readUByte(msdata);
		}

	

	}
	

}
