/*
 * Decodes the unequip reply: a 16-bit code, a one-byte item slot, then a counted list of 32-bit
 * soul IDs, so several IDs can come back at once.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 56 -> 3 力魂卸装
	public class PowerRemoveMsg_56_3 : BaseProto
	{
		public static int getCode() {return 14339;}

		//响应返回 0 成功
		public ushort code;
		//力魂对应的物品位置
		public byte repos;
		//力魂ID
		public List<uint> list;
		public PowerRemoveMsg_56_3()
		{
			list = new List<uint>();
		}

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			repos = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, list);
		}

	

	}
	

}
