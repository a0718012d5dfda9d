/*
 * Decodes message 2110: a ushort time, then repeated key-value reward entries.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class DungeonTrainDungeonMsg_8_62: BaseProto{
	public ushort time;
	public List<PCustomDataType.PKeyValue> reward;
	/// <summary>
	/// Creates reward here so read has a list to fill.
	/// </summary>
	public DungeonTrainDungeonMsg_8_62(){
		reward = new List<PCustomDataType.PKeyValue>();
		}
	public static int getCode(){
		return 2110;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		time = proto_util.readUShort(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
		}
	}
}
