/*
 * Decodes message 2051: a uint sublayer id followed by a run of map-info entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_3
	public class DungeonGroupInfoMsg_8_3:BaseProto{
		public uint sublayerid;
		public List<PCustomDataType.PDungeonMapInfo> group;
		public static int getCode(){
			return 2051;
		}

		public DungeonGroupInfoMsg_8_3():base(){
			group=new List<PCustomDataType.PDungeonMapInfo>();
		}


		/// <summary>
		/// The uint comes first, and then PDungeonMapInfo.readLoop adds entries to group, which the
		/// constructor has already created.
		/// </summary>
		public void read(MemoryStream msdata){
			sublayerid = proto_util.readUInt(msdata);
			PCustomDataType.PDungeonMapInfo.readLoop(msdata, group);
		}

	}

}
