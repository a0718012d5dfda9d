/*
 * Decodes message 2099: a uint type, a ushort remain, and then a run of daily entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Proto
{
	// ID 8_51
	public class DungeonInfoDailyMsg_8_51:BaseProto{
		public uint type;
		public ushort remain;
		public List<PCustomDataType.PDungeonDailyInfo> list;
		public static int getCode(){
			return 2099;
		}

		public DungeonInfoDailyMsg_8_51():base(){
			list=new List<PCustomDataType.PDungeonDailyInfo>();
		}


		/// <summary>
		/// The two fixed-width fields are read first, and then PDungeonDailyInfo.readLoop adds
		/// entries to the list made by the constructor.
		/// </summary>
		public void read(MemoryStream msdata){
			type = proto_util.readUInt(msdata);
			remain = proto_util.readUShort(msdata);
			PCustomDataType.PDungeonDailyInfo.readLoop(msdata, list);
		}

	}

}
