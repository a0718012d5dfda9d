/*
 * Decodes message 20486: a byte count followed by repeated key-value reward entries.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class ResourceRobCrystalCountMsg_80_6: BaseProto{
	public byte count;
	public List<PCustomDataType.PKeyValue> reward;
	/// <summary>
	/// reward is created here so read can fill it.
	/// </summary>
	public ResourceRobCrystalCountMsg_80_6(){
		reward = new List<PCustomDataType.PKeyValue>();
		}
	public static int getCode(){
		return 20486;
	}
	public void read(MemoryStream msdata){ 
		// @ byte
		count = proto_util.readUByte(msdata);
		PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
		}
	}
}
