/*
 * Decodes a power-soul update in which the PPower list comes first and the flag for a spirit
 * attribute change is read only after it.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;


namespace Proto
{
	// 56 -> 2 力魂更新
	public class PowerUpdateMsg_56_2 : BaseProto
	{
		public static int getCode() {return 14338;}

		//力魂列表
		public List<PPower> list;
		//是否元神属性改变
		public bool isSpec;
		public PowerUpdateMsg_56_2()
		{
			list = new List<PPower>();
		}

		public void read(MemoryStream msdata)
		{
			PPower.readLoop(msdata, list);
			isSpec = proto_util.readBool(msdata);
		}

	

	}
	

}
