/*
 * Decodes message 2063: a ushort code, a uint mapid, and then two runs of entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_15
	public class DungeonMopUpMsg_8_15:BaseProto{
		public ushort code;
		
		public uint mapid;
		public List<PCustomDataType.PDungeonReward> reward;
		public List<PCustomDataType.PGoodsSimple> extraReward;
		public static int getCode(){
			return 2063;
		}

		public DungeonMopUpMsg_8_15():base(){
			reward=new List<PCustomDataType.PDungeonReward>();
			extraReward=new List<PCustomDataType.PGoodsSimple>();
		}


		/// <summary>
		/// The order is fixed: PDungeonReward entries go to reward, and only after that
		/// PGoodsSimple entries go to extraReward. If the two loops were swapped, each list would
		/// be parsed with the other's layout.
		/// </summary>
		public void read(MemoryStream msdata){
			code = proto_util.readUShort(msdata);
			mapid = proto_util.readUInt(msdata);
			PCustomDataType.PDungeonReward.readLoop(msdata, reward);
			PCustomDataType.PGoodsSimple.readLoop(msdata, extraReward);
		}

	}

}
