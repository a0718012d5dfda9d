/*
 * Decodes a field-boss revival broadcast whose body is a single counted list of 16-bit boss IDs,
 * read into list.
 */
using System.Collections.Generic;
using System.IO;


namespace Proto
{
	// 58 -> 9 野外boss复活广播
	public class FieldBossBornNotifyMsg_58_9 : BaseProto
	{
		public static int getCode() {return 14857;}

		//野外BossID列表
		public List<ushort> list;
		public FieldBossBornNotifyMsg_58_9()
		{
			list = new List<ushort>();
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUShort(msdata, list);
		}

	

	}
	

}
