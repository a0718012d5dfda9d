/*
 * Decodes message 2105, whose whole body is a run of live-rank entries added to list.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_57
	public class DungeonLiveRankMsg_8_57:BaseProto{
		public List<PCustomDataType.PDungeonLiveRank> list;
		public static int getCode(){
			return 2105;
		}

		/// <summary>
		/// The list is created here, so read can pass it to PDungeonLiveRank.readLoop without a
		/// null check.
		/// </summary>
		public DungeonLiveRankMsg_8_57():base(){
			list=new List<PCustomDataType.PDungeonLiveRank>();
		}


		public void read(MemoryStream msdata){
			PCustomDataType.PDungeonLiveRank.readLoop(msdata, list);
		}

	}

}
