/*
 * Holds the active soul chests from the draw info under code 8451. read leaves the decoding of
 * each entry to PSoulChest.readLoop, using the list made in the constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	//抽奖信息中的一个命魂宝箱
	public class ChoujiangSoulChestInfoMsg_33_3 : BaseProto
	{
		public List<PCustomDataType.PSoulChest> list;//抽奖信息中活动的命魂宝箱
		public ChoujiangSoulChestInfoMsg_33_3 () 
		{
			list = new List<PCustomDataType.PSoulChest> ();
		}

		public static int getCode(){
			return 8451;
		}

		public void read(MemoryStream msdata){
			PCustomDataType.PSoulChest.readLoop(msdata, list);
		}
	}
}
