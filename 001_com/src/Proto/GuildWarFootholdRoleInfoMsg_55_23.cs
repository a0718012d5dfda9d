/*
 * Reads one foothold's number, then two player lists, own side first and enemy side second.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	// 55_23 GuildWarFootholdRoleInfoMsg
	public class GuildWarFootholdRoleInfoMsg_55_23{
		public static int getCode(){
			return 14103;
		}

		public ushort id;//据点编号
		public List<PCustomDataType.PFootholdRoleInfo> myInfo;//己方信息
		public List<PCustomDataType.PFootholdRoleInfo> youInfo;//对方信息
		public GuildWarFootholdRoleInfoMsg_55_23()
		{
			myInfo = new List<PCustomDataType.PFootholdRoleInfo>();
			youInfo = new List<PCustomDataType.PFootholdRoleInfo>();
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort (msdata);
			PCustomDataType.PFootholdRoleInfo.readLoop (msdata, myInfo);
			// This call must come after the myInfo read; swapping the two calls would put each
			// side's entries in the other list.
			PCustomDataType.PFootholdRoleInfo.readLoop (msdata, youInfo);
		}
	}
}
