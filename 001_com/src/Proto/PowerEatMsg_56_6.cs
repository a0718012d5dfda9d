/*
 * Decodes the devour-upgrade reply: a 16-bit code, a one-byte item slot, then the 32-bit ID of the
 * devoured soul, read in that order.
 */
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 6 力魂吞噬升级
	public class PowerEatMsg_56_6 : BaseProto
	{
		public static int getCode() {return 14342;}

		//响应返回 0 成功
		public ushort code;
		//力魂对应的物品位置
		public byte repos;
		//被吞噬的力魂的ID
		public uint id;
		public PowerEatMsg_56_6()
		{
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			repos = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
		}

	

	}
	

}
