/*
 * Decodes message 2114: a byte type, a uint latestTimestamp, then a repeated list of VIP boss log
 * entries.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace Proto{

public class DungeonVipBossLogMsg_8_66: BaseProto{
	public byte type;
	public UInt32 latestTimestamp;
	public List<PCustomDataType.PVipBossLog> logList;
	/// <summary>
	/// Creates logList so read has a list to fill.
	/// </summary>
	public DungeonVipBossLogMsg_8_66(){
		logList = new List<PCustomDataType.PVipBossLog>();
		}
	public static int getCode(){
		return 2114;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		type = proto_util.readUByte(msdata);
		latestTimestamp = proto_util.readUInt(msdata);
		PCustomDataType.PVipBossLog.readLoop(msdata, this.logList);
		}
	}
}
