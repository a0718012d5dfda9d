/*
 * Decodes message 20482: a ushort code, byte id, byte count, then repeated simple goods as reward,
 * in that order.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{
public class ResourceRobDrawMsg_80_2: BaseProto{
	public ushort code;
	public byte id;
	public byte count;
	public List<PCustomDataType.PGoodsSimple> reward;
	/// <summary>
	/// Creates reward so read has a list to fill.
	/// </summary>
	public ResourceRobDrawMsg_80_2(){
		reward = new List<PCustomDataType.PGoodsSimple>();
		}
	public static int getCode(){
		return 20482;
	}
	public void read(MemoryStream msdata){ 
		// @ ushort
		code = proto_util.readUShort(msdata);
		id = proto_util.readUByte(msdata);
		count = proto_util.readUByte(msdata);
		PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
