/*
 * Decodes power-soul information as a type byte that separates the two kinds of info, then the
 * PPower entries that PPower.readLoop fills into list.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 1 力魂信息
	public class PowerInfoMsg_56_1 : BaseProto
	{
		public static int getCode() {return 14337;}

		//信息类型 1 元神 2力魂
		public byte type;
		//力魂信息列表
		public List<PPower> list;
		public PowerInfoMsg_56_1()
		{
			list = new List<PPower>();
		}

		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			PPower.readLoop(msdata, list);
		}

	

	}
	

}
